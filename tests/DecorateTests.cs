/*
 * Scene 5 tests build on shared scripts: Decorated picks one item from each of the four panels,
 * Bites clicks the cream fifteen times, and Eaten runs through Click_Eat to the rate prompt. They
 * check that later picks replace earlier ones, the bite counts, the Parent's children and where
 * each rate button leads.
 */
using System.Linq;
using Xunit;

public class DecorateTests
{
    static readonly string[] Decorated =
    {
        "tap Panel5 1", "tap Panel1 1", "wait 0.5", "tap Panel5 2", "tap Panel2 1", "wait 0.5",
        "tap Panel5 3", "tap Panel3 1", "wait 0.8", "tap Panel5 4", "tap Panel4 1", "wait 1",
    };

    /// <summary>
    /// Fifteen clicks along y 0 at x 0.0 to 1.4; for i = 3 the command is "click 0.3 0".
    /// </summary>
    static readonly string[] Bites = Enumerable.Range(0, 15).Select(i => $"click {i * 0.1:0.0} 0").ToArray();

    static readonly string[] Eaten = [.. Decorated, "tap Next", "wait 1", "tap Click_Eat", "wait 0.5", .. Bites, "wait 0.5"];

    // Scene 5 is loaded here without scene 4, where the cream is picked: the default one shows.
    public DecorateTests() => GameManager.Instance.Creams = 4;

    [Fact]
    public void ToppingsJumpOntoTheCreamPickedBefore()
    {
        // Overrides the constructor's 4, and the Cream line below is then expected to show sprite
        // Cream2.
        GameManager.Instance.Creams = 2;
        var lines = Game.Play(5, ["show Cream", "tap Panel1 2", "tap Panel5 1", "tap Panel1 2", "tap Panel1 1", "wait 0.5",
            "tap Panel1 1", "wait 0.5", "show Faces_P Face2(Clone)", "tap Panel5 2", "tap Panel2 1", "wait 0.5", "tap Panel2 2",
            "wait 0.5", "show Horns_P Horn2(Clone)", "tap Panel5 3", "tap Panel3 1", "wait 0.8", "tap Panel3 2", "wait 0.8",
            "show Next", "tap Panel5 4", "tap Panel4 3", "wait 0.8", "show Candies_P", "drag Face1(Clone) 1 1", "wait 0.5",
            "show Face1(Clone) Next"]);
        // Two face picks and two horn picks each leave one child, the later one kept; Next is
        // expected at x 7.77 before the candy step and at 2.77 after it.
        lines.InOrder("ad ShowUnityAd", "Cream at (0.00, 0.50) scale (1.00, 1.00) turn 0.00 sprite Cream2", "Panel1 is not on screen",
            "Faces_P at (0.00, 0.00) scale (1.00, 1.00) turn 0.00 children 1", "Face2(Clone) is not in the scene",
            "Horns_P at (0.00, 0.00) scale (1.00, 1.00) turn 0.00 children 1", "Horn2(Clone) at (0.18, 1.86) scale (1.00, 1.00) turn 0.00 alpha 1.00 order 6",
            "Next at (7.77, 0.99)", "Candies_P at (0.00, 0.00) scale (1.00, 1.00) turn 0.00 children 3",
            "Face1(Clone) at (1.00, 1.00)", "Next at (2.77, 0.99)");
        // Seven toppings are made: the tap while a face is in the air makes none.
        Assert.Equal(7, lines.Lines("sound Click_S2").Length);
    }

    [Fact]
    public void TheCreamIsBittenAfterClickEatUntilRateShows()
    {
        var lines = Game.Play(5, [.. Decorated, "tap Next", "wait 1", "show Face1(Clone)", "click 0 0", "drag Face1(Clone) 1 1",
            "show Face1(Clone) Parent", "tap Click_Eat", "wait 0.5", "click 2.5 4", .. Bites, "wait 0.5", "click 0 0",
            "show Parent Rate", "tap Yes", "wait 1.5", "tap Eat_Again", "wait 1", "show Parent", .. Bites, "wait 0.5", "show Rate"]);
        // Face1 is printed before and after a click and a drag on it; equal lines mean neither
        // moved it.
        var face = lines.Lines("Face1(Clone) at");
        Assert.Equal(face[0], face[1]);
        lines.InOrder("Parent at (0.00, 0.00) scale (1.00, 1.00) turn 0.00", "sound Eat_Sound",
            "Parent at (0.00, 0.00) scale (1.00, 1.00) turn 0.00 children 15", "Rate at (0.00, 0.78)",
            "open https://play.google.com/store/apps/details", "Parent at (0.00, 0.00) scale (1.00, 1.00) turn 0.00", "Rate at (0.00, 0.78)");
        // Two rounds of fifteen Bites; the other clicks, before Click_Eat, at (2.5, 4) and after
        // the fifteenth bite, must add no sound.
        Assert.Equal(30, lines.Lines("sound Eat_Sound").Length);
        // The third Parent line, after Eat_Again, shows no children count, as before the first
        // meal.
        Assert.Equal("Parent at (0.00, 0.00) scale (1.00, 1.00) turn 0.00", lines.Lines("Parent at")[2]);
    }

    [Fact]
    public void LaterOpensNothingAndReplayOrHomeLeave()
    {
        var replay = Game.Play(5, [.. Eaten, "tap Later", "wait 1.5", "tap Replay", "wait 1"]);
        replay.InOrder("sound Click_S2", "scene 1");
        // Later must print no open line, unlike Yes, which opens the store page.
        Assert.Empty(replay.Lines("open"));
        Game.Play(5, [.. Eaten, "tap Later", "wait 1.5", "tap Home", "wait 1"]).InOrder("scene 5", "scene 0");
    }
}
