/*
 * Holds the per-platform ad IDs and the GDPR consent state, exposed as a lazily loaded singleton
 * asset. ServeGDPRPopup stores a completion callback and spawns the popup prefab, and
 * CloseGDPRPopup runs that callback and then destroys the spawned popup. Consent answers persist
 * in PlayerPrefs as 0/1 ints, and SetTargetedAdsEnabled records both the choice and that the popup
 * was seen.
 */
using UnityEngine;
using System;
using UnityEngine.Assertions;
using System.Linq;

[CreateAssetMenu(menuName = "Admost/SettingsObj")]
public class AdmostSettings : ScriptableObject
{
    static AdmostSettings _instance;

    public GameObject GDPRPopup;

    [Header("Android")]
    public string Android_AppID;
    public string Android_BannerID;
    public string Android_InterstitialID;
    public string Android_RewardedVideoID;

    [Header("iOS")]
    public string iOS_AppID;
    public string iOS_BannerID;
    public string iOS_InterstitialID;
    public string iOS_RewardedVideoID;

    public const string ApplovinSDKKey = "YOUR_APPLOVIN_SDK_KEY";

    GameObject currentGDPRPopup;

    /// <summary>
    /// Defaults to a no-op so that CloseGDPRPopup can invoke it without a null check, even before
    /// ServeGDPRPopup has run.
    /// </summary>
    System.Action onGDPRPopupComplete = () => { };

    public static AdmostSettings Instance
    {
        get
        {
            if (!_instance)
            {
                // Loads every asset of this type from all Resources folders and keeps the first
                // one found.
                _instance = Resources.LoadAll<AdmostSettings>("").FirstOrDefault();
            }

            if (!_instance)
            {
                // When no asset exists, this logs the error and still returns null, so callers get
                // null.
                Debug.LogError(typeof(AdmostSettings) + " singleton hasn't been created yet. ");
            }            
            return _instance;
        }
    }

    public bool HasSeenGDPRPopup
    {
        // PlayerPrefs has no bool type, so the flag is stored as 1 or 0, and a missing key reads
        // as false.
        get { return PlayerPrefs.GetInt("hasSeenGDPR", 0) == 1; }
        private set { PlayerPrefs.SetInt("hasSeenGDPR", value ? 1 : 0); }
    }

    public bool TargetedAdsEnabled
    {
        get { return PlayerPrefs.GetInt("targetedAdsEnabled", 0) == 1; }
        private set { PlayerPrefs.SetInt("targetedAdsEnabled", value ? 1 : 0); }
    }

    public void ServeGDPRPopup(System.Action onComplete = null)
    {
        if (onComplete == null)
        {
            onGDPRPopupComplete = () => { };
        }
        else
        {
            onGDPRPopupComplete = onComplete;
        }


       // Only the most recent instance is kept in currentGDPRPopup for CloseGDPRPopup to destroy.
       currentGDPRPopup = Instantiate(GDPRPopup);       
    }

    public void CloseGDPRPopup()
    {
        Debug.Log("Close gdpr called.");
        // The callback runs before the popup is destroyed.
        onGDPRPopupComplete();

        if (currentGDPRPopup != null)
        {
            Debug.Log("popup exists. destroying..");
            Destroy(currentGDPRPopup);
        }

        Debug.Log("Close gdpr complete.");
    }

    public void SetTargetedAdsEnabled(bool areEnabled)
    {
        TargetedAdsEnabled = areEnabled;
        HasSeenGDPRPopup = true;
    }

    public void ShowTestSuite()
    {
        AdmostController.instance.ShowTestSuite();
    }
}
