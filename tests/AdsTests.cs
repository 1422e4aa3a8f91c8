/*
 * Tests the ad settings' consent popup, the test-suite call and the ad-status monitor that dims
 * the ad buttons. Settings() registers an AdmostSettings asset that carries the popup prefab, then
 * returns AdmostSettings.Instance. The tests therefore act on whatever that lookup yields. The
 * consent test reads both saved prefs before closing the popup, and its callback records whether
 * the popup clone still existed when the callback ran.
 */
using UnityEngine;
using Xunit;

public class AdsTests : WorldTest
{
    static AdmostSettings Settings()
    {
        var settings = Scenes.Asset<AdmostSettings>("AdmostSettings");
        settings.GDPRPopup = Host.Prefab("GDPRPopup");
        // The resource is added before Instance is read, so the settings holding the popup prefab
        // are in place when the lookup happens.
        Host.AddResource("AdmostSettings", settings);
        return AdmostSettings.Instance;
    }

    [Fact]
    public void TheConsentPopupSavesTheAnswerAndClosesAfterItsCallback()
    {
        var settings = Settings();
        bool shownInCallback = false;
        // The callback stores whether the clone is found at the moment it runs. Together with the
        // final asserts, this shows it ran while the popup was still open and that CloseGDPRPopup
        // then removed the popup.
        settings.ServeGDPRPopup(() => shownInCallback = GameObject.Find("GDPRPopup(Clone)") != null);
        Assert.NotNull(GameObject.Find("GDPRPopup(Clone)"));
        // One call saves both prefs as 1: the consent answer and the flag that the popup has been
        // seen.
        settings.SetTargetedAdsEnabled(true);
        Assert.Equal(1, PlayerPrefs.GetInt("targetedAdsEnabled"));
        Assert.Equal(1, PlayerPrefs.GetInt("hasSeenGDPR"));
        settings.CloseGDPRPopup();
        Assert.True(shownInCallback);
        Assert.Null(GameObject.Find("GDPRPopup(Clone)"));
    }

    [Fact]
    public void ANullConsentCallbackIsPassedOver()
    {
        var settings = Settings();
        // A null callback must not throw on close, and the popup is still removed.
        settings.ServeGDPRPopup(null);
        settings.CloseGDPRPopup();
        Assert.Null(GameObject.Find("GDPRPopup(Clone)"));
    }

    [Fact]
    public void TheTestSuiteReachesTheAdService()
    {
        // The controller exists before ShowTestSuite is called, and its flag records that the call
        // reached it.
        var ads = new GameObject("Ads").AddComponent<AdmostController>();
        Settings().ShowTestSuite();
        Assert.True(ads.testSuiteShown);
    }

    [Fact]
    public void TheAdButtonsDimWhileTheirAdIsNotLoaded()
    {
        var monitor = new GameObject("AdStatus").AddComponent<AdstatusMonitor>();
        var video = Scenes.Child<CanvasGroup>(monitor.gameObject, "Video");
        var inter = Scenes.Child<CanvasGroup>(monitor.gameObject, "Inter");
        // Both groups start at 0.5, so the first frame, with no AdmostController present, can be
        // seen to leave them untouched.
        video.alpha = inter.alpha = 0.5f;
        Host.Set(monitor, "_showVideo", video);
        Host.Set(monitor, "_showInter", inter);
        Host.Frame();
        Assert.Equal(0.5f, video.alpha);
        Assert.Equal(0.5f, inter.alpha);
        // With a controller present, each button follows its loaded flag on the next frame: loaded
        // gives alpha 1 and interactable, not loaded gives alpha 0.2 and not interactable.
        var ads = new GameObject("Ads").AddComponent<AdmostController>();
        ads.rewardVideoLoaded = true;
        Host.Frame();
        Assert.Equal((1f, true), (video.alpha, video.interactable));
        Assert.Equal((0.2f, false), (inter.alpha, inter.interactable));
        // Swapping the two flags swaps the two buttons' states on the next frame.
        ads.rewardVideoLoaded = false;
        ads.interstitialLoaded = true;
        Host.Frame();
        Assert.Equal((0.2f, false), (video.alpha, video.interactable));
        Assert.Equal((1f, true), (inter.alpha, inter.interactable));
    }
}
