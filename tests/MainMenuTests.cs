/*
 * Launches the host at several screen sizes and checks the layout it stores and the menu scene it
 * opens, then drives that menu: start's button squeeze, panel slide and loading bar, the help and
 * about-us panels with their voice, exit and the web link. Screens are read from the text "show"
 * prints.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MainMenuTests : Session
{
    /// <summary>
    /// The two rows whose aspect matches none of the others, 0.5 and 1.0, expect screen-2200.
    /// </summary>
    [Theory]
    [InlineData(1080, 1920, "screen-1080")]
    [InlineData(1125, 2436, "screen-1125")]
    [InlineData(1440, 2880, "screen-2200")]
    [InlineData(1200, 1920, "screen-1200")]
    [InlineData(1536, 2048, "screen-1536")]
    [InlineData(1000, 1000, "screen-2200")]
    public void LaunchStoresTheLayoutOfTheAspectAndLoadsItsMenu(int width, int height, string layout)
    {
        Start(width, height);

        Assert.Equal("{\"screenSize\":\"" + layout + "\"}", AppData);
        // Substring(7) drops "screen-", so "screen-1125" becomes "01.MainMenu_1125".
        Assert.Equal("01.MainMenu_" + layout.Substring(7), Engine.sceneName);
    }

    [Fact]
    public void MenuReadsTheLayoutBackAndSlidesTheStartPanelIn()
    {
        Start();

        string shown = Run("show");

        Assert.Contains("layout screen-1080", shown);
        Assert.Contains("menus shown: StartMenu\n", shown);
        Assert.Contains("panels: start (0.00, 0.00, 0.00), help (0.00, -2000.00, 0.00)", shown);
    }

    [Fact]
    public void StartPressesTheButtonSlidesThePanelOutAndShowsTheLoadRising()
    {
        Start();
        GameObject button = Scenes.buttons["start"];

        // Pressed directly rather than through a typed command so the scale can be read 0.1 s in,
        // mid-squeeze.
        Scenes.press("start", button);
        Engine.Run(0.1f);
        Assert.True(button.transform.localScale.x < 0.95f);
        string early = Run("wait 0.7", "show"), later = Run("wait 0.1", "show");

        // At 0.8 s the squeeze is over and the scale is back to exactly 1.
        Assert.Equal(1f, button.transform.localScale.x);
        Assert.Contains("panels: start (0.00, -2000.00, 0.00)", early);
        Assert.Contains("menus shown: StartMenu, LoadingMenu", early);
        // The backreference makes the percent text equal the fill's decimals, as fill 0.45 with
        // text 45%.
        Assert.Matches(@"loading: fill 0\.(\d+), text \1%", early);
        Assert.True(Percent(early) < Percent(later));
        Run("wait 1");
        // About 1.8 s after the press the master scene of the same layout is loaded.
        Assert.Equal("02.MasterScene_1080", Engine.sceneName);
    }

    private static int Percent(string shown) => int.Parse(Regex.Match(shown, @"text (\d+)%").Groups[1].Value);

    [Fact]
    public void AnUnknownStoredLayoutLeavesTheLoadingScreenUp()
    {
        Start();
        File.WriteAllText(Path.Combine(dataDir, "Data", "AppData.txt"), "{\"screenSize\":\"screen-9\"}");
        // Reloading the menu makes it read the overwritten layout, which names no scene, so start
        // never leaves the loading screen.
        Engine.Load("01.MainMenu_1080");

        string shown = Run("wait 1", "press start", "wait 3", "show");

        Assert.Equal("01.MainMenu_1080", Engine.sceneName);
        Assert.Contains("layout screen-9", shown);
        Assert.Contains("menus shown: StartMenu, LoadingMenu", shown);
    }

    [Fact]
    public void HelpOpensWithOneVoiceAndHelpBackClosesIt()
    {
        Start();

        string open = Run("press help", "wait 2", "show");
        string closed = Run("press helpBack", "wait 2", "show");

        Assert.Contains("menus shown: HelpMenu\n", open);
        Assert.Contains("panels: start (0.00, -2000.00, 0.00), help (0.00, 0.00, 0.00)", open);
        Assert.Contains("help voice: 1.", open);
        Assert.Contains("menus shown: StartMenu\n", closed);
        Assert.Contains("panels: start (0.00, 0.00, 0.00), help (0.00, -2000.00, 0.00)", closed);
        Assert.Contains("help voice: none", closed);
    }

    [Fact]
    public void HelpOpenedAgainSpawnsNoSecondVoice()
    {
        Start();

        // Nothing of that name may remain after closing, so a second help press must not leave
        // another voice behind.
        Run("press help", "wait 2", "press help", "wait 2", "press helpBack", "wait 2");

        Assert.Null(GameObject.Find("HelpVoice(Clone)"));
    }

    [Fact]
    public void AboutUsOpensWithoutVoiceAndAboutUsBackCloses()
    {
        Start();

        string open = Run("press aboutUs", "wait 2", "show");
        string closed = Run("press aboutUsBack", "wait 2", "show");

        Assert.Contains("menus shown: AboutUsMenu\n", open);
        Assert.Contains("about us (0.00, 0.00, 0.00)", open);
        Assert.Contains("help voice: none", open);
        Assert.Contains("menus shown: StartMenu\n", closed);
        Assert.Contains("panels: start (0.00, 0.00, 0.00), help (0.00, -2000.00, 0.00), about us (0.00, -2000.00, 0.00)", closed);
    }

    [Fact]
    public void ExitQuitsAtOnce()
    {
        Start();

        // Exit stops Execute at once with false and sets the quit flag; the start panel still at y
        // 0 shows nothing slid out first.
        Assert.False(host.Execute("press exit"));
        Assert.True(Engine.quit);
        Assert.Equal(0f, Find<MainMenuSceneManager>("SceneManager").startPanel.transform.position.y);
    }

    [Fact]
    public void WebOpensTheStudiosAddress()
    {
        Start();

        // The press prints only the open command with the studio's address.
        Assert.Equal("open https://studio.example/\n", Run("press web"));
    }
}
