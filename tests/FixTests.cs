/*
 * Covers the reward video flow and its payout, the toast shown when no video is available, the
 * turning showroom table, when Buy shows, the coin label on a fresh menu, level distance and
 * unlocking. Each test starts the game afresh through Game and reads objects, PlayerPrefs and
 * static fields after its commands.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FixTests
{
    [Fact]
    public void RewardVideoIsAskedForAndPaysOnCompletion()
    {
        var output = Game.Start();
        Game.Do("MainMenu Buttons coins");
        Assert.True(Game.Shown("videopenal"));
        Game.Do("MainMenu onCancel");
        Assert.False(Game.Shown("videopenal"));
        Game.Do("MainMenu Buttons coins", "MainMenu Buttons Watchvideo");
        Assert.Contains("currentActivity.SendMsgToNative({\"method\":\"video\",\"show\":\"reward\"})", output.ToString());
        Game.Do("MainMenu onComplete");
        Assert.False(Game.Shown("videopenal"));
        Assert.True(Game.Shown("rewardpenal"));
        // The completed video pays 250 coins into a store that Game.Start emptied.
        Assert.Equal(250, PlayerPrefs.GetInt("coins"));
        Game.Do("MainMenu Buttons Reward");
        Assert.False(Game.Shown("rewardpenal"));
    }

    [Fact]
    public void NotAvailableShowsAToast()
    {
        var output = Game.Start();
        Game.Do("MainMenu notAvailable");
        Assert.Contains("android: android.widget.Toast.makeText(com.unity3d.player.UnityPlayer.currentActivity, Video not available, 0)", output.ToString());
        Assert.Contains("android: android.widget.Toast.makeText().show()", output.ToString());
    }

    [Fact]
    public void TurntableTurns()
    {
        Game.Start();
        float turn = Game.Named("Turntable").transform.eulerAngles.y;
        Game.Wait(0.1f);
        // 0.1 s later the yaw has grown by 10 degrees, to one decimal, a rate of 100 degrees per
        // second.
        Assert.Equal(turn + 10, Game.Named("Turntable").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void BuyShowsOnlyWhenTheCoinsCoverTheVehicle()
    {
        Game.Start();
        PlayerPrefs.SetInt("coins", 2500);
        Game.Do("MainMenu Buttons play", "MainMenu Buttons QR");
        Game.Wait(0.05f);
        Assert.True(Game.Shown("Buy"));
        Game.Do("MainMenu Buttons QR");
        Game.Wait(0.05f);
        // Buy shows for the first vehicle to the right but not for the next, whose price of 3300
        // exceeds the 2500 coins.
        Assert.Equal("3300", Game.Get<Text>("amount").text);
        Assert.False(Game.Shown("Buy"));
    }

    [Fact]
    public void AFreshMenuShowsNoCoins()
    {
        Game.Start();
        Game.Do("MainMenu Buttons play", "MainMenu Buttons QR");
        SceneManager.LoadSceneAsync(1);
        Game.Wait(0.2f);
        Assert.Equal("0", Game.Get<Text>("coins").text);
    }

    [Fact]
    public void ASecondLevelChoiceSetsTheDistanceAnew()
    {
        Game.Start();
        Game.Do("MainMenu en 0", "MainMenu mode_button 0", "MainMenu LevelsSelection 3", "MainMenu LevelsSelection 2");
        // The later choice of level 2 wins over 3, so the distance is set from the last choice
        // rather than added to.
        Assert.Equal(2, MainMenu.DistanceToTravel);
    }

    [Fact]
    public void WinningALevelUnlocksTheNextAndALowerWinKeepsIt()
    {
        Game.Level(0, 0, 3);
        Game.Do("Scripts resumeGame", "Scripts MissionComplete", "Scripts Buttons next");
        Game.Wait(0.2f);
        Game.Do("MainMenu en 0", "MainMenu mode_button 0");
        // Winning level 3 unlocks level 4 but not 5; winning level 1 afterwards leaves the stored
        // record at 3.
        Assert.True(Game.Get<Button>("Level4").interactable);
        Assert.False(Game.Get<Button>("Level5").interactable);
        Game.Do("MainMenu LevelsSelection 1");
        Game.Wait(1.2f);
        Game.Do("Scripts resumeGame", "Scripts MissionComplete");
        Assert.Equal(3, PlayerPrefs.GetInt("highwayt"));
    }
}
