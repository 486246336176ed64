/*
 * Plays shooting, camera, menu and store behaviour through the host's commands. Each test restarts
 * from the start screen through Start, then checks what Engine.Look shows, the scene's object
 * names, PlayerPrefs and the log. Times in the commands are seconds of game time. Shots wait out
 * the level countdown: in the level tests the gun is only raised about six seconds in.
 */
using System.Linq;
using UnityEngine;

public class ShootingTests : Play
{
    [Fact]
    public void TheRevolverFiresOnceRaisedAndIsLockedOutForAQuarterSecond()
    {
        // At 5 s the countdown is still running, so the tap must leave no hole.
        Start(4, "pref weapon revolver");
        Do("wait 5", "aim roof", "tap button", "wait 0.3");
        Assert.Empty(Named("roofHole"));
        // This tap fires, and right after it the button's back shows at alpha 0.1.
        Do("wait 1.5", "tap button", "wait 0.1");
        Assert.Equal(0.1f, GameObject.Find("buttonback").GetComponent<GUITexture>().color.a);
        // This tap comes 0.1 s after the shot, inside the 0.25 s lockout, so the one hole must
        // stay alone.
        Do("tap button", "wait 0.1");
        Assert.Single(Named("roofHole"));
        // The third tap comes 0.3 s after the first shot, past the lockout, so a second hole
        // appears.
        Do("wait 0.1", "tap button", "wait 0.1");
        Assert.Equal(2, Named("roofHole").Count());
    }

    [Fact]
    public void TheRifleFiresWhileHeld()
    {
        Start(4, "pref weapon ak47");
        // A short tap of the rifle's button leaves no hole; only holding it does.
        Do("wait 7", "aim roof", "tap button", "wait 0.2");
        Assert.Empty(Named("roofHole"));
        Do("hold button 0.5");
        // Half a second of holding must leave between 8 and 30 holes, a loose bound on the fire
        // rate.
        Assert.InRange(Named("roofHole").Count(), 8, 30);
    }

    [Fact]
    public void WithTheGyroscopeATapAnywhereFires()
    {
        Start(3, "pref weapon revolver", "pref gyroscopeOn 1");
        Do("wait 7");
        // With the gyroscope on, the fire button is not drawn at all, and a tap anywhere on the
        // screen fires.
        Assert.Null(Shown("button"));
        Do("aim roof", "tap 300,900", "wait 0.2");
        Assert.Single(Named("roofHole"));
    }

    [Fact]
    public void ImpactsAndHolesFollowWhatWasHit()
    {
        Start(4, "pref weapon ak47", "pref gyroscopeOn 1");
        Do("wait 6.5");
        // There is one shot per surface. The names are sorted with (Clone) removed, so spawn order
        // does not matter, and the four shots must leave exactly these eight effects.
        foreach (string surface in new[] { "roof", "floor", "room", "roomwall" })
            Do("aim " + surface, "tap 100,100", "wait 0.1");
        Assert.Equal(new[] { "brickImpact", "brickImpact", "concreteImpact", "roofHole", "wallHole", "wallHole", "woodHole", "woodImpact" },
            Engine.Scene.Select(g => g.name).Where(n => n.EndsWith("Hole(Clone)") || n.EndsWith("Impact(Clone)")).Select(n => n.Replace("(Clone)", "")).OrderBy(n => n));
    }
}

public class CameraTests : Play
{
    /// <summary>
    /// Yaw is read from eulerAngles, so Turn gives the change in degrees over one command.
    /// </summary>
    private static float Yaw => GameObject.Find("Main Camera").transform.eulerAngles.y;

    private static float Turn(string command)
    {
        float before = Yaw;
        Do(command);
        return Yaw - before;
    }

    [Fact]
    public void TheJoystickTurnsTheViewFasterAtAHigherSensitivity()
    {
        Start(3, "pref weapon revolver", "pref sensitivity 20");
        Do("wait 1");
        // A 200 pixel drag on the left side over one second must turn the view; the same drag on
        // the right side must not.
        float slow = Turn("drag 300,500 200 0 1");
        Assert.True(slow > 1f);
        Assert.Equal(0f, Turn("drag 1200,500 200 0 1"));
        // 80 is four times 20, so the turn must be four times as large, to one decimal place. The
        // pref is set directly because the level is already running.
        PlayerPrefs.SetInt("sensitivity", 80);
        Assert.Equal(4f * slow, Turn("drag 300,500 200 0 1"), 1);
    }

    [Fact]
    public void TiltTurnsTheViewWithTheGyroscope()
    {
        Start(3, "pref weapon revolver", "pref gyroscopeOn 1");
        Do("wait 1");
        // With the gyroscope on, the tilt of 20 must turn the yaw by -20 degrees.
        Assert.Equal(-20f, Turn("tilt 0 20 1"), 1);
    }
}

