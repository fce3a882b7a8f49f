/*
 * Scene 4 tests: holding Piping fills Cream, letting go stops the fill, and a panel then sets the
 * sprite that scene 5 keeps. Two tests read the _2dxFX_Jelly component straight from the scene
 * after Play returns, which works because the game state is static.
 */
using UnityEngine;
using Xunit;

public class PipeTests
{
    [Fact]
    public void AFullCreamIsPickedAndGoesOnToDecorating()
    {
        // The first Panel tap comes before any fill and is expected to be refused.
        var lines = Game.Play(4, ["wait 1.5", "tap Panel 3", "hold Piping 8", "show Cream Piping", "tap Panel 3", "wait 0.5",
            "show Cream Next", "tap Next", "wait 1", "show Cream"]);
        lines.InOrder("Panel is not on screen", "particles Particle_Cream", "sound Powder_S", "particles Particle_1",
            "Cream at (0.00, -0.50) scale (1.00, 1.00) turn 0.00 fill 1.00", "Piping at (6.00, 3.28)",
            "Cream at (0.00, -0.50) scale (1.00, 1.00) turn 0.00 sprite Cream3 fill 1.00", "Next at (2.36, 1.73)",
            "scene 5", "Cream at (0.00, 0.50) scale (1.00, 1.00) turn 0.00 sprite Cream3");
    }

    [Fact]
    public void LettingGoStopsTheFill()
    {
        var lines = Game.Play(4, ["wait 1.5", "hold Piping 2", "show Cream", "wait 2", "show Cream"]);
        // The fill reads 0.20 both right after the two-second hold and two seconds later.
        lines.InOrder("sound Powder_S", "sound Powder_S stops", "Cream at (0.00, -0.50) scale (1.00, 1.00) turn 0.00 fill 0.20",
            "Cream at (0.00, -0.50) scale (1.00, 1.00) turn 0.00 fill 0.20");
        Assert.False(GameObject.Find("Cream").GetComponent<_2dxFX_Jelly>().enabled);
    }

    [Fact]
    public void TappingTheCreamWobblesItOnceTheLastWobbleIsOver()
    {
        // After the panel tap, 1.2 s pass before the Cream tap, which must leave Jelly on at speed
        // 2.
        Game.Play(4, ["wait 1.5", "hold Piping 8", "tap Panel 2", "wait 1.2", "tap Cream"]);
        var jelly = GameObject.Find("Cream").GetComponent<_2dxFX_Jelly>();
        Assert.True(jelly.enabled);
        Assert.Equal(2f, jelly.Speed);
    }
}
