// The host's part of the example: the scenes the scripts expect, as the engine would load them. They hold only what
// the scripts find by name or read in their fields; there is no art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public static class Scenes
{
    public const float SlideIn = 0.8f, SlideOut = 0.5f, ButtonTime = 0.1f;
    /// <summary>
    /// Name prints these three as white, grey and glow; Enable equals the default colour of a new
    /// Image or Material, so untouched buttons and materials show as white.
    /// </summary>
    public static readonly Color Enable = new Color(1f, 1f, 1f), Disable = new Color(0.5f, 0.5f, 0.5f), Glow = new Color(1f, 0.9f, 0.5f);

    // What each card's found handler shows in the AR scene.
    public static readonly Dictionary<string, Func<GameObject[]>> cards = new Dictionary<string, Func<GameObject[]>>
    {
        ["fox"] = Fox,
        ["dolphin"] = Dolphin,
        ["shell"] = () => new[] { Spawn(shell) },
        ["soraya"] = () => new[] { Spawn(soraya) },
    };

    // The loaded scene's buttons by the name each tap passes to SelectionMode, what a tap calls, and what a user
    // would see.
    public static Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
    /// <summary>
    /// Both are set by MainMenu or MasterScene and replaced at each such build; the launch scene
    /// sets neither.
    /// </summary>
    public static Action<string, GameObject> press;
    public static Action<TextWriter> show;

    /// <summary>
    /// Prefabs made in Register: being outside the scene list, they survive every load and are
    /// never awoken; only their clones from Spawn run.
    /// </summary>
    private static GameObject helpVoice, audioPlayer, shell, soraya;
    /// <summary>
    /// The card now shown and every object spawned for it, so Lost can destroy them; null and empty
    /// when no card is shown.
    /// </summary>
    private static string card;
    private static readonly List<GameObject> found = new List<GameObject>();

    /// <summary>
    /// Must run after Engine.Reset, which clears the builders. The AudioSources added to prefabs
    /// stay asleep; a clone's AudioSource, once woken, starts its copied clip from zero.
    /// </summary>
    public static void Register(float aspect)
    {
        helpVoice = Engine.Prefab("HelpVoice");
        helpVoice.AddComponent<AudioSource>().clip = new AudioClip { name = "helpVoice", length = 20f };
        audioPlayer = Engine.Prefab("AudioPlayer");
        audioPlayer.AddComponent<AudioSource>().clip = new AudioClip { name = "narration", length = 60f };
        AudioManager audioManager = audioPlayer.AddComponent<AudioManager>();
        audioManager.disableColor = Disable;
        audioManager.enableColor = Enable;
        shell = Engine.Prefab("Shell");
        soraya = Engine.Prefab("Soraya");
        Engine.Register("00.Launch", () => Launch(aspect));
        // Each layout gets both scenes, so with the launch scene eleven builders are registered,
        // e.g. 01.MainMenu_1125 and 02.MasterScene_1125.
        foreach (string layout in new[] { "1080", "1125", "1200", "2200", "1536" })
        {
            Engine.Register("01.MainMenu_" + layout, MainMenu);
            Engine.Register("02.MasterScene_" + layout, MasterScene);
        }
    }

    private static void Launch(float aspect)
    {
        Make("Main Camera").AddComponent<Camera>().aspect = aspect;
        Make("ScreenSize").AddComponent<ScreenSizeClass>();
    }

    private static void MainMenu()
    {
        // Engine.Load defers waking while a builder runs, so the fields set after each
        // AddComponent are in place before any Awake.
        MainMenuSceneManager manager = Make("SceneManager").AddComponent<MainMenuSceneManager>();
        manager.startMenu = Make("StartMenu");
        // Only the start menu begins active; the others wake, and can be found, once a script
        // activates them.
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
        // A tap on any of these calls SelectionMode with its name, then ButtonSelected with its
        // object.
        Buttons(menu.SelectionMode, menu.ButtonSelected, "start", "help", "aboutUs", "exit", "web", "helpBack", "aboutUsBack");
        show = ShowMenu;
    }

    private static void ShowMenu(TextWriter output)
    {
        MainMenuSceneManager manager = GameObject.Find("SceneManager").GetComponent<MainMenuSceneManager>();
        output.WriteLine("scene " + Engine.sceneName + ", layout " + manager.screenSize);
        // Names the active ones of the four menus, in this order, e.g. StartMenu alone when the
        // scene opens.
        output.WriteLine("menus shown: " + string.Join(", ", new[] { manager.startMenu, manager.helpMenu, manager.aboutUsMenu, manager.loadingMenu }.Where(m => m.activeSelf).Select(m => m.name)));
        output.WriteLine($"panels: start {manager.startPanel.transform.position}, help {manager.helpPanel.transform.position}, about us {manager.aboutUsPanel.transform.position}");
        if (manager.loadingMenu.activeSelf)
        {
            Loading loading = manager.loadingMenu.GetComponent<Loading>();
            output.WriteLine($"loading: fill {loading.loadingFill.fillAmount:0.00}, text {loading.progressText.text}");
        }
        ShowAudio(output, "help voice", "HelpVoice(Clone)");
    }

    private static void MasterScene()
    {
        VuforiaARController.Reset();
        MasterSceneManager manager = Make("SceneManager").AddComponent<MasterSceneManager>();
        (manager.helpPanel, manager.helpPanelStart, manager.helpPanelEnd) = Panel("HelpSlide");
        MasterSceneButtonsManager buttonsManager = Make("ButtonAnimationManager").AddComponent<MasterSceneButtonsManager>();
        buttonsManager.sceneManager = manager.gameObject;
        buttonsManager.buttonAnimationSpeed = ButtonTime;
        buttonsManager.animationSpeed_A = SlideIn;
        buttonsManager.animationSpeed_B = SlideOut;
        buttonsManager.ease_A = iTween.EaseType.easeOutQuad;
        buttonsManager.ease_B = iTween.EaseType.easeInQuad;
        buttonsManager.helpAudioPrefab = helpVoice;
        buttonsManager.disableColor = Disable;
        buttonsManager.enableColor = Enable;
        // This HelpPanel is a separate object from the HelpSlide panel the scene manager holds;
        // ShowMaster prints whether this one is shown and where that one is.
        buttonsManager.audioDisableLine = Make("MuteLine", false);
        buttonsManager.helpPanel = Make("HelpPanel", false);
        Buttons(buttonsManager.SelectionMode, buttonsManager.ButtonSelected, "back", "audio", "help", "pause", "play");

        GameObject camera = Make("ARCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFocus>();
        camera.AddComponent<CameraEffec>();
        camera.AddComponent<FastMobileBloom>();
        camera.AddComponent<VuforiaStarter>();
        Make("ObjectPlacementManager").AddComponent<ObjectPlacementManager>();
        // Load has already removed the previous scene's objects; clearing drops those dead
        // references so a later Lost does not destroy them again.
        card = null;
        found.Clear();
        show = ShowMaster;
    }

    // As an image target's found handler would act: the card is logged, its narration player spawned, then its
    // content shown. A card already shown is lost first.
    public static void Found(string name)
    {
        // Lost comes first, so at most one card's objects exist; Find here needs the
        // ObjectPlacementManager object active, which the host checks.
        Lost();
        GameObject.Find("ObjectPlacementManager").GetComponent<ObjectPlacementManager>().CreateAnimal(name);
        found.Add(Spawn(audioPlayer));
        found.AddRange(cards[name]());
        card = name;
    }

    public static void Lost()
    {
        foreach (GameObject gameObject in found) UnityEngine.Object.Destroy(gameObject);
        found.Clear();
        card = null;
    }

    private static GameObject[] Fox()
    {
        FoxAndBeeManager story = Story<FoxAndBeeManager>("FoxAndBee");
        story.foxMesh = Mesh<SkinnedMeshRenderer>("FoxMesh", 1);
        story.beeMesh = Mesh<SkinnedMeshRenderer>("BeeMesh", 2);
        story.fox = Character("Fox");
        story.bee = Character("Bee");
        return new[] { story.gameObject, story.foxMesh, story.beeMesh, story.fox, story.bee };
    }

    private static GameObject[] Dolphin()
    {
        DolphineAndSwordManager story = Story<DolphineAndSwordManager>("DolphinAndSword");
        story.dolphMesh = Mesh<SkinnedMeshRenderer>("DolphinMesh", 3);
        story.swordMesh = Mesh<MeshRenderer>("SwordMesh", 2);
        story.dolph = Character("Dolphin");
        story.disableColor = Disable;
        story.enableColor = Enable;
        story.emitColor = Glow;
        return new[] { story.gameObject, story.dolphMesh, story.swordMesh, story.dolph };
    }

    // A story's manager, with blank textures named after its fields.
    private static T Story<T>(string name) where T : Component
    {
        // Found runs outside a scene build, so this AddComponent wakes the manager at once: its
        // Awake runs before the textures below and the meshes and characters set by Fox or
        // Dolphin.
        T story = Make(name).AddComponent<T>();
        // Only public fields of exactly type Texture get a blank texture named after the field, so
        // ShowMaster can tell by name which one a script put on a material.
        foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.FieldType == typeof(Texture)))
        {
            field.SetValue(story, new Texture { name = field.Name });
        }
        return story;
    }

    private static GameObject Mesh<T>(string name, int materials) where T : Renderer
    {
        GameObject mesh = Make(name);
        // Each new material is white with no texture and no emission, so ShowMaster prints colour
        // white emission RGBA(0.000, 0.000, 0.000, 0.000) until a script changes it.
        mesh.AddComponent<T>().materials = Enumerable.Range(0, materials).Select(i => new Material()).ToArray();
        return mesh;
    }

    private static GameObject Character(string name)
    {
        GameObject character = Make(name);
        character.AddComponent<Animator>();
        character.AddComponent<AnimationController>();
        return character;
    }

    /// <summary>
    /// The clone is named after the prefab plus (Clone), the name ShowAudio looks for.
    /// </summary>
    private static GameObject Spawn(GameObject prefab) => UnityEngine.Object.Instantiate(prefab, new Vector3(0f, 0f, 0f), Quaternion.identity);

    private static void ShowMaster(TextWriter output)
    {
        MasterSceneButtonsManager manager = GameObject.Find("ButtonAnimationManager").GetComponent<MasterSceneButtonsManager>();
        MasterSceneManager sceneManager = manager.sceneManager.GetComponent<MasterSceneManager>();
        output.WriteLine("scene " + Engine.sceneName + ", layout " + sceneManager.screenSize);
        output.WriteLine("buttons: " + string.Join(", ", buttons.Select(b => b.Key + " " + Name(b.Value.GetComponent<Image>().color))));
        output.WriteLine("mute line: " + (manager.audioDisableLine.activeSelf ? "shown" : "hidden"));
        output.WriteLine("help panel: " + (manager.helpPanel.activeSelf ? "shown" : "hidden") + ", at " + sceneManager.helpPanel.transform.position);
        ShowAudio(output, "narration", "AudioPlayer(Clone)");
        ShowAudio(output, "help voice", "HelpVoice(Clone)");
        output.WriteLine("card: " + (card ?? "none"));
        foreach (GameObject gameObject in found)
        {
            Renderer renderer = gameObject.GetComponent<Renderer>();
            Animator animator = gameObject.GetComponent<Animator>();
            if (renderer != null)
            {
                // Per material: the texture's name if set, else its colour and _EmissionColor.
                output.WriteLine(gameObject.name + ": " + string.Join(", ", renderer.materials.Select(m => m.mainTexture != null ? m.mainTexture.name : "colour " + Name(m.color) + " emission " + Name(m.GetColor("_EmissionColor")))));
            }
            else if (animator != null)
            {
                // Lists the three bools that are true; one never set counts as false.
                output.WriteLine(gameObject.name + ": " + (animator.enabled ? "animated" : "frozen") + ", " + string.Join(" ", new[] { "Anim_B", "Anim_C", "Anim_D" }.Where(animator.GetBool)));
            }
        }
        output.WriteLine("bloom: " + (GameObject.Find("ARCamera").GetComponent<FastMobileBloom>().enabled ? "on" : "off"));
        output.WriteLine("focus: " + CameraDevice.Instance.focusMode);
    }

    /// <summary>
    /// Color has no Equals of its own, so fields are compared exactly: (0.5, 0.5, 0.5, 1) gives
    /// grey, while (0.75, 0.75, 0.75, 1) prints as RGBA(0.750, 0.750, 0.750, 1.000).
    /// </summary>
    private static string Name(Color color) => color.Equals(Enable) ? "white" : color.Equals(Disable) ? "grey" : color.Equals(Glow) ? "glow" : color.ToString();

    private static void ShowAudio(TextWriter output, string label, string name)
    {
        // Find gives plain null when no active object has the name, so this prints none, e.g.
        // before any card spawns a narration player; else the time to two decimals, as in 12.34 s,
        // playing.
        AudioSource source = GameObject.Find(name)?.GetComponent<AudioSource>();
        output.WriteLine(label + ": " + (source == null ? "none" : $"{source.time:0.00} s, {(source.isPlaying ? "playing" : "paused")}{(source.mute ? ", muted" : "")}"));
    }

    private static GameObject Make(string name, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        // Inside a builder this wakes nothing; Load wakes active objects after the build, and an
        // inactive one wakes when first activated.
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
        // Each call replaces press and buttons, so only the loaded scene's buttons can be pressed.
        press = (name, button) => { select(name); selected(button); };
        // Names capitalise the tap name's first letter and add Button: start gives StartButton,
        // helpBack HelpBackButton, and pause PausButton.
        buttons = names.ToDictionary(n => n, n => Make((n == "pause" ? "Paus" : char.ToUpper(n[0]) + n.Substring(1)) + "Button"));
        foreach (GameObject button in buttons.Values) button.AddComponent<Image>();
    }
}
