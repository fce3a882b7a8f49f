/*
 * Scene 2 tests feed Game.Play taps and waits and check the printed lines in order: Btn does
 * nothing before any pour, each pour prints one Particle_Color line, and Skip works only after a
 * second Bottle round.
 */
using System.Linq;
using Xunit;

public class ColourTests
{
    /// <summary>
    /// One round: the game is expected to ignore a repeat tap during a pour, and the six-second
    /// wait lets the pour finish.
    /// </summary>
    static readonly string[] Bottle = { "tap Bottle", "tap Bottle", "wait 6" };

    [Fact]
    public void EightBottlesColourTheMixAndBtnMixesIt()
    {
        var lines = Game.Play(2, ["wait 2", "tap Btn", "tap Bottle", "tap Bottle", "tap Bottle", "wait 6", "show Colr",
            .. Enumerable.Repeat(Bottle, 7).SelectMany(b => b), "show Top", "tap Btn", "wait 6", "show Mixer_Color Btn", "tap Next", "wait 1"]);
        lines.InOrder("Btn does not respond", "sound Click_S", "particles Particle_Color colour 1.00 0.00 0.00",
            "Bottle does not respond", "Colr at (1.78, 3.15) scale (1.00, 1.00) turn 0.00 sprite Bottle2",
            "particles Particle_Color colour 1.00 0.40 0.70", "Top at (0.02, 1.17)", "sound Machine_S", "particles Particle_2",
            "sound Clapping_S", "Mixer_Color at (0.00, -0.81) scale (1.00, 1.00) turn 0.00 alpha 1.00",
            "Btn at (0.05, -3.60) scale (1.00, 1.00) turn 0.00 sprite Btn_Off alpha 1.00 order 0 button off", "scene 3");
        // One pour from the opening taps plus one from each of the seven repeated rounds gives 1 +
        // 7 = 8.
        Assert.Equal(8, lines.Lines("particles Particle_Color").Length);
    }

    [Fact]
    public void SkipComesWithTheThirdBottle()
    {
        Game.Play(2, ["wait 2", .. Bottle, "tap Skip", .. Bottle, "tap Skip", "wait 1"])
            .InOrder("Skip is not on screen", "sound Click_S", "scene 3");
    }
}
