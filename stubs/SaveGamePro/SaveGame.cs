// Stand-in for the SaveGamePro save library: JSON files (Newtonsoft) in Application.persistentDataPath.
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace BayatGames.SaveGamePro
{
    public static class SaveGame
    {
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        static string PathOf(string identifier)
        {
            return Path.Combine(Application.persistentDataPath, identifier);
        }

        public static void Save<T>(string identifier, T obj)
        {
            File.WriteAllText(PathOf(identifier), JsonConvert.SerializeObject(obj, Formatting.Indented, Settings));
        }

        public static T Load<T>(string identifier)
        {
            string path = PathOf(identifier);
            if (!File.Exists(path))
                return default(T);
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(path), Settings);
        }
    }
}
