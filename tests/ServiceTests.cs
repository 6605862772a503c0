/*
 * xUnit tests that drive the main menu through the GameTest helpers Menu, Tap, Key and Wait, then
 * check what the billing, social, ad and preference classes recorded. Each test sets static flags
 * such as Social.signInFails, Constants.isComingFromTutorial or PreferenceManager values before it
 * acts, so this setup has to come first. Some tests capture console output to check what a tap
 * printed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class ServiceTests : GameTest
{
    [Fact]
    public void PurchasesAnswerUnpaidUnlessBillingMarksThemPaid()
    {
        Menu();
        Tap("MainMenu", "OnRemoveAdsPressed");
        // Restore runs before any product is marked paid, so ads must stay on.
        Tap("MainMenu", "OnRestorePressed");
        Assert.False(PreferenceManager.AdsRemoved);

        // Once the product is marked paid, the next restore has to switch ad removal on.
        Billing.MarkPaidForTest(InAppHandler.AD_REMOVAL);
        Tap("MainMenu", "OnRestorePressed");
        Assert.True(PreferenceManager.AdsRemoved);
    }

    [Fact]
    public void IAPScreenOpensFromOffersBuysThroughBillingAndClosesWithEscape()
    {
        MainMenu menu = Menu();
        Tap("MainMenu", "OnOffersPressed");
        Wait(1);
        Assert.True(Shown(menu.IAPScreen));
        Tap("MainMenu", "OnCash");
        // Cash is tapped while no product is marked paid, so its counter stays at "0".
        Assert.Equal("0", menu.cashCurrency.text);
        Billing.MarkPaidForTest(InAppHandler.COIN_PACK);
        Tap("MainMenu", "OnCoins");
        Assert.Equal("120", menu.coinCurrency.text);

        Wait(2);
        Key(KeyCode.Escape);
        Wait(1);
        Assert.False(Shown(menu.IAPScreen));
        Assert.Equal(MainMenu.View.START, menu.currentView);
    }

    [Fact]
    public void LoginSignsInAndLaterStartsSignInSilently()
    {
        // The first login is forced to fail so the sign-in button stays visible. The second login
        // succeeds, hides the button and stores HasLogIn.
        Social.signInFails = true;
        MainMenu menu = Menu();
        Tap("MainMenu", "OnLoginPressed");
        Assert.True(menu.SigIn_Btn.activeSelf);
        Social.signInFails = false;
        Tap("MainMenu", "OnLoginPressed");
        Assert.False(menu.SigIn_Btn.activeSelf);
        Assert.True(PreferenceManager.HasLogIn);

        // A fresh menu with HasLogIn already stored must hide the button with no tap.
        menu = Menu();
        Assert.False(menu.SigIn_Btn.activeSelf);
    }

    [Fact]
    public void LeavingTheTutorialUnlocksTheAchievement()
    {
        Constants.isComingFromTutorial = true;
        Menu();
        Tap("MainMenu", "OnLoginPressed");
        Tap("MainMenu", "OnPlayButtonPressedNew");
        IAchievement[] unlocked = null;
        // The asserts read unlocked directly, so the callback must have run by the time
        // LoadAchievements returns. Single() throws unless exactly one achievement is present.
        Social.LoadAchievements(a => unlocked = a);
        Assert.Equal("YOUR_ACHIEVEMENT_ID", unlocked.Single().id);
        Assert.True(unlocked[0].completed);
        Assert.True(PreferenceManager.getGameTutorialShowin());
    }

    [Fact]
    public void FacebookLikeMoreGamesAndAchievementsReachTheirPlaces()
    {
        Menu();
        Tap("MainMenu", "OnLoginPressed");
        PlayServicesManager.UnlockAchievement("first_kill");
        // Console output is redirected to a StringWriter. The finally block restores it even if a
        // tap throws, so later output is not swallowed.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Tap("MainMenu", "OnFBLikePressed");
            Tap("MainMenu", "OnMoreGamePressed");
            Tap("MainMenu", "OnAchievementsPressed");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("Opening https://www.facebook.com/examplestudio", output.ToString());
        // Last() checks the most recent placement request.
        Assert.Equal(AdManager.PH_MOREGAMES, Upsight.requested.Last());
        Assert.Contains("Achievements: first_kill 100%", output.ToString());
    }

    /// <summary>
    /// One play requests no unit, three plays request the video unit and four request the
    /// interstitial unit.
    /// </summary>
    [Theory]
    [InlineData(1, null)]
    [InlineData(3, AdManager.MP_VIDEO)]
    [InlineData(4, AdManager.MP_AllInterstitial)]
    public void InterstitialKindFollowsThePlayCount(int plays, string adUnit)
    {
        // The static field is cleared so that a case expecting null cannot see the previous case's
        // value.
        MoPubAndroid.requestedAdUnit = null;
        PreferenceManager.NumberOfTimesGameIsPlayed = plays;
        AdManager.RequestAdMobInterstitial();
        Assert.Equal(adUnit, MoPubAndroid.requestedAdUnit);
    }

    [Fact]
    public void AdsShowUntilTheyAreRemoved()
    {
        AdManager.LoadMopubInterstitial();
        AdManager.ShowAdmonInterstitial();
        Assert.Equal(MoPubManager.INTERSTITIAL_STATES.SHOWN, MoPubManager.INTERSTITIAL_AD_STATE);
        AdManager.loadBanner();
        Assert.True(AdManager.bannerView.isShowing);
        AdManager.hideAdmob();
        Assert.False(AdManager.bannerView.isShowing);
        // A baseline is taken because the static counter may already hold earlier shows.
        int shown = Chartboost.shown;
        AdManager.cacheChartBoost();
        AdManager.showChartBoost();
        Assert.Equal(shown + 1, Chartboost.shown);

        // With ads removed, the banner stays hidden, the interstitial state is unchanged and the
        // Chartboost count does not rise.
        PreferenceManager.AdsRemoved = true;
        AdManager.showAdmob();
        AdManager.LoadMopubVideo();
        AdManager.cacheChartBoost();
        AdManager.showChartBoost();
        Assert.False(AdManager.bannerView.isShowing);
        Assert.Equal(MoPubManager.INTERSTITIAL_STATES.SHOWN, MoPubManager.INTERSTITIAL_AD_STATE);
        Assert.Equal(shown + 1, Chartboost.shown);
    }
}
