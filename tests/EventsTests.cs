/*
 * Tests the events list: one row per event asset, attending with coins and a subscriber
 * requirement, running, collecting prizes, cooldowns, restoring saved times after a restart, time
 * labels and ad skips. Event registers an asset under the events resource path. Saved also writes
 * start and end times relative to now, plus an optional collected flag, to PlayerPrefs. Scene adds
 * the controllers and the manager and runs two frames before rows are read. Ui is also used by
 * ClickerTests to give components named children.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EventsTests : WorldTest
{
    ClothingData shirt;

    /// <summary>A child for each UI field (objects, texts, images, buttons) named after the field.</summary>
    internal static T Ui<T>(GameObject go) where T : Component
    {
        var c = go.AddComponent<T>();
        // Only fields declared on T itself are filled. Built-in behaviours such as Text, Image,
        // Button or CanvasGroup get a child carrying that component, while fields typed as
        // MonoBehaviour subclasses are left unset.
        foreach (var f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            var t = f.FieldType;
            if (t == typeof(GameObject)) { f.SetValue(c, Scenes.Child(go, f.Name)); }
            else if (typeof(Behaviour).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t))
            {
                f.SetValue(c, Scenes.Child(go, f.Name).AddComponent(t));
            }
        }
        return c;
    }

    static void Event(string title, float minutes = 10, int subs = 0, int cost = 0)
    {
        var e = Scenes.Asset<EventItemScriptableObject>(title);
        (e.title, e.subsRequired, e.costToAttend, e.timeToComplete, e.cooldownTime) = (title, subs, cost, minutes, minutes);
        (e.prize_subs, e.prize_coins) = (10, 20);
        Host.AddResource("GalvaLor/Event_Items", e);
    }

    static void Saved(string title, int start, int end, bool collected)
    {
        Event(title);
        // Offsets are minutes from now, with negative values in the past. Running at -5..5 puts
        // now halfway, giving a fill near 0.5 and "00:04:" left.
        PlayerPrefs.SetString(title + "_startTime", DateTime.Now.AddMinutes(start).ToString());
        PlayerPrefs.SetString(title + "_endTime", DateTime.Now.AddMinutes(end).ToString());
        // The collected flag marks an event that has paid out, so it is restored as cooling or,
        // once its time has passed, as ready again.
        if (collected) { PlayerPrefs.SetInt(title + "_collected", 1); }
    }

    EventsManager Scene()
    {
        var core = new GameObject("Controllers", typeof(CurrencyController), typeof(SubscriberController),
            typeof(AdController_General), typeof(UnboxingManager));
        shirt = Scenes.Asset<ClothingData>("Shirt");
        var clothes = Scenes.Asset<ClothingDataList>("Clothes");
        // The clothing list holds only the shirt, which the tests later check for an unlock.
        clothes.List = new List<ClothingData> { shirt };
        Host.Set(core.GetComponent<UnboxingManager>(), "_clothing", clothes);
        var manager = new GameObject("Events").AddComponent<EventsManager>();
        manager.eventItem = Host.Prefab("Row");
        // The row prefab gets its UI children plus a Button on the attend group, which Attendable
        // reads.
        Ui<EventItemObject>(manager.eventItem).attendButtonGroup.AddComponent<Button>();
        manager.contentContainer = Scenes.Child(manager.gameObject, "Content");
        Host.Frame();
        Host.Frame();
        return manager;
    }

    static EventItemObject Row(EventsManager m, int i) => m.contentContainer.transform.GetChild(i).GetComponent<EventItemObject>();

    static bool Attendable(EventItemObject e) => e.attendButtonGroup.GetComponent<Button>().interactable;

    [Fact]
    public void TheListHasARowPerEventRestoresTheActiveFlagAndItsButtonsAdd()
    {
        Event("Meetup");
        Event("Expo");
        PlayerPrefsX.SetBool("EventActive", true);
        var m = Scene();
        // Rows follow the order the assets were added, and a saved EventActive flag leaves the
        // first row unattendable.
        Assert.Equal(2, m.contentContainer.transform.childCount);
        Assert.Equal("Expo", Row(m, 1).eventTitle.text);
        Assert.True(m.EventActive);
        Assert.False(Attendable(Row(m, 0)));
        // These three calls add 10,000,000 coins and 100,000 subscribers and unlock the shirt.
        m.AddCoins();
        m.AddSubs();
        m.NewBox();
        Assert.Equal(10000000, CurrencyController.instance.CurrencyValue);
        Assert.Equal(100000, SubscriberController.instance.SubscriberValue);
        Assert.True(shirt.isUnlocked);
    }

    [Fact]
    public void AnEventUnlocksRunsCompletesPaysAndCoolsDown()
    {
        // A run of 0.01 minutes is 0.6 seconds, so each 700 ms sleep outlasts both the run and the
        // cooldown. The 2500 requirement is shown as "2.5k".
        Event("Meetup", 0.01f, 2500, 50);
        var e = Row(Scene(), 0);
        Assert.Equal("2.5k required", e.subsRqrdText.text);
        Assert.True(e.eventLocked.activeSelf);
        SubscriberController.instance.AddSubscribers(2500);
        CurrencyController.instance.AddCurrency(50);
        Host.Frame();
        Assert.True(e.eventUnlocked.activeSelf && e.attendButtonGroup.activeSelf && Attendable(e));
        e.AttendEvent();
        Host.Frame();
        Assert.Equal(0, CurrencyController.instance.CurrencyValue);
        Assert.True(e.inProgress.activeSelf);
        Assert.Equal("00:00:00", e.timeText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("EventActive"));
        Thread.Sleep(700);
        Host.Run(2);
        Assert.True(e.collectButtonGroup.activeSelf);
        // Completion clears the saved EventActive flag, and the end of the cooldown removes the
        // collected key.
        Assert.Equal(0, PlayerPrefs.GetInt("EventActive"));
        e.CollectReward();
        Host.Frame();
        Assert.Equal(2510, SubscriberController.instance.SubscriberValue);
        Assert.Equal(20, CurrencyController.instance.CurrencyValue);
        Assert.True(shirt.isUnlocked);
        Assert.True(e.onCooldown.activeSelf);
        Assert.Equal("COOL DOWN: 00:00:00", e.timeText.text);
        Thread.Sleep(700);
        Host.Run(2);
        Assert.True(e.attendButtonGroup.activeSelf);
        Assert.False(PlayerPrefs.HasKey("Meetup_collected"));
    }

    [Fact]
    public void AttendingNeedsTheCoinsAndNoOtherEventRunning()
    {
        Event("Meetup", 10, 0, 50);
        Event("Expo", 10, 0, 50);
        var m = Scene();
        Assert.False(Attendable(Row(m, 0)));
        // Without the 50 coins, attending is refused: the attend group stays and no start time is
        // saved.
        Row(m, 0).AttendEvent();
        Host.Frame();
        Assert.True(Row(m, 0).attendButtonGroup.activeSelf);
        Assert.False(PlayerPrefs.HasKey("Meetup_startTime"));
        CurrencyController.instance.AddCurrency(100);
        Host.Frame();
        Row(m, 0).AttendEvent();
        Host.Frame();
        Assert.False(Attendable(Row(m, 1)));
        // While Meetup runs, Expo cannot be attended even though 50 coins remain, and its coin
        // icon is dimmed to alpha 64/255.
        Assert.Equal(64 / 255f, Row(m, 1).attendCoin.color.a);
    }

    [Fact]
    public void ARestartRestoresEachSavedState()
    {
        Saved("Completed", -20, -10, false);
        Saved("Running", -5, 5, false);
        Saved("Cooling", -5, 5, true);
        Saved("Rested", -20, -10, true);
        var m = Scene();
        // Rows come in registration order. Completed, which is past and uncollected, offers
        // collect, Running is in progress, and Cooling counts down from its saved end time.
        Assert.True(Row(m, 1).inProgress.activeSelf);
        Assert.InRange(Row(m, 1).fillBar.fillAmount, 0.5f, 0.51f);
        Assert.StartsWith("00:04:", Row(m, 1).timeText.text);
        Assert.True(Row(m, 0).collectButtonGroup.activeSelf);
        Assert.True(Row(m, 2).onCooldown.activeSelf);
        Assert.StartsWith("COOL DOWN: 00:04:", Row(m, 2).timeText.text);
        // Rested, past and collected, returns to attend with its "10 minutes" label and drops its
        // collected key, yet its button is not interactable.
        Assert.True(Row(m, 3).attendButtonGroup.activeSelf);
        Assert.Equal("10 minutes", Row(m, 3).timeText.text);
        Assert.False(Attendable(Row(m, 3)));
        Assert.False(PlayerPrefs.HasKey("Rested_collected"));
    }

    [Fact]
    public void TimeLabels()
    {
        var e = new GameObject("Row").AddComponent<EventItemObject>();
        var labels = new Dictionary<float, string>
        {
            [1] = "1 minute", [5] = "5 minutes", [30] = "30 minutes", [60] = "1 hour", [90] = "1 hour 30 minutes",
            [120] = "2 hours", [150] = "2 hours 30 minutes", [600] = "10 hours", [630] = "10 hours 30 minutes",
            [1440] = "1 day", [1450] = "1 day", [1500] = "1 day 1 hour", [1560] = "1 day 02 hours", [2880] = "2 days",
            [2940] = "2 days 1 hour", [3000] = "2 days 02 hours", [14460] = "10 days 1 hour",
            [14520] = "10 days 02 hours", [0.5f] = "00 days 00 hours 00 minutes",
        };
        foreach (var (minutes, label) in labels) { Assert.Equal(label, Call(e, "FormatTime", minutes)); }
    }

    [Fact]
    public void AnAdSkipsTheEventOrTheCooldownOnlyWithAVideo()
    {
        Saved("Running", -5, 5, false);
        Saved("Cooling", -5, 5, true);
        var m = Scene();
        var ads = AdController_General.instance;
        // Without a loaded video each skip shows the no-video popup, so two are counted, and both
        // rows keep their state.
        Row(m, 0).AdSkip();
        Row(m, 1).AdSkip();
        Host.Frame();
        Assert.Equal(2, ads.noVideoPopupsShown);
        Assert.True(Row(m, 0).inProgress.activeSelf && Row(m, 1).onCooldown.activeSelf);
        // With a video loaded the running row jumps to collect, and the cooling row returns to
        // attend with its collected key removed.
        ads.videoLoaded = true;
        Row(m, 0).AdSkip();
        Row(m, 1).AdSkip();
        Host.Frame();
        Assert.True(Row(m, 0).collectButtonGroup.activeSelf);
        Assert.True(Row(m, 1).attendButtonGroup.activeSelf);
        Assert.False(PlayerPrefs.HasKey("Cooling_collected"));
    }
}
