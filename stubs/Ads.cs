// Stand-in for the ad services (AdController_General and AdmostController), which are not rebuilt: no
// ad network is here. Nothing is loaded until the host says so; a rewarded video that is shown plays to
// its end and raises Event_OnVideoFinished; interstitials, the "no video" popup and the test suite are
// recorded for the host to read.
using UnityEngine;

public class AdController_General : MonoBehaviour
{
    public static AdController_General instance;
    public static event System.Action Event_OnVideoFinished;
    public static event System.Action Event_OnVideoAdAborted;
    public static event System.Action Event_OnShowVideoAdFailed;

    /// <summary>Set by the host: a rewarded video is ready.</summary>
    public bool videoLoaded;
    public int interstitialsShown, noVideoPopupsShown;

    void Awake()
    {
        instance = this;
    }

    public bool IsAVideoLoaded() => videoLoaded;

    public void ShowRewardedVideo()
    {
        if (videoLoaded) { Event_OnVideoFinished?.Invoke(); } else { Event_OnShowVideoAdFailed?.Invoke(); }
    }

    public void ShowInterstitial() => interstitialsShown++;

    public void ShowNoVideoLoadedPopup() => noVideoPopupsShown++;

    internal static void ResetEvents()
    {
        Event_OnVideoFinished = Event_OnVideoAdAborted = Event_OnShowVideoAdFailed = null;
    }
}

public class AdmostController : MonoBehaviour
{
    public static AdmostController instance;

    /// <summary>Set by the host: what the ad network has loaded.</summary>
    public bool rewardVideoLoaded, interstitialLoaded;
    public bool testSuiteShown;

    void Awake()
    {
        instance = this;
    }

    public bool IsARewardVideoLoaded() => rewardVideoLoaded;

    public bool IsAnInterstitialLoaded() => interstitialLoaded;

    public void ShowTestSuite() => testSuiteShown = true;
}
