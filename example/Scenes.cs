// The host's part of the example: the scenes the scripts expect, as the engine would load them. They hold only what
// the scripts find by name or read in their fields; there is no art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public const float SlideIn = 0.8f, SlideOut = 0.5f, ButtonTime = 0.1f;

    // The loaded scene's buttons by the name each tap passes to SelectionMode, what a tap calls, and what a user
    // would see.
    public static Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
    public static Action<string, GameObject> press;
    public static Action<TextWriter> show;

    private static GameObject helpVoice;

    public static void Register(float aspect)
    {
        helpVoice = Engine.Prefab("HelpVoice");
        helpVoice.AddComponent<AudioSource>().clip = new AudioClip { name = "helpVoice", length = 20f };
        Engine.Register("00.Launch", () => Launch(aspect));
        foreach (string layout in new[] { "1080", "1125", "1200", "2200", "1536" })
        {
            Engine.Register("01.MainMenu_" + layout, MainMenu);
        }
    }

    private static void Launch(float aspect)
    {
        Make("Main Camera").AddComponent<Camera>().aspect = aspect;
        Make("ScreenSize").AddComponent<ScreenSizeClass>();
    }

    private static void MainMenu()
    {
        MainMenuSceneManager manager = Make("SceneManager").AddComponent<MainMenuSceneManager>();
        manager.startMenu = Make("StartMenu");
        manager.helpMenu = Make("HelpMenu", false);
        manager.aboutUsMenu = Make("AboutUsMenu", false);
        (manager.startPanel, manager.startPanelStart, manager.startPanelEnd) = Panel("StartPanel");
        (manager.helpPanel, manager.helpPanelStart, manager.helpPanelEnd) = Panel("HelpPanel");
        (manager.aboutUsPanel, manager.aboutUsPanelStart, manager.aboutUsPanelEnd) = Panel("AboutUsPanel");
        manager.loadingMenu = Make("LoadingMenu", false);
        Loading loading = manager.loadingMenu.AddComponent<Loading>();
        loading.sceneManager = manager.gameObject;
        loading.loadingFill = manager.loadingMenu.AddComponent<Image>();
        loading.progressText = manager.loadingMenu.AddComponent<Text>();

        MainMenuStart menu = Make("MainMenu").AddComponent<MainMenuStart>();
        menu.sceneManager = manager.gameObject;
        menu.animationSpeed_A = SlideIn;
        menu.animationSpeed_B = SlideOut;
        menu.buttonAnimationSpeed = ButtonTime;
        menu.ease_A = iTween.EaseType.easeOutQuad;
        menu.ease_B = iTween.EaseType.easeInQuad;
        menu.helpVoicePrefab = helpVoice;
        Buttons(menu.SelectionMode, menu.ButtonSelected, "start", "help", "aboutUs", "exit", "web", "helpBack", "aboutUsBack");
        show = ShowMenu;
    }

    private static void ShowMenu(TextWriter output)
    {
        MainMenuSceneManager manager = GameObject.Find("SceneManager").GetComponent<MainMenuSceneManager>();
        output.WriteLine("scene " + Engine.sceneName + ", layout " + manager.screenSize);
        output.WriteLine("menus shown: " + string.Join(", ", new[] { manager.startMenu, manager.helpMenu, manager.aboutUsMenu, manager.loadingMenu }.Where(m => m.activeSelf).Select(m => m.name)));
        output.WriteLine($"panels: start {manager.startPanel.transform.position}, help {manager.helpPanel.transform.position}, about us {manager.aboutUsPanel.transform.position}");
        if (manager.loadingMenu.activeSelf)
        {
            Loading loading = manager.loadingMenu.GetComponent<Loading>();
            output.WriteLine($"loading: fill {loading.loadingFill.fillAmount:0.00}, text {loading.progressText.text}");
        }
        ShowAudio(output, "help voice", "HelpVoice(Clone)");
    }

    private static void ShowAudio(TextWriter output, string label, string name)
    {
        AudioSource source = GameObject.Find(name)?.GetComponent<AudioSource>();
        output.WriteLine(label + ": " + (source == null ? "none" : $"{source.time:0.00} s, {(source.isPlaying ? "playing" : "paused")}{(source.mute ? ", muted" : "")}"));
    }

    private static GameObject Make(string name, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(active);
        return gameObject;
    }

    // A panel waits off screen at its start marker; the end marker is where it shows.
    private static (GameObject, GameObject, GameObject) Panel(string name)
    {
        GameObject panel = Make(name), start = Make(name + "Start"), end = Make(name + "End");
        panel.transform.position = start.transform.position = new Vector3(0f, -2000f, 0f);
        return (panel, start, end);
    }

    // A button object per tap, which calls SelectionMode(name) then ButtonSelected(button) as its click list would.
    private static void Buttons(Action<string> select, Action<GameObject> selected, params string[] names)
    {
        press = (name, button) => { select(name); selected(button); };
        buttons = names.ToDictionary(n => n, n => Make((n == "pause" ? "Paus" : char.ToUpper(n[0]) + n.Substring(1)) + "Button"));
        foreach (GameObject button in buttons.Values) button.AddComponent<Image>();
    }
}
