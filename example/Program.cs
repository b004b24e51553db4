// Host: starts the game on the engine stand-in and plays the commands read from standard input.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Console.InputEncoding = Encoding.UTF8;
        MainScene.Build();
        // As Unity does at launch, the application gains focus once.
        Engine.Focus(true);
        // Start-up: Awake/Start, the guide's 1 s timer and its Next button (0.5 s later).
        Engine.Run(2);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
        Engine.Focus(false);
    }

    // One command line (all but quit); the tests play their commands through it.
    public static void Command(string line)
    {
        string[] a = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0)
            return;
        switch (a[0])
        {
            case "click":
                if (a.Length == 2 && Get(a[1]) is GameObject target)
                {
                    if (!Engine.Click(target))
                        Console.WriteLine(a[1] + " took no click");
                    Engine.Step(1 / 60f);
                }
                break;
            case "drag":
                if (a.Length == 3 && Get(a[1]) is GameObject from && Get(a[2]) is GameObject to)
                {
                    if (!Engine.Drag(from, to))
                        Console.WriteLine(a[1] + " took no drag");
                    Engine.Step(1 / 60f);
                }
                break;
            case "wait":
                Engine.Run(float.Parse(a[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                if (a.Length == 1)
                {
                    foreach (GameObject root in Engine.Roots)
                        Show(root.transform, root.name);
                }
                else if (Get(a[1]) is GameObject g)
                    Show(g.transform, PathOf(g.transform));
                break;
            case "focus":
                Engine.Focus(a.Length > 1 && a[1] == "on");
                break;
            default:
                Console.WriteLine("unknown command: " + string.Join(" ", a) + " (click, drag, wait, show, focus, quit)");
                break;
        }
    }

    static GameObject Get(string path)
    {
        GameObject g = Engine.Find(path);
        if (g == null)
            Console.WriteLine("no object at " + path);
        return g;
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    // Every active Text at or below t, as "path: text".
    static void Show(Transform t, string path)
    {
        if (!t.gameObject.activeInHierarchy)
            return;
        Text text = t.GetComponent<Text>();
        if (text != null)
            Console.WriteLine(path + ": " + text.text);
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }
}
