/*
 * Drives the AR scene through the host's typed commands (button presses, card sightings, loss of
 * tracking, app pause and resume, waits) and checks the text that "show" prints and the player
 * log. Each test goes through StartAR, which launches the menu and presses start so the master
 * scene of the chosen layout is loaded. ShowAt jumps the narration clock to cross the moments
 * where one character hands over to the other without waiting for them. Narration reads the clock
 * back out of a report so tests can compare playback positions.
 */
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ARSceneTests : Session
{
    /// <summary>
    /// 1080 by 1920 gives the screen-1080 layout; two seconds is longer than the menu's load, which
    /// reaches the master scene about 1.8 s after start is pressed.
    /// </summary>
    private void StartAR(float width = 1080, float height = 1920)
    {
        Start(width, height);
        Run("press start", "wait 2");
    }

    // Sets the narration's clock, then runs one frame.
    private string ShowAt(float time)
    {
        // The narration clone exists only once a card has been seen, so callers show a card first.
        Find<AudioSource>("AudioPlayer(Clone)").time = time;
        return Run("wait 0.02", "show");
    }

    [Fact]
    public void OpensWithPlayerButtonsEnabledAndNoMuteLine()
    {
        StartAR(1200, 1920);

        string shown = Run("show");

        // A 1200 wide screen picks the 1200 scene and the screen-1200 layout.
        Assert.Contains("scene 02.MasterScene_1200, layout screen-1200", shown);
        Assert.Contains("buttons: back white, audio white, help white, pause white, play white", shown);
        Assert.Contains("mute line: hidden", shown);
        Assert.Contains("narration: none", shown);
    }

    [Fact]
    public void BackLoadsTheMenuOfTheStoredLayout()
    {
        Start();
        // Written after the menu stored screen-1080, so back must follow the stored file, not the
        // screen size, to reach the 1536 menu.
        File.WriteAllText(Path.Combine(dataDir, "Data", "AppData.txt"), "{\"screenSize\":\"screen-1536\"}");

        Run("press start", "wait 2", "press back", "wait 0.1");

        Assert.Equal("01.MainMenu_1536", Engine.sceneName);
    }

    [Fact]
    public void NarrationStartGreysPlayAndEnablesTheOthers()
    {
        StartAR();
        Run("press help", "wait 1");

        string shown = Run("card fox", "wait 0.1", "show");

        Assert.Contains("buttons: back white, audio white, help white, pause white, play grey", shown);
        // The narration line ends in "playing" right before the help voice line, so no mute marker
        // follows it.
        Assert.Contains("s, playing\nhelp voice", shown);
    }

    [Fact]
    public void AudioTogglesMuteLineAndColour()
    {
        StartAR();
        Run("card fox", "wait 1");

        // Two presses, each with its own report: the first mutes, the second restores.
        string muted = Run("press audio", "show"), unmuted = Run("press audio", "show");

        Assert.Contains("audio grey", muted);
        Assert.Contains("mute line: shown", muted);
        Assert.Contains("playing, muted", muted);
        Assert.Contains("audio white", unmuted);
        Assert.Contains("mute line: hidden", unmuted);
        Assert.Contains("s, playing\n", unmuted);
    }

    [Fact]
    public void MuteAndPauseDoNothingWithoutNarration()
    {
        StartAR();

        string shown = Run("press audio", "press pause", "press play", "show");

        Assert.Contains("buttons: back white, audio white, help white, pause white, play white", shown);
        // With no narration these presses must change nothing and log no exception.
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void PauseAndPlaySwapColoursAndASecondPressChangesNothing()
    {
        StartAR();
        Run("card fox", "wait 1");

        string paused = Run("press pause", "show");
        // A second pause with no wait must give an identical report, clock included.
        Assert.Equal(paused, Run("press pause", "show"));
        string playing = Run("press play", "show");
        string again = Run("press play", "show");

        Assert.Contains("pause grey, play white", paused);
        Assert.Contains("s, paused", paused);
        Assert.Contains("pause white, play grey", playing);
        Assert.Contains("s, playing", playing);
        // The clock must move on after play and keep moving after the repeated play, so that press
        // neither restarts nor stops the narration.
        Assert.True(Narration(paused) < Narration(playing) && Narration(playing) < Narration(again));
    }

    /// <summary>
    /// Invariant culture so the decimal point parses on any machine locale.
    /// </summary>
    private static float Narration(string shown) => float.Parse(Regex.Match(shown, @"narration: ([\d.]+) s").Groups[1].Value, CultureInfo.InvariantCulture);

    [Fact]
    public void HelpPausesNarrationIgnoresPressesDuringTheSlideAndResumesOnClosing()
    {
        StartAR();
        Run("card fox", "wait 1");

        // The second press comes straight after the first; the panel must still end up open and
        // the log must contain HelpRuning.
        string open = Run("press help", "press help", "wait 1", "show");
        string closed = Run("press help", "wait 1", "show");

        Assert.Contains("HelpRuning", log.ToString());
        Assert.Contains("help grey, pause grey, play white", open);
        // 0 is the shown position, -2000 the hidden one.
        Assert.Contains("help panel: shown, at (0.00, 0.00, 0.00)", open);
        Assert.Contains("paused\nhelp voice: 1.", open);
        Assert.Contains("help white, pause white, play grey", closed);
        Assert.Contains("help panel: hidden, at (0.00, -2000.00, 0.00)", closed);
        Assert.Contains("playing\nhelp voice: none", closed);
    }

    [Fact]
    public void FoxLeadsUntil27SecondsThenTheBeeAndBothPlayWhenPaused()
    {
        StartAR();
        Run("card fox", "wait 0.1");

        // 26.9 and 27.1 s fall on either side of the 27 s hand-over; pausing then shows both
        // characters.
        string fox = ShowAt(26.9f), bee = ShowAt(27.1f), paused = Run("press pause", "show");

        Assert.Contains("FoxMesh: foxEnable\nBeeMesh: beeEyeDisable, beeDisabble\nFox: animated", fox);
        Assert.Contains("Bee: frozen", fox);
        Assert.Contains("FoxMesh: foxDisable\nBeeMesh: beeEyeEnable, beeEnable\nFox: frozen", bee);
        Assert.Contains("Bee: animated", bee);
        Assert.Contains("FoxMesh: foxEnable\nBeeMesh: beeEyeEnable, beeEnable\nFox: animated", paused);
        Assert.Contains("Bee: animated", paused);
    }

    [Fact]
    public void DolphinLeadsUntil45Point2SecondsThenTheSwordAndBothShowWhenPaused()
    {
        StartAR();
        Run("card dolphin", "wait 0.1");

        // 45.1 and 45.3 s fall on either side of 45.2 s; the sword turns white and glowing only
        // while it leads.
        string dolphin = ShowAt(45.1f), sword = ShowAt(45.3f), paused = Run("press pause", "show");

        Assert.Contains("DolphinMesh: dolphEyeEnable, dolphEnable, dolphEnable\nSwordMesh: swordDisabble, colour grey emission grey\nDolphin: animated", dolphin);
        Assert.Contains("DolphinMesh: dolphEyeDisable, dolphDisable, dolphDisable\nSwordMesh: swordEnable, colour white emission glow\nDolphin: frozen", sword);
        Assert.Contains("DolphinMesh: dolphEyeEnable, dolphEnable, dolphEnable\nSwordMesh: swordEnable, colour white emission glow\nDolphin: animated", paused);
    }

    [Fact]
    public void EachCharacterSetsExactlyOneAnimation()
    {
        StartAR();

        string shown = Run("card fox", "wait 0.1", "show");

        // Exactly one of Anim_B, Anim_C or Anim_D may follow before the line ends, so a second
        // animation name fails the match.
        Assert.Matches(@"Fox: animated, Anim_[BCD]\n", shown);
        Assert.Matches(@"Bee: frozen, Anim_[BCD]\n", shown);
    }

    [Fact]
    public void BloomIsOnWhileAShellOrSorayaIsShown()
    {
        StartAR();

        Assert.Contains("bloom: off", Run("show"));
        Assert.Contains("bloom: on", Run("card shell", "wait 0.1", "show"));
        // Losing the card turns bloom off, and going straight from soraya to fox must turn it off
        // too.
        Assert.Contains("bloom: off", Run("lost", "wait 0.1", "show"));
        Assert.Contains("bloom: on", Run("card soraya", "wait 0.1", "show"));
        Assert.Contains("bloom: off", Run("card fox", "wait 0.1", "show"));
    }

    [Fact]
    public void AutofocusIsSetWhenTheCameraStartsAndOnEveryResume()
    {
        StartAR();

        Assert.Contains("focus: FOCUS_MODE_CONTINUOUSAUTO", Run("show"));
        // The pause hands over a fresh camera device whose mode is the default FOCUS_MODE_NORMAL,
        // so continuous autofocus only comes back if resume sets it again.
        Assert.Contains("focus: FOCUS_MODE_NORMAL", Run("app pause", "show"));
        Assert.Contains("focus: FOCUS_MODE_CONTINUOUSAUTO", Run("app resume", "show"));
    }

    [Fact]
    public void CardSeenLogsNothingForItsName()
    {
        StartAR();
        // Clears earlier output so only the two steps below are checked.
        log.GetStringBuilder().Clear();

        Run("card shell");
        Find<ObjectPlacementManager>("ObjectPlacementManager").CreateAnimal("dsss");

        // Exact equality, so any extra line from either step fails.
        Assert.Equal("Nothing\n\n", log.ToString());
    }
}
