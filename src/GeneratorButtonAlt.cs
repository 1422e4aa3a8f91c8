/*
 * Runs one generator's shop button: it prices the next level, charges the player and raises the
 * level on purchase, and keeps the price, per-second output, level banner, thumbnail and buy or
 * locked icon in step with that level. Price is baseCost × rateOfGrowth^level, and output is
 * baseProduction × level × StaticMultiplierValue^(level / MultiplierAtLevel). While a tied boss is
 * undefeated, the button is dimmed, blocked and shows the locked icon. Each purchase also stores
 * this generator's index and level in PlayerPrefs, and the shared clicker thumbnail is redrawn
 * from them.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sirenix.OdinInspector;

public class GeneratorButtonAlt : MonoBehaviour {
    [SerializeField] private IntVar CurrentLevel;
    [SerializeField] private ViewGeneratorInfo GeneratorInfo;

    public bool IsStaticMultiplier;
    
    private double PriceOfNext;
    [SerializeField] private int index;
    [SerializeField] private TextMeshProUGUI PriceDisplay;
    [SerializeField] private TextMeshProUGUI ViewsPerSec;
    [SerializeField] private TextMeshProUGUI levelText;
    [SerializeField] private GameObject levelBanner;
    [SerializeField] private BossData CorrespondingBossData;

    [SerializeField] Sprite BuyIcon;
    [SerializeField] Sprite LockedIcon;
    [SerializeField] Image ButtonIcon;

    [SerializeField] CanvasGroup fader;

    [SerializeField] Button PopUpbringer;
    [SerializeField] Image Thumbnail;
    [SerializeField] TextMeshProUGUI TitleText;

    [SerializeField] Image ClickerButtonTumbnail;
    int maxCanBuy;

    /// <summary>
    /// Re-registers an already levelled generator so it ticks again and hooks UpdateText to
    /// currency changes. The price is computed before any text reads it.
    /// </summary>
    void Start() {
        if (CurrentLevel.Value > 0) {
            ProgressController.instance.AddToActiveGenerators(index);
        }

        CurrencyController.ValuesUpdated += UpdateText;
        CalculateGeneratorPrices();
        UpdateText();
        UpdateStatus();

        if (ClickerButtonTumbnail == null) {
            ClickerButtonTumbnail = GameObject.Find("LastVideoImage").GetComponent<Image>();
        }
        Debug.Log("Clicker Thumbnail", ClickerButtonTumbnail.gameObject);

        UpdateVisuals();
        UpdateClickerThumbnailImage();
    }

    void CalculateGeneratorPrices() {
        // The power is taken in float through Mathf.Pow. For example, baseCost 10, rateOfGrowth
        // 1.15 and level 2 give 10 × 1.3225 = 13.225.
        PriceOfNext = GeneratorInfo.baseCost * Mathf.Pow((float)GeneratorInfo.rateOfGrowth, CurrentLevel.Value);
        Debug.Log("PON: " + PriceOfNext);
    }

    public void BuyGenerator() {
        if (CurrencyController.instance == null ) {
            Debug.Log("Dereferenced...");
        }

        // If the player has enough money
        if (CurrencyController.instance.HasEnough(getCurrentPrice()) == true) {
            
            // If it has not been unlocked before
            if (CurrentLevel.Value == 0) {
                ProgressController.instance.AddToActiveGenerators(index);
            }

            // The level rises before the charge, but PriceOfNext is recomputed only afterwards. So
            // the player pays the old level's price and then sees the new one.
            CurrentLevel.Add(1);
            CurrencyController.instance.SubtractCurrency(getCurrentPrice());
            CalculateGeneratorPrices();
            UpdateText();
            UpdateVisuals();
            // The PlayerPrefs keys must be written first, because the thumbnail image reads them
            // back.
            UpdateClickerThumbnailRefData();
            UpdateClickerThumbnailImage();
        }

        return;
    }

    private double GetCurrentMultiplierValue() {
        // Integer division counts completed steps. Level 25 with MultiplierAtLevel 10 gives 2, so
        // the result is StaticMultiplierValue squared.
        int numberOfMultipliers = Mathf.FloorToInt(CurrentLevel.Value / GeneratorInfo.MultiplierAtLevel);
        return Mathf.Pow(GeneratorInfo.StaticMultiplierValue, numberOfMultipliers);
    }

    void UpdateText() {
        PriceDisplay.text = string.Format("{0}", ValueDisplay.DisplayMoneyValue(getCurrentPrice()));
        // Shows baseProduction * level * multiplier per tick, truncated to a whole number.
        ViewsPerSec.text = string.Format("{0} / sec", ValueDisplay.DisplayViewsOrSubsValue((long) (GeneratorInfo.baseProduction * CurrentLevel.Value * GetCurrentMultiplierValue())));

        // This following code is for boss related system

        if (CorrespondingBossData == null || CorrespondingBossData.IsDefeated) {
            // Reached when no boss gates this generator or it is defeated, so only affordability
            // picks the icon.
            if (CurrencyController.instance.HasEnough(getCurrentPrice())) {
                ButtonIcon.sprite = BuyIcon;
            } else {
                ButtonIcon.sprite = LockedIcon;
            }
        }
        else if (CorrespondingBossData.IsDefeated == false) {
            // An undefeated boss keeps the locked icon whatever the player's currency.
            ButtonIcon.sprite = LockedIcon;
        }

        if (CurrentLevel.Value == 0) {
            levelBanner.SetActive(false);
        } else {
            levelBanner.SetActive(true);
            levelText.text = CurrentLevel.Value.ToString();
        }

    }

    float getCurrentPrice() {
        return (float)PriceOfNext;
    }

    /// <summary>
    /// Called only from Start in this class, so the fade and interactable states are set from the
    /// boss state at start.
    /// </summary>
    private void UpdateStatus()
    {
        if(CorrespondingBossData == null)
        {
            fader.alpha = 1;
            fader.interactable = true;
            PopUpbringer.interactable = false;
        }
        else if (CorrespondingBossData.IsDefeated == false)
        {
            // An undefeated boss dims the button to 65% opacity, blocks input through the
            // CanvasGroup and enables PopUpbringer instead.
            fader.alpha = 0.65f;
            fader.interactable = false;
            PopUpbringer.interactable = true;
        }
        else
        {
            fader.alpha = 1;
            fader.interactable = true;
            PopUpbringer.interactable = false;
        }
    }

    void UpdateVisuals() {
        int numberOfVisuals = 0;

        // Counts whole steps of MultiplierAtLevel by repeated subtraction, so the step must be
        // positive. Level 25 with step 10 goes 15, 5, then -5, giving 2; levels 0 to 9 give 0.
        int current = CurrentLevel.Value - GeneratorInfo.MultiplierAtLevel;
        while (current >= 0 ) {
            numberOfVisuals++;
            current -= GeneratorInfo.MultiplierAtLevel;
        }

        GeneratorVisual lastQualifyingVisual = GeneratorVisualsController.instance.GetGeneratorVisuals(index, numberOfVisuals);

        Thumbnail.sprite = lastQualifyingVisual.image;
        TitleText.text = lastQualifyingVisual.name;
    }

    void ResetClickerThumbnailRefData() {
        PlayerPrefs.SetInt(Constants.PrefKeys.Ints.LastBoughtGenIndex, 0);
        PlayerPrefs.SetInt(Constants.PrefKeys.Ints.LastBoughtGenLevel, 0);
    }

    /// <summary>
    /// These keys are shared by every generator button, so the last purchase anywhere decides the
    /// clicker thumbnail.
    /// </summary>
    void UpdateClickerThumbnailRefData() {
        PlayerPrefs.SetInt(Constants.PrefKeys.Ints.LastBoughtGenIndex, this.index);
        PlayerPrefs.SetInt(Constants.PrefKeys.Ints.LastBoughtGenLevel, CurrentLevel.Value);
    }

    void UpdateClickerThumbnailImage() {
        // Default no level
        int numberOfVisuals = 0;

        // The same steps as UpdateVisuals, from the last bought level. With step 10, level 10 gives 1.
        int current = PlayerPrefs.GetInt(Constants.PrefKeys.Ints.LastBoughtGenLevel, 0) - GeneratorInfo.MultiplierAtLevel;
        while (current >= 0) {
            numberOfVisuals++;
            current -= GeneratorInfo.MultiplierAtLevel;
        }

        Debug.Log("LastIndex = " + PlayerPrefs.GetInt(Constants.PrefKeys.Ints.LastBoughtGenIndex, 0) + 
                    ", LastLevel = " + PlayerPrefs.GetInt(Constants.PrefKeys.Ints.LastBoughtGenLevel, 0)
        );

        // Uses the stored last-bought index, which may belong to another button, not this one.
        GeneratorVisual lastQualifyingVisual = GeneratorVisualsController.instance.GetGeneratorVisuals(
            PlayerPrefs.GetInt(Constants.PrefKeys.Ints.LastBoughtGenIndex, 0)
        , numberOfVisuals);

        ClickerButtonTumbnail.sprite = lastQualifyingVisual.image;
    }

    void OnDestroy() {
        CurrencyController.ValuesUpdated -= UpdateText;
        MultipleGeneratorBuyButton.OnValueUpdated -= UpdateText;
    }

    public void buttonTest() {
        GeneratorLockedPopUp.instance.OpenPopup(CorrespondingBossData.name);
    }
}
