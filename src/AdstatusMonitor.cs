/*
 * Each frame, dims the rewarded-video and interstitial controls to 20% opacity and disables them
 * while the ad controller reports no ad of that kind loaded.
 */
using UnityEngine;

public class AdstatusMonitor : MonoBehaviour
{
    [SerializeField] CanvasGroup _showInter;
    [SerializeField] CanvasGroup _showVideo;


    private void Update()
    {
        // Skips frames until the ad controller exists.
        if (AdmostController.instance == null) { return; }

        _showVideo.alpha = AdmostController.instance.IsARewardVideoLoaded() ? 1 : 0.2f;
        _showVideo.interactable = AdmostController.instance.IsARewardVideoLoaded();
        _showInter.alpha = AdmostController.instance.IsAnInterstitialLoaded() ? 1 : 0.2f;
        _showInter.interactable = AdmostController.instance.IsAnInterstitialLoaded();
    }
}
