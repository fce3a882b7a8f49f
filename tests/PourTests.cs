/*
 * Scene 1 tests: Pour drags the five bottles in turn, then the spoon or the machine (Image) fills
 * Bar to 1.00 with a clap, Next asks for an ad and loads scene 2, and escape steps back one scene
 * from each of scenes 1 to 5.
 */
using Xunit;

public class PourTests
{
    /// <summary>
    /// Each drag gets a wait for its pour; Acid, the last, gets five seconds instead of six.
    /// </summary>
    static readonly string[] Pour =
    {
        "drag Oil 0 1", "wait 6", "drag C_Oil 0 1", "wait 6", "drag Powder 0 1", "wait 6",
        "drag Starch 0 1", "wait 6", "drag Acid 0 1", "wait 5",
    };

    [Fact]
    public void TheBottlesPourOneAfterTheOther()
    {
        // C_Oil and Oil are dragged before Pour starts, yet the first particles expected are still
        // Particle_Oil.
        var lines = Game.Play(1, ["drag C_Oil 0 1", "show C_Oil", "drag Oil 2.5 -3", "show Oil", .. Pour, "show Oil_L Salt_L Strip Bg2"]);
        lines.InOrder("C_Oil at (-1.03, 2.50) scale (1.00, 1.00)", "Oil at (-2.30, -2.60) scale (1.00, 1.00)",
            "particles Particle_Oil", "sound Oil_S", "particles Particle_Oil2", "particles Particle_Powder",
            "particles Particle_Stra", "particles Particle_Salt", "sound Salt_S",
            "Oil_L at (0.00, -0.90) scale (1.00, 1.00)", "Salt_L at (0.00, -0.90) scale (1.00, 1.00)",
            "Strip at (0.00, -3.60) scale (1.00, 1.00) turn 0.00", "Bg2 at (0.00, 0.00) scale (1.00, 1.00) turn 0.00");
        // No object printed by the show commands may be inactive.
        Assert.DoesNotContain(lines, l => l.EndsWith("inactive"));
    }

    [Fact]
    public void TheSpoonMixesWhileItMovesInTheBowl()
    {
        // Fifteen frames of the first leg are in the bowl; the rest pauses the mix.
        var lines = Game.Play(1, [.. Pour, "tap Strip 1", "wait 0.5", "drag Spoon 0 0 0 0", "show Bar",
            "drag Spoon 0 0 1 0 1 0 0 -1 -1 0 0 0 1 0 0 -1 -1 0 0 0 1 0 0 -1", "wait 1", "show Bar Star1 Star2 Star3 Spoon Next"]);
        // A still spoon leaves fill 0.12; a moving one takes Bar to 1.00 and all three stars show.
        lines.InOrder("Bar at (0.00, 4.30) scale (1.00, 1.00) turn 0.00 fill 0.12", "sound Clapping_S",
            "Bar at (0.00, 4.30) scale (1.00, 1.00) turn 0.00 fill 1.00", "Star1 at (-1.00, 4.30) scale (1.00, 1.00) turn 0.00",
            "Star2 at (0.00, 4.30) scale (1.00, 1.00) turn 0.00", "Star3 at (1.00, 4.30) scale (1.00, 1.00) turn 0.00",
            "Spoon at (7.55,", "Next at (2.36, 2.90)");
        Assert.DoesNotContain(lines, l => l.EndsWith("inactive"));
    }

    [Fact]
    public void TheMachineResumesItsMixWhenHeldAgain()
    {
        // The mix takes three seconds: a second hold of 1.5 s ends it only if it goes on from the first.
        var lines = Game.Play(1, [.. Pour, "tap Strip 2", "wait 0.5", "hold Image 2", "show Bar Star1 Star2", "hold Image 1.5", "show Bar"]);
        // After the first two-second hold the bar reads 0.48 and Star2 is still inactive.
        lines.InOrder("sound Grander_S", "sound Grander_S stops", "Bar at (0.00, 4.30) scale (1.00, 1.00) turn 0.00 fill 0.48",
            "Star1 at (-1.00, 4.30) scale (1.00, 1.00) turn 0.00", "Star2 at (0.00, 4.30) scale (1.00, 1.00) turn 0.00 inactive",
            "sound Clapping_S", "Bar at (0.00, 4.30) scale (1.00, 1.00) turn 0.00 fill 1.00");
    }

    [Fact]
    public void NextAsksForAnAdAndGoesToTheSecondScene()
    {
        // A single 3.5 s hold ends the mix before Next is tapped.
        Game.Play(1, [.. Pour, "tap Strip 2", "wait 0.5", "hold Image 3.5", "wait 1", "tap Next", "wait 1"])
            .InOrder("sound Clapping_S", "sound Click_S", "ad ShowIntestitial", "scene 2");
    }

    [Fact]
    public void EscapeGoesBackOneSceneFromEveryPlayScene()
    {
        // Scene 5 is loaded directly, so the cream count is set first, as in DecorateTests.
        GameManager.Instance.Creams = 4;
        var back = new[] { "key escape", "wait 0.1" };
        Game.Play(5, [.. back, .. back, .. back, .. back, .. back])
            .InOrder("scene 5", "scene 4", "scene 3", "scene 2", "scene 1", "scene 0");
    }

    [Fact]
    public void EscapeHeldForSomeFramesGoesBackOneSceneOnly()
    {
        for (int scene = 1; scene <= 5; scene++)
        {
            // Reset on each pass because the static game state outlives the previous run.
            GameManager.Instance.Creams = 4;
            var lines = Game.Play(scene, "key escape", "key escape", "key escape", "wait 0.5", "show PopUp");
            // Exactly two scene lines, the start and the one before it, so the extra escapes do
            // nothing; from scene 1 the quit pop-up, at x -0.03, must not open either.
            Assert.Equal([$"scene {scene}", $"scene {scene - 1}"], lines.Lines("scene"));
            Assert.Empty(lines.Lines("PopUp at (-0.03"));
        }
    }
}
