/*
 * Scene 3 tests: after Cap is tapped, each Spoon2 scoop prints one Particle_1, and five of them
 * fill Glass to Glass5. Two more taps reach Glass7, and Next loads scene 4; a spoon dragged
 * straight to the glass pours nothing.
 */
using System.Linq;
using Xunit;

public class ServeTests
{
    [Fact]
    public void FiveScoopsFillTheGlass()
    {
        var lines = Game.Play(3, ["wait 1.5", "tap Glass", "tap Cap", "wait 0.5",
            .. Enumerable.Repeat("drag Spoon2 1 0.8 -2 0.5", 5), "wait 0.5", "show Glass", "tap Glass", "tap Glass", "wait 0.5", "show Glass", "tap Next", "wait 1"]);
        lines.InOrder("ad ShowChartbost", "Glass does not respond", "sound Click_S", "sound Drag_S", "particles Particle_1",
            "Glass at (0.00, -0.11) scale (1.00, 1.00) turn 0.00 sprite Glass5 alpha 1.00 order 3 button on",
            "sound Click_S2", "particles Particle_2", "sound Clapping_S",
            "Glass at (0.00, -0.11) scale (1.00, 1.00) turn 0.00 sprite Glass7 alpha 1.00 order 3 button off",
            "sound Click_S3", "scene 4");
        // One Particle_1 per scoop, five in all.
        Assert.Equal(5, lines.Lines("particles Particle_1").Length);
    }

    [Fact]
    public void AnEmptySpoonPoursNothing()
    {
        var lines = Game.Play(3, ["wait 1.5", "tap Cap", "wait 0.5", "drag Spoon2 -2 0.5", "show Glass Spoon2"]);
        lines.InOrder("Glass at (-1.91, -0.11) scale (1.00, 1.00) turn 0.00 alpha 1.00 order 3 button off",
            "Spoon2 at (1.58, 3.59)");
        // No particles of any kind may come from this drag.
        Assert.Empty(lines.Lines("particles"));
    }
}
