/*
 * Checks the start screen. Start must load the stored level; a level missing from the build leaves
 * the loading screen up and ignores a second tap; and the sensitivity knob stores a percent held
 * between 5 and 100.
 */
using UnityEngine;

public class StartScreenTests : Play
{
    [Fact]
    public void StartLoadsTheStoredLevelAndShowsTheInterstitial()
    {
        Start(3, "pref weapon revolver");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Contains("ads stand-in: an interstitial ad would show now", log);
    }

    [Fact]
    public void WhileLoadingTheLoadingScreenShowsAndASecondTapDoesNothing()
    {
        Assert.Null(Shown("loading"));
        Start(2);
        Assert.Equal("Loading...", Shown("loading"));
        Do("tap StartGame");
        Assert.Single(log, l => l.Contains("not in the build"));
        Do("tap Back");
        // Back returns to level 0, so the log holds two loads of it.
        Assert.Equal(2, log.FindAll(l => l == "loaded level 0").Count);
    }

    [Fact]
    public void DraggingTheKnobStoresThePercentFrom5To100()
    {
        Do("wait 0.1");
        Assert.Equal("50%", Shown("percent"));
        // Dragging the knob left raises the percent from its default of 50.
        Do("drag knob -60 0 0.5", "wait 1");
        int dragged = PlayerPrefs.GetInt("sensitivity");
        Assert.InRange(dragged, 60, 99);
        Assert.Equal(dragged + "%", Shown("percent"));
        Do("drag knob -300 0 0.5", "wait 1");
        Assert.Equal(100, PlayerPrefs.GetInt("sensitivity"));
        Do("drag knob 400 0 0.5", "wait 1");
        Assert.Equal(5, PlayerPrefs.GetInt("sensitivity"));
        Assert.Equal("5%", Shown("percent"));
    }
}
