/*
 * Plays the example scene under xUnit and checks what the console and the ad flags show. xUnit
 * makes a new instance for each test, so the field initialisers build a fresh scene and the
 * constructor redirects the console. Dispose ends play mode, which destroys every component and
 * resets the SDK switches. Parallel runs are disabled because the tests share static state:
 * Console.Out, the player loop, the panels' and manager's Instance fields, the SDK switches and
 * the player's coins.
 */
using System;
using System.IO;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the scene that the example builds, from a fresh start, and reads what the console shows.
/// </summary>
public class AdsTests : IDisposable
{
    /// <summary>
    /// The real console is saved before the constructor redirects it, so Dispose can restore it.
    /// </summary>
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();
    /// <summary>
    /// This runs before the constructor body, and the components only get Awake and Start on the
    /// first frame. That is why most tests call Frame before anything else.
    /// </summary>
    private readonly (ManagerAds Manager, GoogleAds Google, UnityAds Unity, ChartboostAds Chartboost) scene = Program.BuildScene("com.example.game");

    public AdsTests()
    {
        Console.SetOut(output);
    }

    public void Dispose()
    {
        // ExitPlayMode does not touch PlayerProxy.Instance, so coins carry over between tests and
        // the tests compare coins against the value read at their start.
        PlayerLoop.ExitPlayMode();
        Console.SetOut(console);
    }

    private static void Frame() => PlayerLoop.RunFrame(Program.FrameLength);

    /// <summary>
    /// What the console showed since the last call.
    /// </summary>
    private string Shown()
    {
        var shown = output.ToString();
        // Clearing the buffer makes the next call return only output written after this one.
        output.GetStringBuilder().Clear();
        return shown;
    }

    /// <summary>
    /// The one ad that the console showed since the last call.
    /// </summary>
    private string AdShown() => Assert.Single(Shown().Split('\n'), line => line.Contains(" shown")).Trim();

    [Fact]
    public void StartUpInitialisesEachNetworkOnce()
    {
        // The second scene is added after the first has woken. The test expects its manager to be
        // destroyed, so it compares equal to null, and no network to start again. Three
        // "initialised" lines split the text into 4 parts, giving 4 − 1 = 3.
        Frame();
        var second = Program.BuildScene("com.example.game");
        Frame();

        Assert.True(scene.Unity.IsInitialized());
        Assert.True(scene.Chartboost.IsInitialized);
        Assert.Same(scene.Manager, ManagerAds.Instance);
        Assert.True(second.Manager == null);
        Assert.Equal(3, Shown().Split("initialised").Length - 1);
    }

    [Fact]
    public void FirstFrameLoadsEveryAd()
    {
        Frame();

        Assert.True(scene.Google.IsBannerCanUse);
        Assert.True(scene.Google.IsInterstitialCanUse);
        Assert.True(scene.Google.IsRewardBasedVideoCanUse);
        Assert.True(scene.Chartboost.IsInterstitialCanUse);
        Assert.True(scene.Chartboost.IsRewardBasedVideoCanUse);
    }

    [Fact]
    public void FailedLoadIsAskedForAgainAtTheNextPass()
    {
        MobileAds.NoFill = true;
        Chartboost.NoFill = true;
        Frame();
        MobileAds.NoFill = false;
        Chartboost.NoFill = false;
        // The first frame's loads fail. The test expects no retry within 29.9 s, with both flags
        // false, and a successful retry by 0.2 s later, when about 30 s have passed.
        Program.Wait(29.9f);

        Assert.False(scene.Google.IsInterstitialCanUse || scene.Google.IsInterstitialBusy);
        Assert.False(scene.Chartboost.IsInterstitialCanUse || scene.Chartboost.IsInterstitialBusy);
        Program.Wait(0.2f);
        Assert.True(scene.Google.IsInterstitialCanUse);
        Assert.True(scene.Chartboost.IsInterstitialCanUse);
    }

    [Fact]
    public void DestroyedBannerIsNotShownUntilReloaded()
    {
        Frame();
        scene.Manager.ShowBanner();
        Assert.Equal("Google banner shown", AdShown());

        scene.Manager.DestroyBanner();
        scene.Manager.ShowBanner();
        Assert.DoesNotContain(" shown", Shown());

        Program.Wait(30);
        scene.Manager.ShowBanner();
        Assert.Equal("Google banner shown", AdShown());
    }

    [Fact]
    public void ReloadIsNotAskedForAgainWhileTheNewAdLoads()
    {
        Frame();
        // With NoAnswer set, LoadAd returns without raising any event, so the Busy flags set by
        // the three requests stay true.
        MobileAds.NoAnswer = true;
        scene.Google.RequestBanner();
        scene.Google.RequestInterstitial();
        scene.Google.RequestNativeExpressAdView();

        Assert.True(scene.Google.IsBannerBusy);
        Assert.True(scene.Google.IsInterstitialBusy);
        Assert.True(scene.Google.IsNativeExpressBusy);
    }

