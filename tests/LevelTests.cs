/*
 * Plays levels 1, 3 and 4 from the start screen and checks their scoring, movement and spawning
 * against the screen, the scene and PlayerPrefs. Level 1 asks for the target shown on the display.
 * Level 3 moves rows of valued targets under a 2:30 clock, and level 4 throws waves of targets up
 * from below. Targets is rebuilt from the scene on each read, so destroyed targets drop out of it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Level1Tests : Play
{
    /// <summary>The target the display shows: the preview is a copy of it.</summary>
    private static string Chosen => Shown("display").Trim('[', ']').Replace("(Clone)(Clone)", "(Clone)");

    [Fact]
    public void CountdownRaisesTheGunThenTheDisplayedTargetScoresItsFallingPoints()
    {
        Start(1, "pref weapon revolver");
        // At 2.1 s the countdown reads 3 and the gun is still down. GO! shows at 5.1 s, and by 6.2
        // s both are gone and the revolver is in view.
        Do("wait 2.1");
        Assert.Equal("3", Shown("countdown"));
        Assert.DoesNotContain("revolver", Shown("in view"));
        Do("wait 3");
        Assert.Equal("GO!", Shown("countdown"));
        Do("wait 1.1");
        Assert.Null(Shown("countdown"));
        Assert.StartsWith("revolver", Shown("in view"));
        Assert.Matches(@"^\[\w+\(Clone\)\(Clone\)\]$", Shown("display"));
        // The bar's width must grow while the chosen target stays unhit.
        float bar = GameObject.Find("bar").GetComponent<GUITexture>().pixelInset.width;
        Do("wait 2");
        Assert.True(GameObject.Find("bar").GetComponent<GUITexture>().pixelInset.width > bar);
        Do("aim " + Chosen, "tap button", "wait 0.3");
        // Points fall from 1000 to 0 over the 10 seconds of the bar: about 2.1 s in, about 790 are left.
        int points = int.Parse(Shown("points"));
        Assert.InRange(points, 770, 800);
        Assert.Equal(points.ToString(), Shown("scored(Clone)"));
    }

    [Fact]
    public void AWrongHitCostsAThousandAndTheLastRightHitEndsTheLevel()
    {
        Start(1, "pref weapon revolver", "pref language en");
        Do("wait 6.2");
        // Any target whose name differs from the chosen one counts as wrong.
        string wrong = Targets.Select(t => t.name).First(n => n != Chosen);
        Do("aim " + wrong, "tap button", "wait 0.3");
        Assert.Equal("-1000", Shown("points"));
        Color popup = GameObject.Find("scored(Clone)").GetComponent<TextMesh>().color;
        // A wrong hit's popup is pure red.
        Assert.Equal((1f, 0f, 0f), (popup.r, popup.g, popup.b));
        // The wrong hit also ran the bar out: the target shown is now worth nothing.
        Do("aim " + Chosen, "tap button", "wait 0.3");
        Assert.Equal("-1000", Shown("points"));
        // Four more right hits, each made soon after its target is shown, end the level.
        for (int hits = 0; hits < 4; hits++)
            Do("aim " + Chosen, "tap button", "wait 0.3");
        // The end screen does not open at once.
        Assert.Null(Shown("youscored"));
        // Once lowered, the gun no longer fires, though the end screen has not opened yet.
        Do("wait 1.5", "aim roof", "tap button", "wait 0.2");
        Assert.Empty(Named("roofHole"));
        Do("wait 3");
        int total = int.Parse(Shown("youscored"));
        // Each of the four hits is worth 950 to 1000 after the -1000, so the total lies between
        // 2800 and 3000. It is stored as points1, and the game is frozen with timeScale 0.
        Assert.InRange(total, -1000 + 4 * 950, -1000 + 4 * 1000);
        Assert.Equal(total, PlayerPrefs.GetInt("points1"));
        Assert.Equal(0f, Time.timeScale);
    }
}

public class Level3Tests : Play
{
    [Fact]
    public void ShelvesMoveBothWaysComeBackFilledAndTargetsThatLeaveAreRemoved()
    {
        Start(3, "pref weapon revolver");
        Do("wait 6.2");
        Assert.Equal("2:30", Shown("time"));
        // Keeps each target's starting x, keyed by the component, so it can be checked after the
        // target moves or is destroyed.
        var rows = Targets.ToDictionary(t => t, t => t.transform.position.x);
        Do("wait 1");
        Assert.Equal("2:29", Shown("time"));
        // In one second the low row (y below 1) moves 2 units right and the high row moves 2 units
        // left.
        Assert.All(rows, r => Assert.Equal(r.Key.transform.position.y < 1f ? 2f : -2f, r.Key.transform.position.x - r.Value, 2));
        Do("wait 30");
        Assert.True(Targets.Count() > 42);
        // Destroyed targets compare equal to null through Unity's ==, so over 20 of the first ones
        // must be gone. More than 42 targets must exist now, and none may be past 9.3 in its
        // direction of travel.
        Assert.True(rows.Keys.Count(t => t == null) > 20);
        Assert.DoesNotContain(Targets, t => t.transform.position.y < 1f ? t.transform.position.x > 9.3f : t.transform.position.x < -9.3f);
    }

    [Fact]
    public void AHitScoresTheTargetsValue()
    {
        Start(3, "pref weapon revolver");
        Do("wait 6.2", "aim bottle(Clone)", "tap button", "wait 0.3");
        Assert.Equal("50", Shown("points"));
        Assert.Equal("50", Shown("scored(Clone)"));
        Assert.Single(Named("glassImpact"));
        // The glass impact's particles are tinted light green.
        Assert.Equal(new Color(0.5f, 1f, 0.5f), GameObject.Find("revolver").GetComponent<Player>().glassImpact.GetComponent<ParticleSystem>().startColor);
    }

    [Fact]
    public void TheBandsAreWeightedTowardTheLowValues()
    {
        Start(3, "pref weapon revolver");
        var seen = new HashSet<TableObject>();
        // Every target seen over 60 s is collected once; the count per value must fall strictly
        // from 10 up to 150.
        for (int second = 0; second < 60; second++)
        {
            Do("wait 1");
            seen.UnionWith(Targets);
        }
        var count = seen.GroupBy(t => t.value).ToDictionary(g => g.Key, g => g.Count());
        Assert.True(count[10] > count[20] && count[20] > count[50] && count[50] > count[100] && count[100] > count[150]);
    }
}

public class Level4Tests : Play
{
    [Fact]
    public void WavesOfOneToThreeAreThrownUpAndFallBackIntoTheZone()
    {
        Start(4, "pref weapon revolver");
        Do("wait 6.2");
        var thrown = new HashSet<TableObject>();
        for (int frame = 0; frame < 600; frame++)
        {
            Engine.Frame();
            // HashSet.Add is true only for a target not seen before, so wave holds those that
            // appeared this frame. Each must start between -6 and -5.5 in height.
            var wave = Targets.Where(thrown.Add).ToList();
            Assert.InRange(wave.Count, 0, 3);
            Assert.All(wave, t => Assert.InRange(t.transform.position.y, -6f, -5.5f));
        }
        // Over 600 frames, 3 to 30 targets must be thrown, and 5 s later all of them must be
        // destroyed.
        Assert.InRange(thrown.Count, 3, 30);
        Do("wait 5");
        Assert.All(thrown, t => Assert.True(t == null));
    }

    [Fact]
    public void AHitScoresHalfOf170LessTheValue()
    {
        Start(4, "pref weapon ak47", "pref gyroscopeOn 1");
        Do("wait 7.5");
        TableObject target = Targets.First();
        Do("aim " + target.name, "tap 100,100", "wait 0.3");
        // Integer division: a target worth 50 gives (170 - 50) / 2 = 60, and one worth 10 gives
        // 80.
        Assert.Equal(((170 - target.value) / 2).ToString(), Shown("points"));
    }
}
