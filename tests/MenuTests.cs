/*
 * Checks the main menu from outside. It covers the labels filled from saved settings, the view
 * opened after a mission or tutorial, navigation and the back button, and settings toggles. It
 * also covers the play flow with energy, server calls and the gun shop rule, refills paid with
 * coins, level-up rewards, and the XP-level and energy-timer math. Most tests open the menu, send
 * button messages with Tap, step time with Wait, and then read labels, the current view or which
 * panels sit at their shown position.
 */
using System;
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuStartFillsItsLabelsFromSavedSettings()
    {
        PreferenceManager.setSoundStatus(false);
        PreferenceManager.setNotificationStatus(false);
        ServerPreference.AddXP(30);
        EnergyManager.UseEnergy();
        MainMenu menu = Menu();
        Assert.Equal("Sounds / Off", menu.soundLabel.text);
        Assert.Equal("Music / On", menu.musicLabel.text);
        Assert.True(menu.BG.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Notification / Off", menu.notificationLabel.text);
        // Level 1 takes 20 XP, so 30 XP is level 2 with 10 of its 30, giving a bar of 10 / 30 =
        // 1/3.
        Assert.Equal("2", menu.levelNumber.text);
        Assert.Equal(1f / 3, menu.levelBar.localScale.x, 3);
        Assert.Equal("20", menu.coinCurrency.text);
        Assert.Equal("0", menu.cashCurrency.text);
        // One spent point leaves 4 of 5 energy, a bar of 0.8, while the default 20 coins and 0
        // cash are untouched.
        Assert.Equal("will increase in 10 minutes", menu.energyTime.text);
        Assert.Equal(0.8f, menu.EnergyBar.localScale.x, 3);
        Assert.True(Shown(menu.MainMenuBottomBar));
    }

    [Fact]
    public void MenuStartReturnsToWhereTheMissionLeft()
    {
        Constants.isComingFromGameplay = true;
        Constants.ShouldShowLevelUp = true;
        MainMenu menu = Menu();
        Assert.Equal(MainMenu.View.LEVELSMAIN, menu.currentView);
        Assert.True(Shown(menu.LevelsMain1));
        Assert.True(Shown(menu.LevelUp));
        // Returning from gameplay opens the level list, shows the level-up panel and clears the
        // flag.
        Assert.False(Constants.isComingFromGameplay);

        Constants.isComingFromTutorial = true;
        menu = Menu();
        Assert.Equal(MainMenu.View.START, menu.currentView);
        Assert.True(Shown(menu.tutorialFlow1));
        // Returning from the tutorial opens the start view, with the first tutorial step and Main2
        // shown.
        Assert.True(Shown(menu.Main2));
    }

    [Fact]
    public void NavigationOpensViewsAndIgnoresKeysDuringTransitions()
    {
        Veteran();
        MainMenu menu = Menu();
        Tap("MainMenu", "OnOptionsPressed");
        // Pressed during the transition, Escape changes nothing.
        Key(KeyCode.Escape);
        Assert.Equal(MainMenu.View.OPTIONS, menu.currentView);
        Wait(2);
        Assert.True(Shown(menu.OptionsMenu));
        // Once the options are shown, F1 leads back to the start view.
        Key(KeyCode.F1);
        Assert.Equal(MainMenu.View.START, menu.currentView);
        Wait(2);
        Assert.False(Shown(menu.OptionsMenu));

        Tap("MainMenu", "OnPlayButtonPressed");
        Tap("MainMenu", "OnSerialHuntPressed3");
        Wait(2);
        Assert.Equal(MainMenu.View.LEVELSSERIAL, menu.currentView);
        // Serial hunt 3 shows LevelsSerial[2] and sets the current episode to 3.
        Assert.True(Shown(menu.LevelsSerial[2]));
        Assert.Equal(3, Constants.CURRENT_EPISODE);
        Key(KeyCode.Escape);
        Tap("MainMenu", "OnRandomHuntPressed");
        Wait(2);
        Assert.Equal(MainMenu.View.START2, menu.currentView);
        Assert.True(Shown(menu.Main2));
        Tap("MainMenu", "OnUpgradePressed");
        Wait(2);
        Assert.Equal(MainMenu.View.UPGRADE, menu.currentView);
        Assert.True(Shown(menu.UpgradeSectionUpgradePanel));
        Tap("MainMenu", "OnStoreButtonPressed");
        Wait(2);
        Assert.Equal(MainMenu.View.STOREMAIN, menu.currentView);
        Assert.True(Shown(menu.StoreTitle));
        Tap("MainMenu", "OnMode2Selection");
        Wait(1);
        Assert.Equal(Constants.ModeType.Mode2, Constants.CurrentMode);
        Assert.True(Shown(menu.LevelsMain1));
    }

    /// <summary>
    /// Each row names a view and where one back press leads from it, for a player past the menu
    /// tutorial. The view is set directly, without its transition.
    /// </summary>
    [Theory]
    [InlineData(MainMenu.View.OPTIONS, MainMenu.View.START)]
    [InlineData(MainMenu.View.START2, MainMenu.View.LEVELSSERIAL)]
    [InlineData(MainMenu.View.LEVELSMAIN, MainMenu.View.START)]
    [InlineData(MainMenu.View.ModeScreen, MainMenu.View.START)]
    [InlineData(MainMenu.View.LEVELSSERIAL, MainMenu.View.LEVELSMAIN)]
    [InlineData(MainMenu.View.UPGRADE, MainMenu.View.START2)]
    [InlineData(MainMenu.View.STOREMAIN, MainMenu.View.START2)]
    [InlineData(MainMenu.View.StoreCategory, MainMenu.View.LEVELSMAIN)]
    public void BackLeadsFromEachView(MainMenu.View from, MainMenu.View to)
    {
        Veteran();
        MainMenu menu = Menu();
        menu.currentView = from;
        menu.OnBackButtonPressed();
        Assert.Equal(to, menu.currentView);
    }

    [Fact]
    public void BackQuitsFromStartOnlyAfterTheMenuTutorial()
    {
        MainMenu menu = Menu();
        menu.OnBackButtonPressed();
        // Before the menu tutorial is done, back at the start view does not quit; after it, it
        // does.
        Assert.False(Engine.HasQuit);
        Veteran();
        menu.OnBackButtonPressed();
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void SettingsToggleAndAreKept()
    {
        MainMenu menu = Menu();
        Tap("MainMenu", "OnSoundsPressed");
        Tap("MainMenu", "OnMusicPressed");
        Tap("MainMenu", "OnNotificationPressed");
        Assert.Equal("Sounds / Off", menu.soundLabel.text);
        Assert.False(Methods.isSoundEnabled);
        Assert.False(menu.BG.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Notification / Off", menu.notificationLabel.text);

        // A newly opened menu still shows music off, so the setting was saved.
        menu = Menu();
        Assert.Equal("Music / Off", menu.musicLabel.text);
        Assert.False(menu.BG.GetComponent<AudioSource>().isPlaying);
        Tap("MainMenu", "OnMusicPressed");
        Assert.Equal("Music / On", menu.musicLabel.text);
        Assert.True(menu.BG.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void FirstPlayOpensTheTutorialLevel()
    {
        Menu();
        Tap("MainMenu", "OnPlayButtonPressed");
        Wait(0.1f);
        // A new player is sent to the tutorial scene Level0, with level 0 data.
        Assert.Equal("Level0", Application.loadedLevelName);
        Assert.Equal(0, LMC.currentLevelData.level);
    }

    [Fact]
    public void PlayFromTheMissionListSpendsEnergyAndLoadsTheMission()
    {
        Veteran();
        Menu();
        Tap("MainMenu", "OnPlayButtonPressed");
        // Selecting level 2 and pressing play again spends one of the 5 energy points.
        Tap("Sniper3DLevelManager", "LevelSelected", "2");
        Wait(2);
        Tap("MainMenu", "OnPlayButtonPressed");
        Wait(1);
        Assert.Equal(4, EnergyManager.EnergyValue);
        // The scene changes only after a delay: it is still the menu after one second, and MLevel1
        // (level 2 minus 1) after 2.5 more.
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Wait(2.5f);
        Assert.Equal("MLevel1", Application.loadedLevelName);
        Assert.Equal(2, LMC.currentLevelData.level);
    }

    [Fact]
    public void LoadoutPlayStartsARandomHunt()
    {
        Veteran();
        Menu();
        Tap("MainMenu", "OnPlayButtonPressed");
        Tap("MainMenu", "OnRandomHuntPressed");
        Tap("MainMenu", "OnPlayButtonPressedNew");
        Wait(3.5f);
        // Random hunt from the loadout screen loads DragonSceneContracts and also spends one
        // point.
        Assert.Equal("DragonSceneContracts", Application.loadedLevelName);
        Assert.Equal(4, EnergyManager.EnergyValue);
    }

    [Fact]
    public void TooLittleEnergyOpensTheEnergyPopup()
    {
        Veteran();
        MainMenu menu = Menu();
        // Half a point is less than one play needs.
        PlayerPrefs.SetFloat("Energy", 0.5f);
        Tap("MainMenu", "OnPlayButtonPressed");
        Tap("MainMenu", "OnPlayButtonPressed");
        Wait(1);
        Assert.True(Shown(menu.Energy));

        Tap("MainMenu", "OnEnergyRefillCanceled");
        // With the refill declined, forcing the load still does not leave the menu.
        Tap("MainMenu", "LoadGameAfterAllChecks");
        Wait(1);
        Assert.True(Shown(menu.Energy));
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void GunShopRuleSendsPlayToTheStore()
    {
        Veteran();
        // With 11 XP, play opens the store instead, leaves GotoGunshop false and spends no energy.
        ServerPreference.AddXP(11);
        MainMenu menu = Menu();
        Tap("MainMenu", "OnPlayButtonPressed");
        Tap("MainMenu", "OnPlayButtonPressed");
        Assert.Equal(MainMenu.View.STOREMAIN, menu.currentView);
        Assert.False(Constants.GotoGunshop);
        Assert.Equal(EnergyManager.MaxEnergy, EnergyManager.EnergyValue);
    }

    [Fact]
    public void FailedServerCallShowsTheErrorScreenWhoseRetrySendsItAgain()
    {
        Veteran();
        MainMenu menu = Menu();
        string url = ServerConstants.URL;
        // A freshly freed port has no server, so the play request fails and energy stays full.
        ServerConstants.URL = "http://127.0.0.1:" + FreePort() + "/";
        Tap("MainMenu", "OnPlayButtonPressed");
        Tap("Sniper3DLevelManager", "LevelSelected", "1");
        Wait(2);
        Tap("MainMenu", "OnPlayButtonPressed");
        Wait(0.1f);
        ServerConstants.URL = url;
        Assert.True(menu.errorScreen.gameObject.activeSelf);
        Assert.StartsWith("Could not reach the server", menu.errorScreen.messageText.text);
        Assert.Equal(EnergyManager.MaxEnergy, EnergyManager.EnergyValue);

        // With the real URL back, Retry sends the request again. The level 1 mission loads, and
        // only then is energy spent.
        Tap("errorScreen", "OnRetryPressed");
        Wait(3.5f);
        Assert.Equal("MLevel0", Application.loadedLevelName);
        Assert.Equal(4, EnergyManager.EnergyValue);
    }

    [Fact]
    public void RefillsCostTenCoinsEach()
    {
        HealthManager.HealthValue = 40;
        EnergyManager.UseEnergy();
        MainMenu menu = Menu();
        Tap("MainMenu", "OnHealthPressed");
        // Starting from 20 coins, the health refill costs 10 and the energy refill the other 10.
        Tap("MainMenu", "OnHealthRefillPressed");
        Wait(1);
        Assert.Equal(HealthManager.MaxHealth, HealthManager.HealthValue);
        Assert.Equal("10", menu.coinCurrency.text);
        Assert.False(Shown(menu.Health));

        Tap("MainMenu", "OnEnergyPressed");
        Tap("MainMenu", "OnEnergyRefillPressed");
        Wait(1);
        Assert.Equal(EnergyManager.MaxEnergy, EnergyManager.EnergyValue);
        Assert.Equal("0", menu.coinCurrency.text);
        Assert.False(Shown(menu.Energy));
    }

    [Fact]
    public void RefillWithTooFewCoinsOpensTheInAppPanel()
    {
        // 20 - 15 leaves 5 coins, below the 10 a refill costs, so the in-app panel opens and
        // health stays 40.
        ServerPreference.AddGold(-15);
        HealthManager.HealthValue = 40;
        Menu();
        Tap("MainMenu", "OnHealthRefillPressed");
        Wait(1);
        Assert.True(Shown(Find<NewStoreScript>().inAppPanel));
        Assert.Equal(40, HealthManager.HealthValue);
    }

    [Fact]
    public void ConnectingScreenShowsWhileARefillIsSent()
    {
        Veteran();
        HealthManager.HealthValue = 40;
        MainMenu menu = Menu();
        GameObject.Find("MainMenu").SendMessage("OnHealthRefillPressed");
        // While the refill request is being sent, Escape does not quit.
        Key(KeyCode.Escape);
        Assert.False(Engine.HasQuit);
        Wait(2);
        Assert.False(Shown(menu.ConnectingScreen));
        Assert.StartsWith("Refilling.", menu.connectingScreenTxt.text);
        // With the connecting screen hidden again, Escape at the start view quits.
        Key(KeyCode.Escape);
        Assert.True(Engine.HasQuit);
    }

    /// <summary>
    /// Level 1 takes 20 XP and level 2 another 30, so 50 XP is level 3 and 20 XP is level 2.
    /// Continuing adds one coin to the 20 in each row. The rating panel shows only for 50 XP with
    /// no rating given.
    /// </summary>
    [Theory]
    [InlineData(50, false, true)]
    [InlineData(50, true, false)]
    [InlineData(20, false, false)]
    public void LevelUpContinueGivesAGoldAndAsksForARatingFromLevelThree(int xp, bool rated, bool asks)
    {
        ServerPreference.AddXP(xp);
        PreferenceManager.HasRatedUs = rated;
        Constants.ShouldShowLevelUp = true;
        MainMenu menu = Menu();
        Assert.True(Shown(menu.LevelUp));
        Tap("MainMenu", "OnLevelUpContinuePressed");
        Wait(1);
        Assert.Equal("21", menu.coinCurrency.text);
        Assert.False(Shown(menu.LevelUp));
        Assert.Equal(asks, Shown(menu.RateUs));
    }

    [Fact]
    public void FlowStringsGrowOnlyWhenTheyHoldTheMark()
    {
        string flow = "MainMenu";
        // "MainMenu" lacks "Tutorial", so nothing is appended. It holds "Menu", so ":Play" is
        // appended and the new string is sent as a design event.
        Constants.AppendIfContainsAndLog(ref flow, ":Play", "Tutorial");
        Assert.Equal("MainMenu", flow);
        Constants.AppendIfContainsAndLog(ref flow, ":Play", "Menu");
        Assert.Equal("MainMenu:Play", flow);
        Assert.Equal("MainMenu:Play", GameAnalytics.designEvents.Last());
    }

    [Fact]
    public void LevelAndItsBarFollowTheXP()
    {
        int xpInLevel = 0, xpForLevel = 0;
        ServerPreference.AddXP(19);
        // 19 XP is level 1, with 19 of its 20.
        Assert.Equal(1, PreferenceManager.getXP_LEVEL(ref xpInLevel, ref xpForLevel));
        Assert.Equal((19, 20), (xpInLevel, xpForLevel));
        ServerPreference.AddXP(1000);
        // 1019 XP stops at level 10, where the bar reads 1 of 1.
        Assert.Equal(10, PreferenceManager.getXP_LEVEL(ref xpInLevel, ref xpForLevel));
        Assert.Equal((1, 1), (xpInLevel, xpForLevel));
    }

    [Fact]
    public void EnergyComesBackOnePointAnIntervalUntilFull()
    {
        for (int i = 0; i < 3; i++)
            EnergyManager.UseEnergy();
        // Three spent points leave 2 of 5. A stamp 2.5 intervals old gives back 2, making 4, with
        // half an interval, about 300 seconds, left to the next point.
        PlayerPrefs.SetString("EnergyTime", DateTime.UtcNow.AddSeconds(-2.5 * EnergyManager.SecondsPerEnergy).Ticks.ToString());
        Assert.Equal(4, EnergyManager.EnergyValue);
        Assert.InRange(EnergyManager.TimeTillNextEnergy, 290, 310);
        // A stamp five hours old refills energy to the maximum.
        PlayerPrefs.SetString("EnergyTime", DateTime.UtcNow.AddHours(-5).Ticks.ToString());
        Assert.Equal(EnergyManager.MaxEnergy, EnergyManager.EnergyValue);
        Assert.True(EnergyManager.HasEnoughEnergyToPlay());
    }
}