public class MenuTests : Play
{
    [Fact]
    public void LabelsFollowTheStoredLanguage()
    {
        // Each Start returns to the start screen first, so each language pref is in place before
        // its level loads.
        Start(1, "pref weapon revolver", "pref language ru");
        Assert.Equal(0.012f, GameObject.Find("paused").transform.localScale.x);
        Assert.Equal("normal", GameObject.Find("resume").GetComponent<TextMesh>().font.name);
        Start(3, "pref language th");
        Assert.Equal("thai", GameObject.Find("resume").GetComponent<Renderer>().material.name);
        Start(4, "pref language ar");
        Do("wait 1", "tap pausebutton");
        // For Arabic the label is shown with its letters reversed.
        Assert.Equal("emuseR", Shown("resume"));
        Start(4, "pref language en");
        // For English the TextMesh keeps no font.
        Assert.Null(GameObject.Find("resume").GetComponent<TextMesh>().font);
        Do("wait 1", "tap pausebutton");
        Assert.Equal("Resume", Shown("resume"));
    }

    [Fact]
    public void PauseStopsTheClockAndResumeRunsIt()
    {
        // Focus can come before a level's Start has run.
        foreach (int level in new[] { 1, 4, 3 })
        {
            Start(level, "pref weapon revolver");
            Do("focus");
        }
        Assert.DoesNotContain(log, l => l.Contains("Exception"));
        // At 7 s the level 3 clock still reads 2:30. Two paused seconds must not run it, so after
        // resume it still shows 2:30.
        Do("wait 7", "tap pausebutton", "wait 2");
        Assert.Equal("Paused", Shown("paused"));
        Assert.Null(Shown("time"));
        Assert.True(AudioListener.pause);
        // A focus event while paused must not unpause the audio.
        Do("focus");
        Assert.True(AudioListener.pause);
        Do("tap resume");
        Assert.Equal("2:30", Shown("time"));
        Assert.False(AudioListener.pause);
        Do("wait 1");
        Assert.Equal("2:29", Shown("time"));
    }

    [Fact]
    public void AudioAndControlsTogglesAreStored()
    {
        Start(4, "pref weapon revolver");
        // Each tap flips its pref; tapping both again restores audio on and the joystick.
        Do("wait 1", "tap pausebutton", "tap audioon", "tap controls");
        Assert.Equal(0, PlayerPrefs.GetInt("audioOn"));
        Assert.Equal("unticked", GameObject.Find("audioonTex").GetComponent<Renderer>().material.name);
        Assert.Equal(1, PlayerPrefs.GetInt("gyroscopeOn"));
        Assert.Equal("Gyroscope", Shown("controls"));
        Do("tap audioon", "tap controls");
        Assert.Equal(1, PlayerPrefs.GetInt("audioOn"));
        Assert.Equal("Joystick", Shown("controls"));
    }

    [Fact]
    public void TheEndScreenKeepsTheBestScoreOnATieAndLeadsBackToTheLevelOrTheMenu()
    {
        // points2 is the stored best for level 3. Starting it at 0 makes a final score of 0 a tie,
        // which must still count as a new best.
        Start(3, "pref weapon revolver", "pref language en", "pref points2 0");
        // 160 s cover the countdown and the 2:30 clock, so the end screen is up.
        Do("wait 160");
        Assert.Equal("0", Shown("youscored"));
        Assert.Equal("New best score!", Shown("newscore"));
        Do("tap tryagain", "wait 2.1");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal("3", Shown("countdown"));
        // With the best raised to 5, a score of 0 no longer beats it, so the stored best must stay
        // 5.
        PlayerPrefs.SetInt("points2", 5);
        Do("wait 158");
        Assert.Equal("0", Shown("youscored"));
        Assert.Null(Shown("newscore"));
        Assert.Equal(5, PlayerPrefs.GetInt("points2"));
        // Quitting goes to level 0 and puts back the time scale that the end screen set to 0.
        Do("tap quit");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1f, Time.timeScale);
    }
}

public class StoreTests : Play
{
    [Fact]
    public void PurchaseLoadStoreAndRestoreEndInTheStandInsAnswers()
    {
        // Each store call must log its fixed answer as the log's last line; restore only has to
        // return without throwing.
        CRBinding.purchase(0);
        Assert.Equal("store stand-in: item 0 was not bought (unpaid)", log.Last());
        CRBinding.loadStore();
        Assert.Equal("store stand-in: store loaded for com.evladex.shootinggallery.purchaseak47 with key YOUR_STORE_LICENSE_PUBLIC_KEY", log.Last());
        CRBinding.restore(0);
    }
}
