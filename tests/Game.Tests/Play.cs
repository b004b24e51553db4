using System;
using System.IO;
using BayatGames.SaveGamePro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game in a fresh save folder as the example program does, and plays its commands.
public static class Play
{
    static StringWriter log;

    // A new save; `edit` changes it and the game starts again from it (as a second run would).
    public static void Start(Action<MyGameSave> edit = null, bool guideDone = true)
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        UnityEngine.Random.InitState(1);
        // A new process starts with these; Init keeps them when no save file is there.
        GameManagerData.gameSave = new MyGameSave();
        UmengUtill.umengSave = new UmengSave();
        Restart(s =>
        {
            s.FinishGuide = guideDone;
            edit?.Invoke(s);
        }, false);
    }

    // Saves (focus off), optionally edits the save, and starts again.
    public static void Restart(Action<MyGameSave> edit = null, bool save = true)
    {
        log = new StringWriter();
        Console.SetOut(log);
        if (save)
            Engine.Focus(false);
        else
            Boot();
        if (edit != null)
        {
            edit(GameManagerData.gameSave);
            GameManagerData.SaveLocalData_LL();
        }
        Boot();
    }

    // Focus off (saves), `edit` changes the save, and the game starts again as if the player had been away that long.
    public static void Away(TimeSpan time, Action<MyGameSave> edit = null)
    {
        Engine.Focus(false);
        edit?.Invoke(Save);
        Save.LastLoginTimes = DateTime.Now - time;
        SaveGame.Save("GameSaveFish.dat", Save);
        Boot();
    }

    static void Boot()
    {
        MainScene.Build();
        Engine.Focus(true);
        Engine.Run(2);
    }

    // Runs commands as `dotnet run --project example` reads them; returns what they printed.
    public static string Do(params string[] commands)
    {
        int from = log.GetStringBuilder().Length;
        foreach (string c in commands)
            Program.Command(c);
        return Log.Substring(from);
    }

    public static string Log
    {
        get { return log.ToString(); }
    }

    public static MyGameSave Save
    {
        get { return GameManagerData.gameSave; }
    }

    public static string Text(string path)
    {
        return Engine.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    public static bool Active(string path)
    {
        GameObject g = Engine.Find(path);
        return g != null && g.activeInHierarchy;
    }

    public static void NoException()
    {
        Assert.DoesNotContain("Exception", Log);
    }
}
