/*
 * Plays through levels with typed commands and checks the mission panel, clock, fuel gauge, pause,
 * fail and complete panels, end buttons, brake and nitrous, and timed interstitials. Game.Level
 * starts the game and picks environment, mode and level, and Game.Wait advances frames; positions,
 * texts and visibility are then read from objects found by name, and interstitial requests from
 * the captured console output.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    const string InterstitialOne = "{\"method\":\"interstial\",\"show\":\"one\"}";

    static float Z(string name)
    {
        return Game.Named(name).transform.position.z;
    }

    [Fact]
    public void MissionPanelFreezesTheLevelUntilResumed()
    {
        Game.Level(0, 0, 1);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Game.Shown("Startmessagepanel"));
        Assert.Equal("完成任务需要收集 100 金币", Game.Get<Text>("TargetDetail").text);
        Assert.Equal(0, Time.timeScale);
        // Until resumeGame the time scale is 0, so half a second of frames leaves the player at z
        // 0.
        Game.Wait(0.5f);
        Assert.Equal(0, Z("Player"));
        Game.Do("Scripts resumeGame");
        Game.Wait(0.5f);
        Assert.False(Game.Shown("Startmessagepanel"));
        Assert.True(Game.Shown("hudPanel"));
        // After resuming, 0.5 s moves the player 25 units, 50 units per second.
        Assert.Equal(25, Z("Player"), 1);

        Game.Start();
        PlayerPrefs.SetInt("Snowendlesstarget", 200);
        PlayerPrefs.SetInt("Snowclosecall", 3);
        Game.Do("MainMenu en 1", "MainMenu mode_button 2");
        Game.Wait(0.05f);
        Assert.Equal(7, SceneManager.GetActiveScene().buildIndex);
        // Stored targets of 200 coins and 3 close calls show as 300 and 8, raised by 100 and 5,
        // for the endless mode of environment 1, which loads scene 7 and hides the clock.
        Assert.Equal("完成任务需要收集 300 金币并且 8 次脱险", Game.Get<Text>("TargetDetail").text);
        Assert.False(Game.Shown("clock_user_can_see"));
    }

    [Fact]
    public void ClockAndFuelGaugeCountDownAndTimeUpStopsTheTyres()
    {
        Game.Level(0, 0, 5);
        Game.Do("Scripts resumeGame");
        Game.Wait(1.5f);
        // In level 5 the clock reads 0 : 58 after 1.5 s of play, and no fuel box is shown.
        Assert.Equal("0 : 58", Game.Get<Text>("_clock").text);
        Assert.True(Game.Shown("clock_user_can_see"));
        Assert.False(Game.Shown("HealthBox"));

        Game.Level(0, 1, 1);
        Assert.True(Game.Shown("HealthBox"));
        Game.Do("Scripts resumeGame");
        Game.Wait(15);
        // Mode 1 shows the fuel gauge: after 15 s it is half full, and after a further 15.1 s the
        // tyre animation has stopped and objt shows with no parent.
        Assert.Equal(0.5f, Game.Get<Image>("Health_remaing").fillAmount, 2);
        Assert.True(Game.Get<Animator>("Tyre").enabled);
        Game.Wait(15.1f);
        Assert.False(Game.Get<Animator>("Tyre").enabled);
        Assert.True(Game.Shown("objt"));
        Assert.Null(Game.Named("objt").transform.parent);
    }

    [Fact]
    public void EscapePausesWithAnInterstitialAndResumes()
    {
        var output = Game.Level(0, 0, 1);
        Game.Do("Scripts resumeGame");
        // Escape pauses with time scale 0 and requests the first interstitial; a second Escape
        // resumes at time scale 1.
        Host.Press(KeyCode.Escape);
        Game.Wait(0.02f);
        Assert.True(Game.Shown("pausePanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains(InterstitialOne, output.ToString());
        Host.Press(KeyCode.Escape);
        Game.Wait(0.02f);
        Assert.False(Game.Shown("pausePanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void FailAndCompleteShowTheirPanelsStopTheBikeAndShowAnInterstitial()
    {
        var output = Game.Level(0, 0, 1);
        Game.Do("Scripts resumeGame", "Scripts MissionFail");
        Assert.True(Game.Shown("FailPanel"));
        Game.Wait(2.1f);
        // The interstitial follows the fail panel within 2.1 s.
        Assert.Contains(InterstitialOne, output.ToString());
        Game.Do("Scripts Buttons retry");
        Game.Wait(0.05f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Game.Shown("FailPanel"));
        Game.Do("Scripts resumeGame", "Heli MissionCompleted");
        Assert.True(Game.Shown("CompletePanel"));
        Assert.True(Game.Shown("gameEndMenu"));
        Assert.Equal(0, Game.Get<playerBIKEControl>("Player").carSpeed);
        Assert.False(Game.Get<BoxCollider>("Player").enabled);
        string clock = Game.Get<Text>("_clock").text;
        Game.Wait(1.1f);
        // Once complete, the clock text no longer changes over 1.1 s.
        Assert.Equal(clock, Game.Get<Text>("_clock").text);
        Game.Do("Scripts ClosePopUpMenu", "Scripts RateUs", "Gun MissionCompleted");
        Assert.False(Game.Shown("RatePopUp"));
        // After these three commands the rate popup is hidden, RatedApp is 1 and a store link has
        // been opened.
        Assert.Equal(1, PlayerPrefs.GetInt("RatedApp"));
        Assert.Contains("url: https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en", output.ToString());
    }

    [Fact]
    public void EndButtonsSaveTheDistanceSwitchCamerasAndLeaveTheLevel()
    {
        Game.Level(0, 0, 1);
        Game.Do("Scripts resumeGame");
        Game.Wait(1);
        Game.Do("Scripts Buttons award", "Scripts Buttons camera");
        // One second at 50 units per second saves a distance of 49 or 50.
        Assert.InRange(PlayerPrefs.GetInt("distance"), 49, 50);
        Assert.False(Game.Shown("cameras0"));
        Assert.True(Game.Shown("cameras1"));
        Game.Do("Scripts Buttons home");
        Game.Wait(0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Game.Shown("mainMenuPanel"));

        Game.Level(0, 0, 1);
        Game.Do("Scripts Buttons next");
        Game.Wait(0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Game.Shown("Enviro_panel"));
        Assert.False(Game.Shown("mainMenuPanel"));
    }

    [Fact]
    public void BrakeStopsTheBikeAndNitrousDoublesItsSpeed()
    {
        Game.Level(0, 0, 1);
        Game.Do("Scripts resumeGame", "Scripts brakePress");
        Game.Wait(0.5f);
        Assert.Equal(0, Z("Player"));
        Game.Do("Scripts brakeRelease", "Scripts NOSPress");
        Game.Wait(0.5f);
        // Nitrous for 0.5 s adds 49 to 50 units, double the usual 25; after release another 0.5 s
        // adds about 25.
        Assert.InRange(Z("Player"), 49, 50.1);
        Game.Do("Scripts NOSRelease");
        Game.Wait(0.5f);
        Assert.InRange(Z("Player"), 74, 75.1);
    }

    [Fact]
    public void AnInterstitialFollowsEveryThirtySecondsOfTheClock()
    {
        var output = Game.Level(0, 0, 1);
        Game.Do("Scripts resumeGame");
        GameDesign design = Game.Get<GameDesign>("Scripts");
        FieldInfo last = typeof(GameDesign).GetField("last", BindingFlags.Instance | BindingFlags.NonPublic);
        Game.Wait(0.1f);
        Assert.DoesNotContain("\"show\":\"two\"", output.ToString());
        // Moving the private last timestamp 30 seconds back makes the next frame request the
        // second interstitial.
        last.SetValue(design, DateUtil.CurrentSecondsI() - 30);
        Game.Wait(0.02f);
        Assert.Contains("SendMsgToNative({\"method\":\"interstial\",\"show\":\"two\"})", output.ToString());
    }
}
