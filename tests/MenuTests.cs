/*
 * Walks the main menu: the loading panel giving way to the main panel, the vehicle showroom and
 * buying, choosing environment, mode and level, the back and Escape chain ending in quit, the
 * sound toggle, and the link and share buttons. Each test starts with Game.Start, seeds coins or
 * unlock records in PlayerPrefs when needed, types menu commands and checks shown objects, static
 * MainMenu fields, the active scene and the captured console output.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    const string InterstitialOne = "{\"method\":\"interstial\",\"show\":\"one\"}";

    [Fact]
    public void MenuOpensWithLoadingThenMainPanelAndAnInterstitialOnReturn()
    {
        var output = Game.Start(0.05f);
        // 0.05 s into the menu the loading panel still shows; 0.1 s later the main panel has
        // replaced it.
        Assert.True(Game.Shown("LoadingPanel"));
        Assert.False(Game.Shown("mainMenuPanel"));
        Game.Wait(0.1f);
        Assert.False(Game.Shown("LoadingPanel"));
        Assert.True(Game.Shown("mainMenuPanel"));
        Assert.True(Game.Shown("Musicon"));
        Assert.Equal("0", Game.Get<Text>("coins").text);
        Assert.DoesNotContain(InterstitialOne, output.ToString());
        SceneManager.LoadSceneAsync(1);
        Game.Wait(0.2f);
        // The first interstitial is requested only when the menu scene is loaded again, not on the
        // first start.
        Assert.Contains(InterstitialOne, output.ToString());
    }

    [Fact]
    public void ShowroomShowsOwnedAndLockedVehiclesAndBuyingOneCostsItsPrice()
    {
        Game.Start();
        PlayerPrefs.SetInt("coins", 2500);
        Game.Do("MainMenu Buttons play");
        Game.Wait(0.05f);
        Assert.True(Game.Shown("bike0"));
        Assert.True(Game.Shown("Select"));
        Assert.False(Game.Shown("BlackRibben"));
        Game.Do("MainMenu Buttons QR");
        Game.Wait(0.05f);
        Assert.True(Game.Shown("bike1"));
        Assert.False(Game.Shown("bike0"));
        Assert.True(Game.Shown("BlackRibben"));
        Assert.Equal("2000", Game.Get<Text>("amount").text);
        Assert.True(Game.Shown("Buy"));
        Assert.False(Game.Shown("Select"));
        Game.Do("MainMenu Buy_button");
        Game.Wait(0.05f);
        // Buying the 2000 vehicle with 2500 coins leaves 500, stores 1 under key "1", and swaps
        // Buy for Select.
        Assert.Equal("500", Game.Get<Text>("coins").text);
        Assert.Equal(1, PlayerPrefs.GetInt("1"));
        Assert.True(Game.Shown("Select"));
        Assert.False(Game.Shown("Buy"));
        Game.Do("MainMenu Buttons QL");
        Assert.True(Game.Shown("bike0"));
        // Going back left shows bike0 again and hides Quad_left.
        Assert.False(Game.Shown("Quad_left"));
    }

    [Fact]
    public void EnvironmentAndModeChoicesOpenTheUnlockedLevelsOrTheEndlessScene()
    {
        Game.Start();
        PlayerPrefs.SetInt("deserte", 0);
        PlayerPrefs.SetInt("snowf", 2);
        Game.Do("MainMenu Buttons play", "MainMenu Buttons ST");
        Assert.True(Game.Shown("Enviro_panel"));
        Assert.False(Game.Shown("Quad_panel"));
        Game.Do("MainMenu Buttons ER", "MainMenu Buttons ER", "MainMenu Buttons EL");
        // Right twice then left once ends on environment 1.
        Assert.Equal(1, MainMenu.Environment);
        Game.Do("MainMenu en 1");
        Assert.False(Game.Shown("Enviro_panel"));
        Assert.True(Game.Shown("mode_selection"));
        Game.Do("MainMenu mode_button 1");
        Assert.True(Game.Shown("LevelSelectionpanel"));
        Assert.Equal("snowf", MainMenu.Prefernces);
        Assert.True(Game.Get<Button>("Level3").interactable);
        // A stored value of 2 unlocks levels up to 3, one more than the value, and leaves 4
        // locked; highwayt 3 below opens Level4 the same way.
        Assert.False(Game.Get<Button>("Level4").interactable);
        Game.Do("MainMenu TotalCars 4", "MainMenu LevelsSelection 3");
        Assert.True(Game.Shown("LoadingPanel"));
        Assert.Equal(4, MainMenu.CurrentcarsToDestroy);
        // Choosing level 3 after 4 cars sets 4 cars and 3 helicopters to destroy and shows
        // loading; after 1.1 s environment 1, mode 1, level 3 is scene 6.
        Assert.Equal(3, MainMenu.CurrentHeliesToDestroy);
        Game.Wait(1.1f);
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);

        Game.Start();
        Game.Do("MainMenu en 3", "MainMenu mode_button 2");
        Game.Wait(0.05f);
        // Endless mode in environment 3 loads scene 13 within 0.05 s.
        Assert.Equal(13, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void BackAndEscapeReturnPanelByPanelAndQuitYesQuits()
    {
        var output = Game.Start();
        PlayerPrefs.SetInt("highwayt", 3);
        Host.Press(KeyCode.Escape);
        Game.Wait(0.02f);
        Assert.True(Game.Shown("QuitPanel"));
        Host.Press(KeyCode.Escape);
        Game.Wait(0.02f);
        Assert.True(Game.Shown("mainMenuPanel"));
        Game.Do("MainMenu Buttons play", "MainMenu Buttons ST", "MainMenu en 0", "MainMenu mode_button 0");
        Assert.True(Game.Get<Button>("Level4").interactable);
        Game.Do("MainMenu Buttons back");
        Assert.True(Game.Shown("mode_selection"));
        // After Back the Level4 button no longer reads as interactable.
        Assert.False(Game.Get<Button>("Level4").interactable);
        Assert.Equal("highway", MainMenu.Prefernces);
        Game.Do("MainMenu en 2", "MainMenu mode_button 0");
        Assert.Equal("desertt", MainMenu.Prefernces);
        Game.Do("MainMenu Buttons back", "MainMenu mode_button 1");
        // Environment 2 gives desertt in mode 0 and desertf in mode 1.
        Assert.Equal("desertf", MainMenu.Prefernces);
        Game.Do("MainMenu Buttons back");
        Game.Do("MainMenu Buttons back");
        Assert.True(Game.Shown("Enviro_panel"));
        Game.Do("MainMenu Buttons back");
        Assert.True(Game.Shown("Quad_panel"));
        Game.Do("MainMenu Buttons back");
        Assert.True(Game.Shown("mainMenuPanel"));
        Game.Do("MainMenu Buttons back");
        // From the level list, Back steps through mode selection, environments, vehicles and the
        // main panel to the quit panel.
        Assert.True(Game.Shown("QuitPanel"));
        Game.Do("MainMenu Buttons quityes");
        Assert.True(Host.quit);
        // Quitting sets Host.quit and writes quit to the console.
        Assert.Contains("quit", output.ToString());
    }

    [Fact]
    public void SoundButtonTurnsMusicOffAndOn()
    {
        Game.Start();
        Game.Do("MainMenu Buttons sound");
        // Sound pauses the audio listener and shows the animated Musicoff icon; pressing again
        // unpauses and shows Musicon.
        Assert.True(AudioListener.pause);
        Assert.True(Game.Shown("Musicoff"));
        Assert.True(Game.Get<Animator>("Musicoff").enabled);
        Game.Do("MainMenu Buttons sound");
        Assert.False(AudioListener.pause);
        Assert.True(Game.Shown("Musicon"));
        Assert.False(Game.Shown("Musicoff"));
    }

    [Fact]
    public void LinksOpenTheirAddressesAndShareGoesThroughAndroid()
    {
        var output = Game.Start();
        Game.Do("MainMenu Buttons moregame", "MainMenu Buttons facebook", "MainMenu download", "MainMenu Buttons share");
        Assert.Contains("url: https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en", output.ToString());
        Assert.Contains("url: https://www.facebook.com/SampleStudio/", output.ToString());
        Assert.Contains("url: https://play.google.com/store/apps/details?id=com.samplestudio.luxury.limousine.car.parking", output.ToString());
        Assert.Contains("android: android.content.Intent.putExtra(EXTRA_TEXT, https://play.google.com/store/apps/details?id=com.samplestudio.atv.quad.racer.xtreme.offroad)", output.ToString());
        // Share builds an Android intent carrying the game's store link and starts it through a
        // chooser.
        Assert.Contains("android: com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent.createChooser())", output.ToString());
    }
}
