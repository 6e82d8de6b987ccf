/*
 * Checks the ad panel and the ad services it polls against simulated time. Each test calls ShowAD
 * with a success callback and a failure callback that takes a code, advances the host with
 * Host.Run, then checks the panel's objects, its status text and HeyZapAdService's private static
 * state. Failures come either from making every Heyzap fetch fail or from injecting a service that
 * never initializes.
 */
using System;
using System.IO;
using System.Reflection;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdTests
{
    /// <summary>
    /// The exact text shown once loading gives up; both failure tests compare against it.
    /// </summary>
    private const string LoadFail = "The video could not be loaded. Please check your connection and try again.";

    private static GameScene StartFetchFailing()
    {
        TestScene.Fresh();
        ZPlayerPrefs.SetInt("TourSeen", 1);
        HeyzapAds.FetchFails = true;
        GameScene scene = GameScene.Build();
        scene.Start();
        return scene;
    }

    /// <summary>
    /// Reads the private static _state by name, such as "AD_ACTIVE"; if the field is renamed,
    /// GetField gives null and this throws NullReferenceException.
    /// </summary>
    private static string AdState()
    {
        return typeof(HeyZapAdService).GetField("_state", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null).ToString();
    }

    /// <summary>
    /// Captures Console.Error, where the stub Debug.Log writes, while action runs; finally restores
    /// the previous writer even when the action throws.
    /// </summary>
    private static string Log(Action action)
    {
        TextWriter err = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try { action(); } finally { Console.SetError(err); }
        return log.ToString();
    }

    /// <summary>
    /// Initialize only counts calls in starts and never sets IsInitialized, so the panel never sees
    /// this service start.
    /// </summary>
    private sealed class NeverStartingService : AdService
    {
        public int starts;
        public override bool IsInitialized { get; protected set; }
        public override bool IsShowingAd { get { return false; } }
        public override bool IsInShowCalledState { get { return false; } }
        public override bool IsAdReady { get { return false; } }
        public override void Initialize() { starts++; }
        public override void FetchAd() { }
        public override void ShowAd() { }
    }

    [Fact]
    public void ShowADPlaysTheVideoThenClosesAndReportsSuccessOnce()
    {
        GameScene scene = TestScene.Start();
        AdPanelController ad = scene.adPanel;
        int successes = 0, fail = 0;
        ad.ShowAD(ok => successes++, code => fail = code);
        Assert.True(ad.gameObject.activeSelf);
        Assert.True(ad.loadingGraphic.activeSelf);
        Assert.Contains("AdPanel.title: Loading video...", scene.Screen());
        Host.Run(1f);
        Assert.Equal("AD_ACTIVE", AdState());
        Assert.True(ad.gameObject.activeSelf);
        Host.Run(2.5f);
        Assert.Equal("AD_INACTIVE", AdState());
        Assert.False(ad.gameObject.activeSelf);
        // Running on after the panel closes checks that success is reported once, not once per
        // poll.
        Host.Run(5f);
        Assert.Equal(1, successes);
        Assert.Equal(0, fail);
    }

    [Fact]
    public void ASecondADWaitsForTheRefetchAtTheTenthPoll()
    {
        GameScene scene = TestScene.Start();
        int successes = 0;
        scene.adPanel.ShowAD(ok => successes++, code => { });
        Host.Run(4f);
        // After the first ad, a second request has to wait for a new fetch; just before it, the
        // service is inactive and the loading graphic still shows.
        scene.adPanel.ShowAD(ok => successes++, code => { });
        Host.Run(4.9f);
        Assert.Equal("AD_INACTIVE", AdState());
        Assert.True(scene.adPanel.loadingGraphic.activeSelf);
        Host.Run(6f);
        Assert.Equal(2, successes);
        Assert.False(scene.adPanel.gameObject.activeSelf);
    }

    [Fact]
    public void FailedFetchesOfferRetryAndCancelReports1001()
    {
        GameScene scene = StartFetchFailing();
        AdPanelController ad = scene.adPanel;
        int successes = 0, fail = 0;
        ad.ShowAD(ok => successes++, code => fail = code);
        Host.Run(10f);
        Assert.False(ad.retryButton.gameObject.activeSelf);
        Host.Run(1.5f);
        Assert.Equal(LoadFail, ad.statusText.text);
        Assert.False(ad.loadingGraphic.activeSelf);
        Assert.True(ad.cancelButton.gameObject.activeSelf);
        // Retry restarts loading: the graphic shows again, retry hides and the status becomes a
        // single space.
        Assert.True(scene.Tap("AdPanel.retryButton"));
        Assert.True(ad.loadingGraphic.activeSelf);
        Assert.False(ad.retryButton.gameObject.activeSelf);
        Assert.Equal(" ", ad.statusText.text);
        Host.Run(12f);
        // Cancelling after failed fetches reports 1001, while a service that never starts reports
        // 1000.
        Assert.True(scene.Tap("AdPanel.cancelButton"));
        Assert.False(ad.gameObject.activeSelf);
        Assert.Equal(1001, fail);
        Assert.Equal(0, successes);
        HeyZapAdService service = new HeyZapAdService();
        service.ShowAd();
        Assert.False(service.IsInShowCalledState);
    }

    [Fact]
    public void AServiceThatNeverStartsIsRetriedEveryFivePollsAndCancelReports1000()
    {
        GameScene scene = TestScene.Start();
        AdPanelController ad = scene.adPanel;
        NeverStartingService service = new NeverStartingService();
        // Injects the stub into the private _adService field so the panel polls it instead.
        typeof(AdPanelController).GetField("_adService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ad, service);
        int fail = 0;
        ad.ShowAD(ok => { }, code => fail = code);
        // Initialize runs once during the first run and again after the second, five polls apart.
        Host.Run(3.5f);
        Assert.Equal(1, service.starts);
        Host.Run(1.8f);
        Assert.Equal(2, service.starts);
        Assert.False(ad.cancelButton.gameObject.activeSelf);
        Host.Run(0.7f);
        Assert.Equal(LoadFail, ad.statusText.text);
        Assert.True(scene.Tap("AdPanel.cancelButton"));
        Assert.Equal(1000, fail);
    }

    [Fact]
    public void UnityAdsShowsAVideoOnlyWhenOneIsReady()
    {
        TestScene.Fresh();
        GameScene scene = GameScene.BuildAdTest();
        scene.Start();
        // An immediate second tap shows no video and logs nothing containing "no video ready";
        // after a second of host time, a tap shows another.
        Assert.True(scene.Tap("UnityAds.show"));
        Assert.Equal(1, Advertisement.ShownCount);
        Assert.DoesNotContain("no video ready", Log(() => scene.Tap("UnityAds.show")));
        Assert.Equal(1, Advertisement.ShownCount);
        Host.Run(1f);
        scene.Tap("UnityAds.show");
        Assert.Equal(2, Advertisement.ShownCount);
    }

    [Fact]
    public void AdTestArgumentStartsBothSdksAndOpensTheTestSuite()
    {
        // Runs the example with the argument "adtest" and a one-line tap script, then checks that
        // the command is echoed and that no error or HUD lines appear.
        string output = TestScene.RunExample(TestScene.Fresh(), "tap UnityAds.show\n", "adtest");
        Assert.Contains("> tap UnityAds.show", output);
        Assert.DoesNotContain("No active object", output);
        Assert.DoesNotContain("[HUD]", output);
        TestScene.Fresh();
        GameScene.BuildAdTest().Start();
        Assert.True(Advertisement.IsReady());
        Assert.True(HeyzapAds.IsStarted);
        Assert.True(HeyzapAds.IsMediationTestSuiteShown);
    }
}
