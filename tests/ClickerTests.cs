/*
 * Tests the clicker loop. Taps fill the video bar and upload videos. Generators tick views, and
 * shop buttons show prices, tiers, locks and buy quantities. Generators unlock at a subscriber
 * count, and number displays are bound to an IntVar. Scenes.ClickerScene builds the scene, and
 * Shop adds a GeneratorButtonAlt wired to the first video's level and info, with three visual
 * tiers. Several tests set the static MultipleGeneratorBuyButton.displayType first, because that
 * value is shared by every buy button.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Buy = MultipleGeneratorBuyButton;

public class ClickerTests : WorldTest
{
    /// <summary>
    /// Find takes a path relative to the component's transform, and the helper reads that child's
    /// TextMeshProUGUI text.
    /// </summary>
    static string Shown(Component c, string child) => c.transform.Find(child).GetComponent<TextMeshProUGUI>().text;

    static void Tap(Scenes.Clicker s, int times)
    {
        // Each tap is a new pointer click sent straight to the tap button's handler.
        for (int i = 0; i < times; i++) { s.tapButton.OnPointerClick(new PointerEventData()); }
    }

    /// <summary>
    /// Shop fills these fields so tests can compare sprites by reference with Assert.Same.
    /// </summary>
    Sprite buyIcon, lockedIcon;
    List<GeneratorVisual> tiers;

    static Image Img(Component c, string child) => c.transform.Find(child).GetComponent<Image>();

    GeneratorButtonAlt Shop(Scenes.Clicker s, BossData boss)
    {
        // Only the first two tiers have names. The tests show tiers[2] on the clicker thumbnail
        // before any purchase and tiers[1] with the title "Studio" once the level rises.
        tiers = new List<GeneratorVisual> { new GeneratorVisual { image = new Sprite(), name = "Cam" },
            new GeneratorVisual { image = new Sprite(), name = "Studio" }, new GeneratorVisual { image = new Sprite() } };
        Host.Set(new GameObject("Visuals").AddComponent<GeneratorVisualsController>(), "_generators",
            new List<GeneratorVisualsController.GeneratorTiers> { new GeneratorVisualsController.GeneratorTiers { tiers = tiers } });
        var go = new GameObject("Shop");
        // The object stays inactive while the private fields are set, so the button's activation
        // code runs only after the level, info, boss and icons are wired.
        go.SetActive(false);
        var b = EventsTests.Ui<GeneratorButtonAlt>(go);
        Host.Set(b, "CurrentLevel", s.videos[0].genLvl);
        Host.Set(b, "GeneratorInfo", s.videos[0].genInfo);
        Host.Set(b, "CorrespondingBossData", boss);
        Host.Set(b, "BuyIcon", buyIcon = new Sprite());
        Host.Set(b, "LockedIcon", lockedIcon = new Sprite());
        go.SetActive(true);
        Host.Frame();
        return b;
    }

    [Fact]
    public void TapsMakeVideosAndTheBarShowsProgress()
    {
        var s = Scenes.ClickerScene();
        SubscriberController.instance.AddSubscribers(1000);
        Assert.Equal("0 / 10", Shown(s.bar, "BarText"));
        // With 1000 subscribers a tap is worth 6, so one tap shows "6 / 10" and a fill of 0.6.
        Tap(s, 1);
        Assert.Equal("+6", Shown(s.progress, "PlusNumber(Clone)"));
        Assert.Equal("6 / 10", Shown(s.bar, "BarText"));
        Assert.Equal(0.6f, Img(s.bar, "BarFill").fillAmount, 3);
        // Two more taps bring the total to 18. That passes the goal of 10, uploads one video and
        // carries 8 into the next goal of 15.
        Tap(s, 2);
        Assert.Equal(1, s.uploaded.Value);
        Assert.Equal("8 / 15", Shown(s.bar, "BarText"));
        // 8 + 12 = 20 passes 15, which uploads a second video. Together the two uploads bring
        // views to 100.
        Tap(s, 2);
        Assert.Equal(2, s.uploaded.Value);
        Assert.Equal(100, s.views.DValue);
        // A tap multiplier of 2 makes a tap worth 12. The 5 left over from the last video plus 12
        // shows "17 / 22".
        Host.Set(MultiplierController.instance, "_tapMultiplier", 2f);
        Tap(s, 1);
        Assert.Equal("17 / 22", Shown(s.bar, "BarText"));
    }

    [Fact]
    public void ABigTapFinishesSeveralVideos()
    {
        var s = Scenes.ClickerScene();
        // Ten times the subscribers make one tap large enough to carry across three video goals,
        // giving three uploads and 300 views.
        SubscriberController.instance.AddSubscribers(10000);
        Tap(s, 1);
        Assert.Equal(3, s.uploaded.Value);
        Assert.Equal(300, s.views.DValue);
    }

    [Fact]
    public void AGeneratorStartedTwiceTicksOnce()
    {
        Buy.displayType = Buy.NumberOfGenerators.one;
        var s = Scenes.ClickerScene(("Vlog", Scenes.Info(10, 1.07, 3)));
        CurrencyController.instance.AddCurrency(10);
        // Exactly 10 coins buy one level in "one" mode, and two seconds of running then put 6 on
        // the bar.
        s.Generator(0).BuyGenerator();
        ProgressController.instance.AddToActiveGenerators(0);
        Host.Run(2);
        Assert.Equal("6 / 10", Shown(s.bar, "BarText"));
        var ticker = s.progress.transform.Find("Vlog ticker").GetComponent<TickerAlt>();
        // Stopping and restarting the ticker adds a single tick of 3 at once (6 to 9), and it does
        // not leave a second ticker running.
        ticker.StopCoroutine();
        ticker.StartTicking();
        Assert.Equal("9 / 10", Shown(s.bar, "BarText"));
        // The away value is 3 per second over 60 seconds, which gives 180. Setting TickValue to
        // 0.5 doubles it to 360.
        Assert.Equal(180, ticker.CalculateAwayValue(60));
        Assert.Equal(3, ticker.CalculateViewsPerSecond());
        ticker.TickValue = 0.5f;
        Assert.Equal(360, ticker.CalculateAwayValue(60));
    }

    [Fact]
    public void TheFirstShopSellsWithEnoughMoneyAndShowsTheVisuals()
    {
        var info = Scenes.Info(10, 1.15, 2);
        info.MultiplierAtLevel = 1;
        var s = Scenes.ClickerScene(("Vlog", info));
        // A stale saved level of 5 is set here, and the final assert shows a purchase overwrites
        // it with the level just bought.
        PlayerPrefs.SetInt(Constants.PrefKeys.Ints.LastBoughtGenLevel, 5);
        var b = Shop(s, null);
        Assert.Same(tiers[2].image, Img(b, "ClickerButtonTumbnail").sprite);
        Assert.Equal("10", Shown(b, "PriceDisplay"));
        Assert.Same(lockedIcon, Img(b, "ButtonIcon").sprite);
        // With no coins the buy does nothing, and the level stays 0.
        b.BuyGenerator();
        Assert.Equal(0, s.videos[0].genLvl.Value);
        CurrencyController.instance.AddCurrency(25);
        // Adding coins switches the icon from locked to buy without a frame running, so the button
        // reacts to the currency change itself.
        Assert.Same(buyIcon, Img(b, "ButtonIcon").sprite);
        // Buying spends 10 of 25 and leaves 15. The price becomes 11, level 1 shows its banner and
        // "4 / sec", and one second then puts 4 on the bar.
        b.BuyGenerator();
        Assert.Equal(15, CurrencyController.instance.CurrencyValue);
        Assert.Equal("11", Shown(b, "PriceDisplay"));
        Assert.True(b.transform.Find("levelBanner").gameObject.activeSelf);
        Assert.Equal("1", Shown(b, "levelText"));
        Assert.Equal("4 / sec", Shown(b, "ViewsPerSec"));
        Host.Run(1);
        Assert.Equal("4 / 10", Shown(s.bar, "BarText"));
        Assert.Equal("Studio", Shown(b, "TitleText"));
        Assert.Same(tiers[1].image, Img(b, "Thumbnail").sprite);
        Assert.Same(tiers[1].image, Img(b, "ClickerButtonTumbnail").sprite);
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.PrefKeys.Ints.LastBoughtGenLevel));
    }

    [Fact]
    public void ASavedLevelShowsItsTierAndBillionsPerSecond()
    {
        var info = Scenes.Info(10, 1.07, 1e8);
        var s = Scenes.ClickerScene(("Vlog", info));
        // At a saved level of 25 both the generator row and the shop show the "Studio" tier. Views
        // per second are written as "5.0B", and only the row adds the word "views".
        s.videos[0].genLvl.Value = 25;
        var b = Shop(s, null);
        s.Generator(0).Setup(s.videos[0].genLvl, info, "Vlog", new Sprite(), 0);
        Assert.Equal("Studio", s.Text(0, "TitleText").text);
        Assert.Same(tiers[1].image, Img(s.Generator(0), "Thumbnail").sprite);
        Assert.Equal("5.0B views / sec", s.Text(0, "ViewsPerSec").text);
        Assert.Equal("5.0B / sec", Shown(b, "ViewsPerSec"));
    }

    [Fact]
    public void ABossLocksTheShopsAndThePopupNamesIt()
    {
        var s = Scenes.ClickerScene(("Vlog", Scenes.Info(10, 1.15, 2)));
        var popup = EventsTests.Ui<GeneratorLockedPopUp>(new GameObject("LockedPopup"));
        popup.transform.Find("_popup").gameObject.SetActive(false);
        CurrencyController.instance.AddCurrency(25);
        var boss = Scenes.Asset<BossData>("Brute");
        // A boss locks the shop even with 25 coins. The fader drops below alpha 1 and stops
        // interaction, while the popup button stays interactable.
        var b = Shop(s, boss);
        var fader = b.transform.Find("fader").GetComponent<CanvasGroup>();
        Assert.True(fader.alpha < 1 && !fader.interactable);
        Assert.True(b.transform.Find("PopUpbringer").GetComponent<Button>().interactable);
        Assert.Same(lockedIcon, Img(b, "ButtonIcon").sprite);
        // Tapping the locked shop opens the popup with the boss's name.
        b.buttonTest();
        Assert.True(popup.transform.Find("_popup").gameObject.activeSelf);
        Assert.Equal("Brute", Shown(popup, "_bossNameText"));
        // The generator row opens the same popup with its own boss, replacing the name shown.
        Host.Set(s.Generator(0), "CorrespondingBossData", Scenes.Asset<BossData>("Giant"));
        s.Generator(0).OpenGeneratorLockedPopUp();
        Assert.Equal("Giant", Shown(popup, "_bossNameText"));
    }

    [Fact]
    public void TheShopHasARowPerVideoAndBuysOneTenHundredOrMax()
    {
        Buy.displayType = Buy.NumberOfGenerators.one;
        var s = Scenes.ClickerScene(("Unboxing", Scenes.Info(10, 1.07, 5)), ("Vlog", Scenes.Info(100, 1.1, 20)));
        GameObject post = new GameObject("PostIt"), veteran = new GameObject("Veteran");
        post.SetActive(false);
        veteran.SetActive(false);
        Host.Set(AchievementSpawner.instance, "_achievements", new List<AchievementSpawner.Achievement> {
            new AchievementSpawner.Achievement { id = "PostIt", target = 1, popup = post },
            new AchievementSpawner.Achievement { id = "VeteranVlogger", target = 1, popup = veteran } });
        Assert.Equal(2, s.maker.transform.childCount);
        Assert.Equal("Vlog", s.Text(1, "TitleText").text);
        CurrencyController.instance.AddCurrency(1e6);
        var audio = s.Generator(0).transform.Find("Audio").GetComponent<AudioSource>();
        var quantity = new GameObject("Quantity").AddComponent<Buy>();
        // The first purchase plays the row's audio and shows the PostIt achievement, whose target
        // is 1.
        s.Generator(0).BuyGenerator();
        Assert.True(audio.isPlaying && post.activeSelf);
        var bought = new List<string>();
        // Each OnClick moves the quantity one step: ten, hundred, then max. The price is recorded
        // before each buy and the level after it, so the levels go 1 to 11, 111 and 130.
        for (int i = 0; i < 3; i++)
        {
            quantity.OnClick();
            bought.Add(s.Text(0, "PriceDisplay").text);
            s.Generator(0).BuyGenerator();
            bought.Add(s.Text(0, "levelText").text);
        }
        Assert.Equal(new[] { "147", "11", "260.6K", "111", "682.6K", "130" }, bought);
        Assert.False(veteran.activeSelf);
        // The VeteranVlogger popup stays hidden until the second row's generator is bought.
        s.Generator(1).BuyGenerator();
        Assert.True(veteran.activeSelf);
    }

    [Fact]
    public void MaxBuysOneWhenItAffordsOneOrNone()
    {
        Buy.displayType = Buy.NumberOfGenerators.max;
        var s = Scenes.ClickerScene(("Vlog", Scenes.Info(10, 1.07, 5)));
        // In max mode 15 coins afford one level, so the price shows 10 and one buy leaves 5.
        CurrencyController.instance.AddCurrency(15);
        Assert.Equal("10", s.Text(0, "PriceDisplay").text);
        s.Generator(0).BuyGenerator();
        Assert.Equal(5, CurrencyController.instance.CurrencyValue);
        // With 5 coins none are affordable, yet the price still shows a single level's 10, and a
        // second buy leaves the level at 1.
        Assert.Equal("10", s.Text(0, "PriceDisplay").text);
        s.Generator(0).BuyGenerator();
        Assert.Equal(1, s.videos[0].genLvl.Value);
    }

    [Fact]
    public void AGeneratorUnlocksAtItsFollowers()
    {
        var s = Scenes.ClickerScene(("Vlog", Scenes.Info(10, 1.07, 5, 100)));
        var locked = s.Generator(0).transform.Find("Locked").gameObject;
        Assert.Equal("100 to unlock", s.Text(0, "subsCountText").text);
        // At 99 of 100 followers the row stays locked, and the 100th unlocks it and shows the
        // title.
        SubscriberController.instance.AddSubscribers(99);
        Assert.True(locked.activeSelf);
        SubscriberController.instance.AddSubscribers(1);
        Assert.False(locked.activeSelf);
        Assert.True(s.Generator(0).transform.Find("TitleText").gameObject.activeSelf);
    }

    [Fact]
    public void NumberDisplaysShowTheirValue()
    {
        var number = Scenes.Asset<IntVar>("Coins");
        number.Value = 5;
        // Display and counter start inactive so their watched IntVar is set before they activate
        // and read it.
        var display = Scenes.Inactive<TextMeshProUGUI>("Display");
        Host.Set(display.gameObject.AddComponent<DisplayInt>(), "_intTarget", number);
        var counter = Scenes.Inactive<Text>("Counter");
        Host.Set(counter.gameObject.AddComponent<IntCounter>(), "_intToWatch", number);
        display.gameObject.SetActive(true);
        counter.gameObject.SetActive(true);
        Assert.Equal("5", display.text);
        // The counter follows every change, while the display keeps 5 until it is enabled again
        // and then shows 7.
        number.Value = 7;
        Assert.Equal("7", counter.text);
        Assert.Equal("5", display.text);
        display.gameObject.SetActive(false);
        display.gameObject.SetActive(true);
        Assert.Equal("7", display.text);
        // Once the counter is destroyed, later changes no longer reach its text.
        Object.Destroy(counter.gameObject);
        number.Value = 9;
        Assert.Equal("7", counter.text);
    }
}
