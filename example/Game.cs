using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start program plays Unity's part: it builds the named scene's objects in code, as the editor
// would, then runs one frame per input line and prints a line of what the scene shows.
public static class Game
{
    // The open scene's buttons; a word on a frame's line that names one clicks it before that frame.
    public static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();

    static readonly Dictionary<string, Func<Func<string>>> scenes = new Dictionary<string, Func<Func<string>>>
    {
        ["001"] = Scene001.Build,
        ["002"] = Scene002.Build,
        ["Home"] = Scene003.Home,
        ["Gameplay"] = Scene003.Gameplay,
    };

    static Func<string> report;
    static int frame;
    public static bool quit;

    static Game()
    {
        SceneManager.sceneLoaded += scene =>
        {
            buttons.Clear();
            report = scenes[scene.name]();
        };
        Application.quitting += () => quit = true;
    }

    public static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Open(args.Length > 0 ? args[0] : "002");
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Frame(line));
    }

    // Part 003 starts at its Home menu.
    public static void Open(string scene)
    {
        frame = 0;
        quit = false;
        Engine.Load(scene == "003" ? "Home" : scene);
    }

    public static string Frame(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        foreach (string word in words)
            if (buttons.TryGetValue(word, out Action click))
                click();
        Engine.Step(words);
        return ++frame + " " + report();
    }

    // A UI object on the canvas, centred at (x, y).
    public static RectTransform Ui(string name, float x, float y, float width, float height)
    {
        RectTransform rect = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    // Missing art: a blank placeholder with a name.
    public static Sprite Blank(string name) => new Sprite { name = name };
}
