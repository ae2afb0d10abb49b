// The host's part of the example: starts the game on the stand-in engine, then carries out typed commands as a
// user's taps, cards and waits.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Vuforia;

public class Host
{
    // The button's shrink-and-release chain takes 0.2 s before its action runs.
    public const float PressTime = 0.3f;

    private readonly TextWriter output;

    public Host(float width, float height, string dataDir, TextWriter output)
    {
        this.output = output;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Application.persistentDataPath = dataDir;
        Scenes.Register(width / height);
        Engine.Load("00.Launch");
        Engine.Run(1f);
    }

    // Carries out one command line; false once the app has quit or the user typed quit.
    public bool Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        string name = words.Length == 2 ? words[1] : "";
        if (command == "quit")
        {
            return false;
        }
        else if (command == "press" && Scenes.buttons.TryGetValue(name, out GameObject button))
        {
            Scenes.press(name, button);
            Engine.Run(PressTime);
        }
        else if (command == "card" && Scenes.cards.ContainsKey(name) && GameObject.Find("ObjectPlacementManager") != null)
        {
            Scenes.Found(name);
        }
        else if (command == "lost" && words.Length == 1)
        {
            Scenes.Lost();
        }
        else if (command == "app" && (name == "pause" || name == "resume"))
        {
            VuforiaARController.Instance.RaisePaused(name == "pause");
        }
        else if (command == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Engine.Run(seconds);
        }
        else if (command == "show" && words.Length == 1)
        {
            Scenes.show(output);
        }
        else
        {
            output.WriteLine("unknown command or name: " + line);
        }
        return !Engine.quit;
    }
}
