/*
 * Scene 0 tests: Play cannot be tapped until it slides in, coming back to scene 0 does not restart
 * the music, Play and Policy lead on, and escape toggles a quit pop-up whose Yes ends the run.
 */
using Xunit;

public class MenuTests
{
    [Fact]
    public void TitleAndPlaySlideInAndTheMusicStartsOnce()
    {
        var lines = Game.Play(0, "tap Play", "wait 2", "show Title Play", "tap Play", "wait 1", "key escape", "wait 0.1");
        lines.InOrder("scene 0", "sound Bg_Sound", "Play is not on screen",
            "Title at (0.15, 3.09) scale (1.00, 1.00) turn 0.00", "Play at (0.16, 0.99) scale (1.00, 1.00) turn 0.00",
            "scene 1", "scene 0");
        // Scene 0 loads twice here, yet only one Bg_Sound line is allowed.
        Assert.Single(lines.Lines("sound Bg_Sound"));
    }

    [Fact]
    public void PlayGoesToTheFirstScene()
    {
        Game.Play(0, "wait 2", "tap Play", "wait 1").InOrder("sound Click_S", "particles Particle_1", "scene 1");
    }

    [Fact]
    public void PolicyOpensThePrivacyPage()
    {
        Game.Play(0, "tap Policy", "wait 1").InOrder("sound Click_S", "open http://www.studio.example/privacy-policy");
    }

    [Fact]
    public void EscapeBringsTheQuitPopUp()
    {
        var lines = Game.Play(0, "key escape", "wait 1", "show PopUp", "tap No", "wait 1", "show PopUp",
            "key escape", "wait 1", "tap Yes", "wait 1", "show PopUp");
        lines.InOrder("PopUp at (-0.03, 0.00) scale (1.00, 1.00) turn 0.00 children 2",
            "PopUp at (-7.00, 0.00) scale (1.00, 1.00) turn 0.00 children 2", "sound Click_S");
        // Quit must be the last printed line even though a show command follows the Yes tap.
        Assert.Equal("quit", lines[^1]);
    }
}
