/*
 * Drives one purchasable view generator row. Setup injects its level variable, tuning data, name,
 * image and index, subscribes to currency, subscriber and buy-amount events, and draws the initial
 * state. Prices for the selected buy amount are cached in fields by CalculateGeneratorPrices and
 * CalculateMaxPrices. UpdateText and BuyGenerator read them through getCurrentPrice and
 * GetCurrentQuantity, which follow the static buy-amount selection. A purchase raises the shared
 * level variable, charges currency, recomputes prices and refreshes text, visual tier and
 * achievements. The row starts locked and unlocks once the subscriber count reaches the info's
 * threshold.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class ViewGenerator : MonoBehaviour
{
    [SerializeField] private IntVar CurrentLevel;
    [SerializeField] private ViewGeneratorInfo GeneratorInfo;
    [SerializeField] private string GeneratorName;
    [SerializeField] private Sprite GeneratorImage;

    public bool IsStaticMultiplier;

    /// <summary>
    /// Cached costs for buying 1, 10, 100 or the affordable maximum from the current level; they
    /// stay stale until CalculateGeneratorPrices or CalculateMaxPrices runs again.
    /// </summary>
    private double PriceOfNext;
    private double PriceOfTen;
    private double PriceOfHundred;
    private double PriceOfMax;

    [SerializeField] private int index;

    [SerializeField] private TextMeshProUGUI PriceDisplay;
    [SerializeField] private TextMeshProUGUI ViewsPerSec;
    [SerializeField] private TextMeshProUGUI levelText;
    [SerializeField] private GameObject levelBanner;
    [SerializeField] private BossData CorrespondingBossData;
    [SerializeField] private Sprite BuyIcon;
    [SerializeField] private Sprite LockedIcon;
    [SerializeField] private Image ButtonIcon;
    [SerializeField] private List<CanvasGroup> faders;

    [SerializeField] private Button PopUpbringer;
    [SerializeField] private Image Thumbnail;
    [SerializeField] private TextMeshProUGUI TitleText;

    [SerializeField] private float feedbackScaleAmount;

    [SerializeField] GeneratorProgressBar progressBarScript;
    [SerializeField] private AudioEvent firstBuyAudioFeedback;
    [SerializeField] private AudioSource audioSource;

    /// <summary>
    /// Number of levels the current currency can pay for, refreshed by CalculateMaxPrices; in max
    /// mode, values of 1 or less fall back to a single purchase.
    /// </summary>
    int maxCanBuy;

    /// <summary>
    /// Set by SetLocked and cleared by Unlock; UpdateLockedState only acts while it is true, so it
    /// never relocks a row.
    /// </summary>
    bool isLocked;
    [Tooltip("LockedText and image")]
    [SerializeField] private GameObject lockedImage;
    [SerializeField] private TextMeshProUGUI subsCountText;

    public void Setup(IntVar _levelIntVar, ViewGeneratorInfo _genInfo, string _genName, Sprite _genSprite, int _genIndex)
    {
        CurrentLevel = _levelIntVar;
        GeneratorInfo = _genInfo;
        GeneratorName = _genName;
        GeneratorImage = _genSprite;
        index = _genIndex;
        subsCountText.text = ValueDisplay.DisplayViewsOrSubsValue(GeneratorInfo.SubscribersNeededToUnlock) + " to unlock";

        progressBarScript.genNumber = _genIndex;
        // A generator that already has levels is registered as active here; one at level zero is
        // registered by BuyGenerator on its first purchase instead.
        if(CurrentLevel.Value > 0)
        {
            ProgressController.instance.AddToActiveGenerators(index);
        }

        // These are static events, so OnDestroy removes the same handlers to keep a destroyed row
        // from being called.
        CurrencyController.ValuesUpdated += UpdateText;
        SubscriberController.ValuesUpdated += UpdateLockedState;
        MultipleGeneratorBuyButton.OnValueUpdated += UpdateText;
        // Prices must be cached before UpdateText, which reads them through getCurrentPrice.
        CalculateGeneratorPrices();
        UpdateText();
        // The row always starts locked; UpdateLockedState then unlocks it at once if the
        // subscriber count already meets the threshold.
        SetLocked();
        UpdateLockedState();
        Debug.Log("Clicker Thumbnail", Thumbnail.gameObject);
        TitleText.text = GeneratorName;
        Thumbnail.sprite = GeneratorImage;
        // When the visuals controller exists, this replaces the thumbnail and title just set with
        // those of the current level tier.
        UpdateVisuals();
    }

    void Start()
    {
    }

    /// <summary>
    /// Each bulk price is the geometric sum baseCost·r^L·(r^n − 1)/(r − 1) for n levels starting at
    /// level L, which needs rateOfGrowth other than 1. With baseCost 1, r 2 and L 3, next is 8 and
    /// ten is 8·1023 = 8184, the same as 8 + 16 + … + 4096.
    /// </summary>
    void CalculateGeneratorPrices()
    {
        PriceOfNext = GeneratorInfo.baseCost * Mathf.Pow((float)GeneratorInfo.rateOfGrowth, CurrentLevel.Value);
        PriceOfTen = GeneratorInfo.baseCost * ((Mathf.Pow((float)GeneratorInfo.rateOfGrowth, CurrentLevel.Value) * (Mathf.Pow((float)GeneratorInfo.rateOfGrowth, 10) - 1)) / (GeneratorInfo.rateOfGrowth - 1));
        PriceOfHundred = GeneratorInfo.baseCost * ((Mathf.Pow((float)GeneratorInfo.rateOfGrowth, CurrentLevel.Value) * (Mathf.Pow((float)GeneratorInfo.rateOfGrowth, 100) - 1)) / (GeneratorInfo.rateOfGrowth - 1));
        CalculateMaxPrices();
    }

    /// <summary>
    /// Inverts that sum to find the largest n whose cost fits the current currency C: n =
    /// floor(ln(C(r − 1)/next + 1)/ln r). With baseCost 1, r 2, level 3 and C 60: 60/8 + 1 = 8.5
    /// and log2 8.5 ≈ 3.09, so three levels costing 56. With C 0 the log is 0 and maxCanBuy is 0.
    /// </summary>
    void CalculateMaxPrices()
    {
        float scaledCurrency = (float)CurrencyController.instance.CurrencyValue * ((float)GeneratorInfo.rateOfGrowth - 1);
        float nextLevelCost = (float)GeneratorInfo.baseCost * Mathf.Pow((float)GeneratorInfo.rateOfGrowth, CurrentLevel.Value);
        float logRatio = Mathf.Log((scaledCurrency / nextLevelCost) + 1);
        float log = Mathf.Log((float)GeneratorInfo.rateOfGrowth);

        maxCanBuy = (int)Mathf.Floor(logRatio / log);

        PriceOfMax = GeneratorInfo.baseCost * ((Mathf.Pow((float)GeneratorInfo.rateOfGrowth, CurrentLevel.Value) * (Mathf.Pow((float)GeneratorInfo.rateOfGrowth, maxCanBuy) - 1)) / (GeneratorInfo.rateOfGrowth - 1));
    }

    public void OpenGeneratorLockedPopUp()
    {
        GeneratorLockedPopUp.instance.OpenPopup(CorrespondingBossData.name);
    }

    /// <summary>
    /// Runs the purchase for the currently selected amount; when currency is short, only the PostIt
    /// check happens.
    /// </summary>
    public void BuyGenerator()
    {
        AchievementSpawner.instance.CheckAchievement("PostIt", 1, false);
        if (CurrencyController.instance == null) Debug.Log("Dereferenced...");
        if (CurrencyController.instance.HasEnough(getCurrentPrice()))
        {
            // Level zero means this is the first purchase, so the generator joins the active set
            // and the first-buy sound plays when one is assigned.
            if (CurrentLevel.Value == 0)
            {
                ProgressController.instance.AddToActiveGenerators(index);

                if (firstBuyAudioFeedback != null)
                {
                    firstBuyAudioFeedback.Play(audioSource);
                }

            }
            // The level is raised before the charge; getCurrentPrice reads cached fields that this
            // method refreshes only afterwards, in CalculateGeneratorPrices.
            CurrentLevel.Add(GetCurrentQuantity());
            CurrencyController.instance.SubtractCurrency(getCurrentPrice());
            CalculateGeneratorPrices();
            UpdateText();

            UpdateVisuals();
            Debug.Log("Level is " + CurrentLevel.Value + " name of button is " + GeneratorName);
            CheckLevelOfVideo();
            CheckIfVideosAreUnlocked();

            iTween.PunchScale(gameObject, new Vector3(feedbackScaleAmount, feedbackScaleAmount, feedbackScaleAmount), .5f);
        }
    }

    /// <summary>
    /// Matches the row's name against fixed video titles and checks that title's achievement once
    /// the level reaches 50, passing the level as progress; other names do nothing.
    /// </summary>
    private void CheckLevelOfVideo()
    {
        switch (GeneratorName)
        {
            case "Let's play FIFA blindfolded":
                if (CurrentLevel.Value >= 50)
                {
                    AchievementSpawner.instance.CheckAchievement("YouGotSkills", CurrentLevel.Value, true);
                }
                break;
            case "GTA V montage":
                if (CurrentLevel.Value >= 50)
                {
                    AchievementSpawner.instance.CheckAchievement("TrevorPhillipsEnterprises", CurrentLevel.Value, true);
                }
                break;
            case "Visiting the SIDEMEN mansion":
                if (CurrentLevel.Value >= 50)
                {
                    AchievementSpawner.instance.CheckAchievement("HouseGuest", CurrentLevel.Value, true);
                }
                break;
            case "Charity football match highlights":
                if (CurrentLevel.Value >= 50)
                {
                    AchievementSpawner.instance.CheckAchievement("FootballCrazy", CurrentLevel.Value, true);
                }
                break;
            case "New diss track!":
                if (CurrentLevel.Value >= 50)
                {
                    AchievementSpawner.instance.CheckAchievement("SpittinBars", CurrentLevel.Value, true);
                }
                break;
            case "The True Geordie podcast":
                if (CurrentLevel.Value >= 50)
                {
                    AchievementSpawner.instance.CheckAchievement("GuestOfHonor", CurrentLevel.Value, true);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Walks the video list of the parent's GeneratorMaker and leaves at the first entry still at
    /// level zero, so reaching the count check means every entry has a level; an empty list also
    /// passes.
    /// </summary>
    private void CheckIfVideosAreUnlocked()
    {
        int i = 0;
        int maxVideos = gameObject.transform.parent.GetComponent<GeneratorMaker>().generatorList.videoDataList.Count;
        foreach(VideoData v in gameObject.transform.parent.GetComponent<GeneratorMaker>().generatorList.videoDataList)
        {
            Debug.Log("Gen Levels ?? " + v.genLvl.Value + " for " + v.genName);
            if(v.genLvl.Value == 0)
            {
                return;
            }
            i++;
        }
        Debug.Log("value = " + i + " max is " + maxVideos);
        if (i == maxVideos)
        {
            AchievementSpawner.instance.CheckAchievement("VeteranVlogger", 1, false);
        }
    }

    double GetCurrentMultiplierValue()
    {
        // Integer division counts completed steps: with MultiplierAtLevel 25 and level 60 there
        // are 2, so a StaticMultiplierValue of 2 gives 4.
        int numberOfMultipliers = Mathf.FloorToInt(CurrentLevel.Value / GeneratorInfo.MultiplierAtLevel);

        return Mathf.Pow(GeneratorInfo.StaticMultiplierValue, numberOfMultipliers);
    }

    private void UpdateText()
    {
        // Max prices depend on the live currency, so they are recomputed on every refresh,
        // including each currency change event.
        CalculateMaxPrices();
        PriceDisplay.text = string.Format("{0}", ValueDisplay.DisplayMoneyValue(getCurrentPrice()));
        // The multiplier is StaticMultiplierValue raised to the number of completed steps.
        ViewsPerSec.text = string.Format("{0} views / sec", ValueDisplay.DisplayViewsOrSubsValue((long)(GeneratorInfo.baseProduction * CurrentLevel.Value * GetCurrentMultiplierValue())));

        // The buy icon shows only when no boss gates the row (or its boss is defeated) and the
        // price is affordable; an undefeated boss keeps the row opaque but shows the locked icon.
        if (CorrespondingBossData == null || CorrespondingBossData.IsDefeated)
        {
            if (CurrencyController.instance.HasEnough(getCurrentPrice()))
            {
                //enough money
                SetFade(true);
                ButtonIcon.sprite = BuyIcon;
            }
            else
            {
                SetFade(false);
                ButtonIcon.sprite = LockedIcon;
            }
        }
        else
        {
            SetFade(true);
            ButtonIcon.sprite = LockedIcon;
        }

        // The level banner stays hidden until the first purchase.
        if (CurrentLevel.Value == 0)
        {
            levelBanner.SetActive(false);
        }
        else
        {
            levelBanner.SetActive(true);
            levelText.text = CurrentLevel.Value.ToString();
        }

    }

    /// <summary>
    /// Returns the cached price for the buy amount selected on MultipleGeneratorBuyButton; max mode
    /// uses the single-level price when one level or none is affordable, matching
    /// GetCurrentQuantity.
    /// </summary>
    float getCurrentPrice()
    {
        switch (MultipleGeneratorBuyButton.displayType)
        {
            case MultipleGeneratorBuyButton.NumberOfGenerators.one:
                return (float)PriceOfNext;
            case MultipleGeneratorBuyButton.NumberOfGenerators.ten:
                return (float)PriceOfTen;
            case MultipleGeneratorBuyButton.NumberOfGenerators.hundred:
                return (float)PriceOfHundred;
            case MultipleGeneratorBuyButton.NumberOfGenerators.max:
                if (maxCanBuy > 1)
                {
                    return (float)PriceOfMax;
                }
                else
                {
                    return (float)PriceOfNext;
                }
        }

        return (float)PriceOfNext;
    }

    /// <summary>
    /// Must stay in step with getCurrentPrice, since BuyGenerator adds this many levels for that
    /// price.
    /// </summary>
    int GetCurrentQuantity()
    {
        switch (MultipleGeneratorBuyButton.displayType)
        {
            case MultipleGeneratorBuyButton.NumberOfGenerators.one:
                return 1;
            case MultipleGeneratorBuyButton.NumberOfGenerators.ten:
                return 10;
            case MultipleGeneratorBuyButton.NumberOfGenerators.hundred:
                return 100;
            case MultipleGeneratorBuyButton.NumberOfGenerators.max:
                if (maxCanBuy > 1)
                {
                    return maxCanBuy;
                }
                else
                {
                    return 1;
                }
        }

        return 1;
    }

    /// <summary>
    /// With no boss the row is opaque and the popup button disabled; an undefeated boss fades the
    /// row and enables the popup button, and a defeated one restores the no-boss state.
    /// </summary>
    void UpdateStatus()
    {
        if (CorrespondingBossData == null)
        {
            SetFade(true);
            PopUpbringer.interactable = false;
            return;
        }
        if (!CorrespondingBossData.IsDefeated)
        {
            SetFade(false);
            PopUpbringer.interactable = true;
        }
        else
        {
            SetFade(true);
            PopUpbringer.interactable = false;
        }
    }

    void UpdateVisuals()
    {
        if (GeneratorVisualsController.instance == null)
            return;

        // Counts how many whole MultiplierAtLevel steps the level contains, the same count as
        // GetCurrentMultiplierValue: level 60 with step 25 goes 35, 10, −15, giving tier 2.
        var numberOfVisuals = 0;
        int current = CurrentLevel.Value - GeneratorInfo.MultiplierAtLevel;
        while (current >= 0)
        {
            numberOfVisuals++;
            current -= GeneratorInfo.MultiplierAtLevel;
        }
        // The visuals controller supplies the sprite and title for this generator index and tier.
        var lastQualifyingVisual = GeneratorVisualsController.instance.GetGeneratorVisuals(index, numberOfVisuals);
        Thumbnail.sprite = lastQualifyingVisual.image;
        TitleText.text = lastQualifyingVisual.name;
    }

    /// <summary>
    /// Inspector button that resets the stored last-bought generator index and level to 0.
    /// </summary>
    [Button(ButtonSizes.Small)]
    private void ResetClickerThumbnailRefData()
    {
        PlayerPrefs.SetInt(Constants.PrefKeys.Ints.LastBoughtGenIndex, 0);
        PlayerPrefs.SetInt(Constants.PrefKeys.Ints.LastBoughtGenLevel, 0);
    }

    /// <summary>
    /// Stores this row's index and level as the last-bought generator that
    /// UpdateClickerThumbnailImage reads.
    /// </summary>
    private void UpdateClickerThumbnailRefData()
    {
        PlayerPrefs.SetInt(Constants.PrefKeys.Ints.LastBoughtGenIndex, index);
        PlayerPrefs.SetInt(Constants.PrefKeys.Ints.LastBoughtGenLevel, CurrentLevel.Value);
    }

    private void UpdateClickerThumbnailImage()
    {
        int numberOfVisuals = 0;
        // The same tiers as UpdateVisuals, from the last bought level. With a step of 25, level 50
        // is tier 2.
        int current = PlayerPrefs.GetInt(Constants.PrefKeys.Ints.LastBoughtGenLevel, 0) - GeneratorInfo.MultiplierAtLevel;
        while (current >= 0)
        {
            numberOfVisuals++;
            current -= GeneratorInfo.MultiplierAtLevel;
        }
        Debug.Log("LastIndex = " + PlayerPrefs.GetInt(Constants.PrefKeys.Ints.LastBoughtGenIndex, 0) + ", LastLevel = " + PlayerPrefs.GetInt(Constants.PrefKeys.Ints.LastBoughtGenLevel, 0));
        // The tier is looked up for the stored generator index, not this row's index, so the
        // thumbnail can show another generator.
        var lastQualifyingVisual = GeneratorVisualsController.instance.GetGeneratorVisuals(PlayerPrefs.GetInt(Constants.PrefKeys.Ints.LastBoughtGenIndex, 0), numberOfVisuals);
        Thumbnail.sprite = lastQualifyingVisual.image;
    }

    private void OnDestroy()
    {
        CurrencyController.ValuesUpdated -= UpdateText;
        SubscriberController.ValuesUpdated -= UpdateLockedState;
        MultipleGeneratorBuyButton.OnValueUpdated -= UpdateText;
    }

    public void buttonTest()
    {
        GeneratorLockedPopUp.instance.OpenPopup(CorrespondingBossData.name);
    }

    /// <summary>
    /// Opaque sets full alpha and enables input; otherwise every group drops to 0.65 alpha and
    /// stops taking input.
    /// </summary>
    public void SetFade(bool _opaque)
    {
        if (!_opaque)
        {
            foreach (CanvasGroup fader in faders)
            {
                fader.alpha = .65f;
                fader.interactable = false;
            }
        }
        else
        {
            foreach (CanvasGroup fader in faders)
            {
                fader.alpha = 1f;
                fader.interactable = true;
            }
        }
    }

    public void SetLocked()
    {
        lockedImage.SetActive(true);
        isLocked = true;
        TitleText.gameObject.SetActive(false);
        
    }

    public void Unlock()
    {
        isLocked = false;
        lockedImage.SetActive(false);
        TitleText.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only moves from locked to unlocked; it runs on each subscriber change event and once in
    /// Setup.
    /// </summary>
    public void UpdateLockedState()
    {
        if(isLocked && SubscriberController.instance.SubscriberValue >= GeneratorInfo.SubscribersNeededToUnlock)
        {
            Unlock();
        }
    }
}