    [Fact]
    public void NativeAdIsShownDestroyedAndLoadedAgain()
    {
        // Before the first frame nothing is loaded, so this show must print nothing.
        scene.Google.ShowNativeExpressAdView();
        Frame();
        Assert.True(scene.Google.IsNativeExpressCanUse);
        Assert.DoesNotContain(" shown", Shown());

        scene.Manager.ShowNativeExpressAdView();
        Assert.Equal("Google native ad shown", AdShown());

        scene.Manager.DestroyNativeExpressAdView();
        Assert.False(scene.Google.IsNativeExpressCanUse);
        Assert.Contains("Google native ad destroyed", Shown());

        Program.Wait(30);
        Assert.True(scene.Google.IsNativeExpressCanUse);
    }

    [Fact]
    public void InterstitialIsGoogleFirstThenUnity()
    {
        Frame();
        scene.Manager.ShowInterstitial();
        Assert.Equal("Google interstitial shown", AdShown());

        // The first show spent Google's interstitial, and it is not reloaded yet, so Unity comes
        // next.
        scene.Manager.ShowInterstitial();
        Assert.Equal("Unity ad shown: video", AdShown());
    }

    [Fact]
    public void InterstitialIsChartboostWhenGoogleIsSpentAndUnityNotReady()
    {
        // With Unity Ads reported unsupported, the test expects the manager to skip Unity and fall
        // back to Chartboost.
        Advertisement.isSupported = false;
        Frame();
        scene.Manager.ShowInterstitial();
        Assert.Equal("Google interstitial shown", AdShown());

        scene.Manager.ShowInterstitial();
        Assert.Equal("Chartboost interstitial shown", AdShown());
        Assert.False(scene.Chartboost.IsInterstitialCanUse);
    }

    [Fact]
    public void GoogleRewardedVideoAddsCoinsToEveryPanel()
    {
        Frame();
        // The Google rewarded video reports an amount of 200, added to whatever coins are left
        // from earlier tests.
        int coins = PlayerProxy.Instance.Coins + 200;
        scene.Manager.ShowRewardBasedVideo();

        Assert.Equal("Google rewarded video shown", AdShown());
        Assert.Equal(coins, PlayerProxy.Instance.Coins);
        Assert.Equal(coins.ToString(), WeaponPanel.Instance.txtPlayerCoins.text);
        Assert.Equal(coins.ToString(), MenuPanel.Instance.txtPlayerCoins.text);
        Assert.Equal(coins.ToString(), LevelPanel.Instance.txtPlayerCoins.text);
    }

    [Fact]
    public void UnityRewardedVideoComesNextAndGrantsCoinsOnlyWhenFinished()
    {
        Frame();
        scene.Manager.ShowRewardBasedVideo();
        Shown();
        int coins = PlayerProxy.Instance.Coins;

        // A skipped Unity video must grant nothing; only Finished, set below, adds 200.
        Advertisement.Result = ShowResult.Skipped;
        scene.Manager.ShowRewardBasedVideo();
        Assert.Equal("Unity ad shown: rewardedVideo", AdShown());
        Assert.Equal(coins, PlayerProxy.Instance.Coins);

        Advertisement.Result = ShowResult.Finished;
        scene.Manager.ShowRewardBasedVideo();
        Assert.Equal("Unity ad shown: rewardedVideo", AdShown());
        Assert.Equal(coins + 200, PlayerProxy.Instance.Coins);
    }

    [Fact]
    public void ChartboostRewardedVideoIsShownWhenGoogleIsSpentAndUnityNotReady()
    {
        Advertisement.isSupported = false;
        Frame();
        scene.Manager.ShowRewardBasedVideo();
        Shown();
        int coins = PlayerProxy.Instance.Coins;

        scene.Manager.ShowRewardBasedVideo();
        Assert.Equal("Chartboost rewarded video shown", AdShown());
        // The Chartboost event reports a reward of 1, yet 200 coins are expected, because
        // GetReward decides the amount.
        Assert.Equal(coins + 200, PlayerProxy.Instance.Coins);
    }

    [Fact]
    public void GuiShowsTheOutputMessageAndTheFrameTime()
    {
        GoogleAds.OutputMessage = "test message";
        // Wait(2) runs 120 frames, and Drawn keeps only the last frame's labels. A frame of 1/60 s
        // is 16.67 ms, which the expected label gives to one decimal.
        Program.Wait(2);

        Assert.Equal(new[] { "test message", "16.7 ms (60 fps)" }, GUILayout.Drawn);
    }

    [Fact]
    public void RateGameOpensTheStorePageOfThePackage()
    {
        Frame();
        scene.Manager.RateGame();

        // The store link must end with the package name given to BuildScene.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.game", Shown());
    }
}
