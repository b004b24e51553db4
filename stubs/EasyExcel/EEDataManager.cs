// Stand-in for the EasyExcel config loader: rows come from data/configs.json, one array per row class name.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace EasyExcel
{
    public class EEDataManager
    {
        JObject tables = new JObject();

        public void Load()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "data", "configs.json");
            tables = JObject.Parse(File.ReadAllText(path));
        }

        public List<T> GetList<T>()
        {
            JArray rows = tables[typeof(T).Name] as JArray;
            return rows == null ? new List<T>() : rows.ToObject<List<T>>();
        }
    }
}
