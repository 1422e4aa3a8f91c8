/*
 * Drives one event card in a list. It copies settings from its data asset, works out its state
 * from saved PlayerPrefs and the player's subscribers and coins, and keeps the card's panels,
 * timer text and fill bar in step with that state. Start runs Initialise before OnLoadCheck
 * because the saved keys are built from the title. State moves from Locked to Unlocked,
 * InProgress, Completed and OnCooldown, then back to Unlocked. AttendEvent, CollectReward and the
 * ad callbacks make those moves, while Update, CheckEventState, UpdateBar and CountdownTimer poll.
 * The manager's shared EventActive flag greys out every card's attend button while any event runs.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class EventItemObject : MonoBehaviour
{
    /// <summary>
    /// Settings asset. EventsManager assigns it right after instantiating the card, and Initialise
    /// reads it in Start, so it must be set before then.
    /// </summary>
    public EventItemScriptableObject data;
    /// <summary>
    /// Backing field of State. It is public, and UpdateBar reads it directly.
    /// </summary>
    public EventState state;

    public EventState State
    {
        get
        {
            return state;
        }

        set
        {
            state = value;
        }
    }

    /// <summary>
    /// Initialise fills these with copies of the asset's values. The title also prefixes every
    /// PlayerPrefs key this card uses (_collected, _startTime, _endTime), so two assets with the
    /// same title share saved state.
    /// </summary>
    private string title;
    private int subsRequired;
    private float costToAttend;
    private float timeToComplete;
    private float cooldownTime;
    private bool adSkippable;
    private PrizeType prizeType;
    private int prize_subs;
    private float prize_coins;

    public TextMeshProUGUI eventTitle;
    public TextMeshProUGUI timeText;
    public TextMeshProUGUI subsRqrdText;

    public GameObject rewardContainer;
    public GameObject onCooldown;
    public TextMeshProUGUI subRewardText;
    public TextMeshProUGUI coinRewardText;
    public TextMeshProUGUI coinCostText;

    public GameObject careReward;

    public GameObject inProgress;
    public Image fillBar;
    public GameObject attendButtonGroup;
    public Image attendTextImage;
    public Image attendCoin;
    public TextMeshProUGUI attendCoinText;
    public GameObject collectButtonGroup;

    public GameObject eventLocked;
    public GameObject eventUnlocked;

    /// <summary>
    /// Start and end of the current run or cooldown. The string forms are what goes into
    /// PlayerPrefs, and OnLoadCheck parses them back on load.
    /// </summary>
    public DateTime startTime;
    public string startTimeData;
    public DateTime endTime;
    public string endTimeData;
    /// <summary>
    /// Shared owner of all cards. Its EventActive flag is the one-running-event switch and is saved
    /// between sessions.
    /// </summary>
    public EventsManager manager;

    /// <summary>
    /// Handles kept so EventFinished and CooldownFinished can stop the bar and countdown loops.
    /// Each new start overwrites the handle.
    /// </summary>
    public Coroutine barTimeloop;
    public Coroutine timerTimeloop;

    void Start()
    {
        Initialise();
        OnLoadCheck();
        StartCoroutine(CheckEventState());
        CheckPrizeType();
    }

    void Update()
    {
        // Unlocking only goes one way here. Once subscribers reach the requirement, a Locked card
        // becomes Unlocked, and only OnLoadCheck ever sets Locked.
        if (SubscriberController.instance.HasEnough(subsRequired) && State == EventState.Locked)
        {
            State = EventState.Unlocked;
        }

        // The attend button is live only with enough coins, a card that is not locked, and no
        // event running on any card. It is re-evaluated every frame, so it greys out as soon as
        // another card starts.
        if (CurrencyController.instance.HasEnough(costToAttend) && State != EventState.Locked && !manager.EventActive)
        {
            SetAttendButton(true);
        }
        else
        {
            SetAttendButton(false);
        }
    }

    /// <summary>
    /// Chooses which prize panel to show. A common lootbox uses the careReward object and any other
    /// prize type uses the coin and subscriber container. Locked or cooling cards show neither.
    /// </summary>
    void CheckPrizeType()
    {
        if (State != EventState.Locked && State != EventState.OnCooldown)
        {
            if (prizeType == PrizeType.Common_Lootbox)
            {
                rewardContainer.SetActive(false);
                careReward.SetActive(true);
            }
            else
            {
                rewardContainer.SetActive(true);
                careReward.SetActive(false);
            }
        }
        else if (State == EventState.Locked || State == EventState.OnCooldown)
        {
            rewardContainer.SetActive(false);
            careReward.SetActive(false);
        }
    }

    /// <summary>
    /// Restores state after a restart, checked in priority order. A collected flag means a
    /// cooldown, and a start time without that flag means a run. Otherwise subscribers decide
    /// between Locked and Unlocked.
    /// </summary>
    void OnLoadCheck()
    {
        if (PlayerPrefs.HasKey(title + "_collected"))
        {
            State = EventState.OnCooldown;
            startTimeData = PlayerPrefs.GetString(title + "_startTime");
            endTimeData = PlayerPrefs.GetString(title + "_endTime");
            // If a saved string fails to parse, TryParse leaves DateTime.MinValue, so the
            // comparison below treats the period as already over.
            DateTime.TryParse(startTimeData, out startTime);
            DateTime.TryParse(endTimeData, out endTime);
            // The cooldown expired while the game was closed. Unlock and drop all three keys so
            // the next load takes the no-save branch.
            if (DateTime.Compare(DateTime.Now, endTime) >= 0)
            {
                State = EventState.Unlocked;
                PlayerPrefs.DeleteKey(title + "_collected");
                PlayerPrefs.DeleteKey(title + "_startTime");
                PlayerPrefs.DeleteKey(title + "_endTime");
            }
            else
            {
                timerTimeloop = StartCoroutine(CountdownTimer());
            }
        }
        else if (PlayerPrefs.HasKey(title + "_startTime"))
        {
            startTimeData = PlayerPrefs.GetString(title + "_startTime");
            endTimeData = PlayerPrefs.GetString(title + "_endTime");
            DateTime.TryParse(startTimeData, out startTime);
            DateTime.TryParse(endTimeData, out endTime);
            if (DateTime.Compare(DateTime.Now, endTime) >= 0)
            {
                // The run ended while away. The keys stay until CollectReward replaces them, and
                // EventActive is cleared so other cards can start.
                State = EventState.Completed;
                manager.EventActive = false;
            }
            else
            {
                // Still running, so the bar resumes from the saved start time rather than from
                // zero.
                State = EventState.InProgress;
                CalculateBarFillAmount();
                timerTimeloop = StartCoroutine(CountdownTimer());
                manager.EventActive = true;
            }
        }
        else if (SubscriberController.instance.HasEnough(subsRequired))
        {
            State = EventState.Unlocked;
            if (CurrencyController.instance.HasEnough(costToAttend) && !manager.EventActive)
            {
                SetAttendButton(true);
            }
            else
            {
                SetAttendButton(false);
            }
        }
        else
        {
            State = EventState.Locked;
        }
    }

    /// <summary>
    /// Must run before anything reads the title or costs. It also fills the static texts; for
    /// example, subsRequired 2500 shows as "2.5k required".
    /// </summary>
    void Initialise()
    {
        title = data.title;
        subsRequired = data.subsRequired;
        costToAttend = data.costToAttend;
        timeToComplete = data.timeToComplete;
        cooldownTime = data.cooldownTime;
        adSkippable = data.adSkippable;
        prizeType = data.prizeType;
        prize_subs = data.prize_subs;
        prize_coins = data.prize_coins;
        eventTitle.text = title;
        timeText.text = FormatTime(timeToComplete);
        subsRqrdText.text = Reformat(subsRequired, String.Empty) + " required";
        subRewardText.text = ValueDisplay.DisplayViewsOrSubsValue(prize_subs);
        coinRewardText.text = ValueDisplay.DisplayMoneyValue(prize_coins);
        coinCostText.text = ValueDisplay.DisplayMoneyValue(costToAttend);
    }

    /// <summary>
    /// num is in minutes. Example: 90 gives "1 hour 30 minutes", and 1500 gives "1 day 01 hours".
    /// From a day on, minutes are dropped, so 1450 gives "1 day".
    /// </summary>
    String FormatTime(float num)
    {
        String formattedTime = String.Empty;
        // Branches test the raw num, but the text uses the TimeSpan parts, so seconds from
        // fractional minutes are dropped. For example, 90.5 gives "1 hour 30 minutes".
        TimeSpan time = TimeSpan.FromMinutes(num);

        //--- less than 1 hour ---//
        if (num == 1)
        {
            formattedTime = String.Format("{0:0} minute", time.Minutes);
        }
        else if (num > 1 && num < 10)
        {
            formattedTime = String.Format("{0:0} minutes", time.Minutes);
        }
        else if (num < 60 && num >= 10)
        {
            formattedTime = String.Format("{0:00} minutes", time.Minutes);
        }

        //--- less than 1 day ---//
        else if (num >= 60 && num < 120)
        {
            if (time.Minutes == 0)
            {
                formattedTime = String.Format("{0:0} hour", time.Hours);
            }
            else
            {
                formattedTime = String.Format("{0:0} hour {1:00} minutes", time.Hours, time.Minutes);
            }
        }
        else if (num >= 120 && num < 1440)
        {
            // Hours under ten print unpadded and ten or more as two digits. For example, 150 gives
            // "2 hours 30 minutes" and 615 gives "10 hours 15 minutes".
            if (time.Minutes == 0)
            {
                if (time.Hours < 10)
                {
                    formattedTime = String.Format("{0:0} hours", time.Hours);
                }
                else
                {
                    formattedTime = String.Format("{0:00} hours", time.Hours);
                }
            }
            else
            {
                if (time.Hours < 10)
                {
                    formattedTime = String.Format("{0:0} hours {1:00} minutes", time.Hours, time.Minutes);
                }
                else
                {
                    formattedTime = String.Format("{0:00} hours {1:00} minutes", time.Hours, time.Minutes);
                }
            }
        }

        //--- days ---//
        else if (num >= 1440)
        {
            // Day branches pad hours to two digits unless there is exactly one hour. For example,
            // 4440 gives "3 days 02 hours" and 1500 gives "1 day 1 hour".
            if (time.Hours == 0)
            {
                if (time.Days == 1)
                {
                    formattedTime = String.Format("{0:0} day", time.Days);
                }
                else
                {
                    formattedTime = String.Format("{0:0} days", time.Days);
                }
            }
            else if (time.Hours != 0)
            {
                if (time.Days == 1)
                {
                    if (time.Hours == 1)
                    {
                        formattedTime = String.Format("{0:0} day {1:0} hour", time.Days, time.Hours);
                    }
                    else
                    {
                        formattedTime = String.Format("{0:0} day {1:00} hours", time.Days, time.Hours);
                    }
                }
                else if (time.Days < 10)
                {
                    if (time.Hours == 1)
                    {
                        formattedTime = String.Format("{0:0} days {1:0} hour", time.Days, time.Hours);
                    }
                    else
                    {
                        formattedTime = String.Format("{0:0} days {1:00} hours", time.Days, time.Hours);
                    }
                }
                else if (time.Days >= 10)
                {
                    if (time.Hours == 1)
                    {
                        formattedTime = String.Format("{0:00} days {1:0} hour", time.Days, time.Hours);
                    }
                    else
                    {
                        formattedTime = String.Format("{0:00} days {1:00} hours", time.Days, time.Hours);
                    }
                }
            }
        }
        else
        {
            // Inputs below one minute, including zero and negatives, fall through to here and read
            // "00 days 00 hours 00 minutes".
            formattedTime = String.Format("{0:00} days {1:00} hours {2:00} minutes", time.Days, time.Hours, time.Minutes);
        }
        return formattedTime;
    }

    /// <summary>
    /// At or above a thousand it divides by 1000 and appends k, keeping decimals. For example, 1500
    /// gives "1.5k" and 999 stays "999". The prefix goes in front in both cases.
    /// </summary>
    String Reformat(float num, string prefix = "")
    {
        string s;
        if (num >= 1000)
        {
            num = num / 1000;
            s = string.Format("{0}{1}k", prefix, num);
        }
        else
        {
            s = string.Format("{0}{1}", prefix, num);
        }
        return s;
    }

    /// <summary>
    /// Checks and spends the cost, then starts the run. Saving the times before
    /// CalculateBarFillAmount matters because the bar's percentage is measured from startTime.
    /// Setting EventActive disables every card's attend button on its next Update.
    /// </summary>
    public void AttendEvent()
    {
        if (CurrencyController.instance.HasEnough(costToAttend))
        {
            CurrencyController.instance.SubtractCurrency(costToAttend);
            State = EventState.InProgress;
            SaveTimeData(timeToComplete);
            CalculateBarFillAmount();
            timerTimeloop = StartCoroutine(CountdownTimer());
            manager.EventActive = true;
        }
    }

    /// <summary>
    /// Pays subscribers and coins for every prize type and opens an unbox for the common lootbox,
    /// then starts the cooldown. SaveTimeData overwrites the run's start and end keys with the
    /// cooldown span, and the _collected key tells OnLoadCheck this is a cooldown.
    /// </summary>
    public void CollectReward()
    {
        SubscriberController.instance.AddSubscribers(prize_subs);
        CurrencyController.instance.AddCurrency(prize_coins);
        if (prizeType == PrizeType.Common_Lootbox)
        {
            UnboxingManager.instance.NewUnbox();
        }
        else if (prizeType == PrizeType.Rare_Lootbox)
        {
        }
        State = EventState.OnCooldown;
        PlayerPrefs.SetInt(title + "_collected", 1);
        SaveTimeData(cooldownTime);
        timerTimeloop = StartCoroutine(CountdownTimer());
    }

    /// <summary>
    /// Stamps the start as now and the end as now plus time minutes; for example, 90 ends an hour
    /// and a half later. Both are saved as strings in the current culture's default format under
    /// the title's keys.
    /// </summary>
    void SaveTimeData(float time)
    {
        startTime = DateTime.Now;
        startTimeData = startTime.ToString();
        PlayerPrefs.SetString(title + "_startTime", startTimeData);
        endTime = startTime.Add(TimeSpan.FromMinutes(time));
        endTimeData = endTime.ToString();
        PlayerPrefs.SetString(title + "_endTime", endTimeData);
    }

    /// <summary>
    /// Sets the bar at once so a resumed run does not flash empty, then starts the one-second
    /// refresh loop.
    /// </summary>
    void CalculateBarFillAmount()
    {
        fillBar.fillAmount = CalculateBarPercentage();
        barTimeloop = StartCoroutine(UpdateBar());
    }

    float CalculateBarPercentage()
    {
        // Fraction of the run elapsed. For example, 30 minutes into a 120-minute run gives 0.25,
        // and the value can pass 1 once the end time is behind.
        float timePassed = (float)DateTime.Now.Subtract(startTime).TotalMinutes;
        return timePassed / timeToComplete;
    }

    IEnumerator UpdateBar()
    {
        // The loop also ends by itself once State leaves InProgress.
        while (state == EventState.InProgress)
        {
            yield return new WaitForSeconds(1);
            fillBar.fillAmount = CalculateBarPercentage();
            // Completion of a run is detected only here. CountdownTimer just displays the
            // remaining time while InProgress.
            if (fillBar.fillAmount >= 1)
            {
                EventFinished();
            }
        }
    }

    /// <summary>
    /// Used for both normal completion and the ad skip. It stops both loops and frees the shared
    /// flag so other cards can be attended.
    /// </summary>
    void EventFinished()
    {
        State = EventState.Completed;
        StopCoroutine(barTimeloop);
        StopCoroutine(timerTimeloop);
        manager.EventActive = false;
    }

    /// <summary>
    /// Ends a cooldown from the timer or from an ad. Deleting all three keys means a reload sees no
    /// saved run.
    /// </summary>
    void CooldownFinished()
    {
        StopCoroutine(timerTimeloop);
        State = EventState.Unlocked;
        PlayerPrefs.DeleteKey(title + "_collected");
        PlayerPrefs.DeleteKey(title + "_startTime");
        PlayerPrefs.DeleteKey(title + "_endTime");
    }

    /// <summary>
    /// Runs for the card's lifetime, every tenth of a second, mapping State to which panels are
    /// active. Other methods only set State and rely on this loop to show the change.
    /// </summary>
    IEnumerator CheckEventState()
    {
        while (true)
        {
            CheckPrizeType();
            if (State == EventState.Locked)
            {
                eventLocked.SetActive(true);
                eventUnlocked.SetActive(false);
            }
            else
            {
                eventLocked.SetActive(false);
                eventUnlocked.SetActive(true);
            }
            if (State == EventState.Unlocked)
            {
                inProgress.SetActive(false);
                attendButtonGroup.SetActive(true);
                collectButtonGroup.SetActive(false);
                onCooldown.SetActive(false);
                // Reset to the full duration because CountdownTimer had been writing a remaining
                // time into the same text.
                timeText.text = FormatTime(timeToComplete);
            }
            else if (State == EventState.InProgress)
            {
                inProgress.SetActive(true);
                attendButtonGroup.SetActive(false);
                collectButtonGroup.SetActive(false);
                onCooldown.SetActive(false);
            }
            else if (State == EventState.Completed)
            {
                inProgress.SetActive(false);
                attendButtonGroup.SetActive(false);
                collectButtonGroup.SetActive(true);
                onCooldown.SetActive(false);
                timeText.text = String.Empty;
            }
            else if (State == EventState.OnCooldown)
            {
                inProgress.SetActive(false);
                attendButtonGroup.SetActive(false);
                collectButtonGroup.SetActive(false);
                onCooldown.SetActive(true);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Writes the remaining time once a second, adding a day field only when at least one day is
    /// left. For example, 1 day 2 h 3 min 4 s shows "01:02:03:04" and 2 h 3 min 4 s shows
    /// "02:03:04".
    /// </summary>
    IEnumerator CountdownTimer()
    {
        while (true)
        {
            switch (State)
            {
                case EventState.InProgress:
                    var timeSpan = endTime - DateTime.Now;
                    if (timeSpan.Days > 0)
                    {
                        timeText.text = String.Format("{0:00}:{1:00}:{2:00}:{3:00}", timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
                    }
                    else
                    {
                        timeText.text = String.Format("{0:00}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
                    }
                    break;
                case EventState.Completed:
                    timeText.text = String.Empty;
                    break;
                case EventState.OnCooldown:
                    var cooldownSpan = endTime - DateTime.Now;
                    if (cooldownSpan.Days > 0)
                    {
                        timeText.text = String.Format("COOL DOWN: {0:00}:{1:00}:{2:00}:{3:00}", cooldownSpan.Days, cooldownSpan.Hours, cooldownSpan.Minutes, cooldownSpan.Seconds);
                    }
                    else
                    {
                        timeText.text = String.Format("COOL DOWN: {0:00}:{1:00}:{2:00}", cooldownSpan.Hours, cooldownSpan.Minutes, cooldownSpan.Seconds);
                    }
                    // Cooldown end is detected here, and CooldownFinished stops this same
                    // coroutine through timerTimeloop.
                    if (DateTime.Compare(DateTime.Now, endTime) >= 0)
                    {
                        CooldownFinished();
                    }
                    break;
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// When not interactable, the coin, cost text and label are dimmed to alpha 64 of 255;
    /// otherwise they are at full opacity.
    /// </summary>
    void SetAttendButton(bool interactable)
    {
        if (interactable)
        {
            attendButtonGroup.GetComponent<Button>().interactable = true;
            attendCoin.color = new Color32(255, 255, 255, 255);
            attendCoinText.color = new Color32(255, 255, 255, 255);
            attendTextImage.color = new Color32(255, 255, 255, 255);
        }
        else
        {
            attendButtonGroup.GetComponent<Button>().interactable = false;
            attendCoin.color = new Color32(255, 255, 255, 64);
            attendCoinText.color = new Color32(255, 255, 255, 64);
            attendTextImage.color = new Color32(255, 255, 255, 64);
        }
    }

    /// <summary>
    /// Shows a rewarded video to end a run or cooldown early; other states do nothing. The three
    /// handlers are attached just before showing, and each paired callback removes all three, so
    /// one ad triggers at most one finish.
    /// </summary>
    public void AdSkip()
    {
        if (State == EventState.InProgress)
        {
            if (AdController_General.instance.IsAVideoLoaded())
            {
                AdController_General.Event_OnVideoFinished += EventFinishAfterAd;
                AdController_General.Event_OnVideoAdAborted += EventFinishAdFailed;
                AdController_General.Event_OnShowVideoAdFailed += EventFinishAdFailed;
                AdController_General.instance.ShowRewardedVideo();
            }
            else
            {
                AdController_General.instance.ShowNoVideoLoadedPopup();
            }
        }
        else if (State == EventState.OnCooldown)
        {
            if (AdController_General.instance.IsAVideoLoaded())
            {
                AdController_General.Event_OnVideoFinished += CooldownFinishAfterAd;
                AdController_General.Event_OnVideoAdAborted += CooldownFinishAdFailed;
                AdController_General.Event_OnShowVideoAdFailed += CooldownFinishAdFailed;
                AdController_General.instance.ShowRewardedVideo();
            }
            else
            {
                AdController_General.instance.ShowNoVideoLoadedPopup();
            }
        }
    }

    void EventFinishAfterAd()
    {
        AdController_General.Event_OnVideoFinished -= EventFinishAfterAd;
        AdController_General.Event_OnVideoAdAborted -= EventFinishAdFailed;
        AdController_General.Event_OnShowVideoAdFailed -= EventFinishAdFailed;
        EventFinished();
    }

    /// <summary>
    /// An abort or failure only detaches the handlers, and the run keeps going.
    /// </summary>
    void EventFinishAdFailed()
    {
        AdController_General.Event_OnVideoFinished -= EventFinishAfterAd;
        AdController_General.Event_OnVideoAdAborted -= EventFinishAdFailed;
        AdController_General.Event_OnShowVideoAdFailed -= EventFinishAdFailed;
    }

    void CooldownFinishAfterAd()
    {
        AdController_General.Event_OnVideoFinished -= CooldownFinishAfterAd;
        AdController_General.Event_OnVideoAdAborted -= CooldownFinishAdFailed;
        AdController_General.Event_OnShowVideoAdFailed -= CooldownFinishAdFailed;
        CooldownFinished();
    }

    /// <summary>
    /// Same for a cooldown: a failed or aborted ad leaves it running unchanged.
    /// </summary>
    void CooldownFinishAdFailed()
    {
        AdController_General.Event_OnVideoFinished -= CooldownFinishAfterAd;
        AdController_General.Event_OnVideoAdAborted -= CooldownFinishAdFailed;
        AdController_General.Event_OnShowVideoAdFailed -= CooldownFinishAdFailed;
    }
}

/// <summary>
/// Card lifecycle: Locked until there are enough subscribers, then Unlocked, InProgress while the
/// timer runs, Completed until the prize is collected, then OnCooldown before returning to
/// Unlocked.
/// </summary>
public enum EventState
{
    Locked,
    Unlocked,
    InProgress,
    Completed,
    OnCooldown
}
