/*
 * Loads the main menu (scene 2), level select (scene 3) and vehicle selection (scene 4) through
 * Host and presses their buttons. The tests check which panels open, which scenes load next and
 * what Preferences, GameManager and the ad calls record. A scene load requested by a button takes
 * effect on the next Host frame, so each test runs one frame before reading
 * Application.loadedLevel.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuVisitRestoresTimeAndShowsRateUsByItsRule()
    {
        // Time and audio are left paused, as a paused level would leave them, to show that the
        // menu restores both.
        Time.timeScale = 0;
        AudioListener.pause = true;
        // Each visit counts toward the rate prompt: the first visit keeps RateUs hidden and the
        // second shows it.
        Assert.False(Load<MainMenu>(2).RateUs.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        // The menu requests and shows a banner, then the main-menu interstitial, in that order.
        Assert.Equal(new[] { "RequestBanner", "ShowBanner", "ShowMainMenuInterstitial" }, MopubMediation.Instance.Calls);
        Assert.True(Load<MainMenu>(2).RateUs.activeSelf);
        // With isRate 1 and a count of 7, the next visit shows the prompt and the one after hides
        // it, leaving the count at 9.
        Preferences.Instance.isRate = 1;
        Preferences.Instance.RateUs = 7;
        Assert.True(Load<MainMenu>(2).RateUs.activeSelf);
        Assert.False(Load<MainMenu>(2).RateUs.activeSelf);
        Assert.Equal(9, Preferences.Instance.RateUs);
    }

    [Fact]
    public void MainMenuButtonsOpenPanelsStorePagesAndScenes()
    {
        MainMenu menu = Load<MainMenu>(2);
        menu.PlayBtn();
        Assert.True(menu.Modes.activeSelf);
        menu.PlayBack();
        Assert.False(menu.Modes.activeSelf);
        // Rating sets isRate to 1 and opens the game's store page; RateLater sets it back to 0.
        menu.RateUsBtn();
        Assert.Equal(1, Preferences.Instance.isRate);
        Assert.Equal("http://play.google.com/store/apps/details?id=" + Application.identifier, Host.LastUrl);
        menu.RateLater();
        Assert.Equal(0, Preferences.Instance.isRate);
        menu.MoreFunBtn();
        Assert.StartsWith("https://play.google.com/store/apps/developer", Host.LastUrl);
        Host.Keys.Add(KeyCode.Escape);
        Host.Run(Host.Frame);
        Assert.True(menu.ExitDialog.activeSelf);
        // Exit ends the app through Host.
        menu.Exit();
        Assert.True(Host.Ended);

        Host.Ended = false;
        // Carrier mode leads to level select, scene 3; free mode goes straight to vehicle
        // selection with CurrentLevel 9, so free mode plays as level 9.
        menu.CarrierMode();
        Host.Run(Host.Frame);
        Assert.Equal(3, Application.loadedLevel);
        Load<MainMenu>(2).FreeMode();
        Host.Run(Host.Frame);
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(9, GameManager.Instance.CurrentLevel);
    }

    [Fact]
    public void LevelSelectLocksLevelsPastProgressAndLoadsTheChosenOne()
    {
        // With progress 3, only the first three of the eight level buttons can be pressed.
        Preferences.Instance.Level = 3;
        LevelSelect select = Load<LevelSelect>(3);
        Assert.Equal(new[] { true, true, true, false, false, false, false, false }, select.LevelButtons.ConvertAll(b => b.interactable));
        // PlayLevel(2) records the level and a session status of 1, shows the loading interstitial
        // and screen, and loads vehicle selection a frame later.
        select.PlayLevel(2);
        Assert.Equal(2, GameManager.Instance.CurrentLevel);
        Assert.Equal(1, GameManager.Instance.SessionStatus);
        Assert.Contains("ShowLoadingInterstitial", MopubMediation.Instance.Calls);
        Assert.True(select.Load_Screen.activeSelf);
        Host.Run(Host.Frame);
        Assert.Equal(4, Application.loadedLevel);

        // Back and Escape both return to the main menu; GameQuit ends the app.
        Load<LevelSelect>(3).BackBtn();
        Host.Run(Host.Frame);
        Assert.Equal(2, Application.loadedLevel);
        Load<LevelSelect>(3);
        Host.Keys.Add(KeyCode.Escape);
        Host.Run(Host.Frame);
        Assert.Equal(2, Application.loadedLevel);
        Host.Keys.Clear();
        Load<LevelSelect>(3).GameQuit();
        Assert.True(Host.Ended);
    }

    [Fact]
    public void VehicleSelectionShowsOneVehicleLockedByProgressAndStartsTheLevel()
    {
        // Progress is 3 and level 2 is chosen; the first vehicle shows no previous button.
        Preferences.Instance.Level = 3;
        GameManager.Instance.CurrentLevel = 2;
        VehicleSelection selection = Load<VehicleSelection>(4);
        Assert.False(selection.PrevBtn.activeSelf);
        // Vehicle 1 is shown alone with a speed bar of 0.75 and is playable; vehicle 2, the last,
        // needs level 5, so play is disabled, the reason is shown and the next button is hidden.
        selection.Next();
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(selection.Vehicles, v => v.VehicleObj.activeSelf));
        Assert.Equal(0.75f, selection.Speed_Bar.fillAmount);
        Assert.Equal("", selection.InfoText.text);
        Assert.True(selection.PlayBtn.interactable);
        selection.Next();
        Assert.Equal("Unlocked at level 5", selection.InfoText.text);
        Assert.False(selection.PlayBtn.interactable);
        Assert.False(selection.NextBtn.activeSelf);
        selection.Previous();
        // PlayLevel stores the shown vehicle, hides the preview, shows the loading screen and
        // loads the level scene a frame later.
        selection.PlayLevel();
        Assert.Equal(1, GameManager.Instance.CurrentVehicle);
        Assert.False(selection.Player.activeSelf);
        Assert.True(selection.Load_Screen.activeSelf);
        Host.Run(Host.Frame);
        Assert.Equal(5, Application.loadedLevel);

        // Back goes to level select, except with CurrentLevel 9 (free mode), where it goes to the
        // main menu.
        Load<VehicleSelection>(4).BackBtn();
        Host.Run(Host.Frame);
        Assert.Equal(3, Application.loadedLevel);
        GameManager.Instance.CurrentLevel = 9;
        Load<VehicleSelection>(4).BackBtn();
        Host.Run(Host.Frame);
        Assert.Equal(2, Application.loadedLevel);
    }
}
