/*
 * Builds fight-side components one at a time in an empty world, wires their private fields through
 * Set, drives them with Host frames, key presses and timed runs, then asserts on what is visible.
 * The static helpers are shared. Add creates a named GameObject carrying one component. Stats
 * turns numbers into stat assets. PlayerStats and Fighter chain these into a player calculator and
 * a combat component. Card builds a stat card with its text children. LockerTests pulls these
 * helpers in through using static, which is why Set and Add are internal rather than private.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class FightTests : WorldTest
{
    // fields by name, value
    internal static T Set<T>(T target, params object[] pairs)
    {
        // Pairs alternate a field name and its value, so the loop steps by two and casts each name
        // to string; an odd count would make pairs[i + 1] read past the end. Returning target lets
        // calls nest, as Field and Fighter do.
        for (int i = 0; i < pairs.Length; i += 2) Host.Set(target, (string)pairs[i], pairs[i + 1]);
        return target;
    }

    /// <summary>
    /// Each call adds a fresh controller. The rematch theory later reads it back through
    /// Gamecontroller.Instance instead of keeping this reference.
    /// </summary>
    static Gamecontroller Game() => Add<Gamecontroller>("Game");
    static string Scene() => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Gives a SceneField the name of the scene to load through its private _sceneName, so
    /// LoadScene and the PvP panel can switch scenes without a serialized asset.
    /// </summary>
    static SceneField Field(string scene) => Set(new SceneField(), "_sceneName", scene);

    // power, stamina, health, recovery, agility
    static List<Stat> Stats(params int[] values) =>
        values.Select(v => Set(Scenes.Asset<Stat>("Stat"), "CurrentValue", v)).ToList();

    /// <summary>
    /// Makes a new root GameObject with the component attached; because the object is active, Unity
    /// runs the component's Awake during AddComponent.
    /// </summary>
    internal static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// The player has 10 power, 20 stamina, 100 health, 5 recovery and 1 agility.
    /// NormalEnemySetUpFromThePlayer divides the enemy's stats by exactly these numbers, and
    /// DebugKeys and PlayerTakesDamage expect the 100 health.
    /// </summary>
    static PlayerFightStatsCalculator PlayerStats() =>
        Set(Add<PlayerFightStatsCalculator>("Stats"), "_stats", Stats(10, 20, 100, 5, 1));

    /// <summary>
    /// BossEnemy is passed here too, so it is a FightStatsCalculator just like the player
    /// calculator.
    /// </summary>
    static PlayerCombat Fighter(FightStatsCalculator stats) => Set(Add<PlayerCombat>("Fighter"), "_statsCalculator", stats);

    /// <summary>
    /// Both rows run the same pause flow. Only the exhibition flag decides where the rage quit
    /// goes: QuickFightPicker for an exhibition match, Career otherwise.
    /// </summary>
    [Theory]
    [InlineData(true, "QuickFightPicker")]
    [InlineData(false, "Career")]
    public void PauseMenuAndRageQuitToArcadeOrCareer(bool exhibition, string scene)
    {
        var game = Game();
        Add<FightController>("Fight");
        var menu = Add<InFightPauseMenu>("PauseMenu");
        menu.pauseWindow = Scenes.Child(menu.gameObject, "Pause");
        menu.rageQuitConfirmWindow = Scenes.Child(menu.gameObject, "Confirm");
        menu.loadArcadeScene = Set(Add<LoadScene>("ToArcade"), "_scene", Field("QuickFightPicker"));
        menu.loadCareerScene = Set(Add<LoadScene>("ToCareer"), "_scene", Field("Career"));
        // One frame lets the menu's start-up code run, after which the pause window is open and
        // the confirm window closed.
        Host.Frame();
        (bool, bool) Windows() => (menu.pauseWindow.activeSelf, menu.rageQuitConfirmWindow.activeSelf);
        Assert.Equal((true, false), Windows());
        // Time is frozen first so the assertion proves that continuing restores timeScale to 1 and
        // hides the whole menu object, not just a window.
        Time.timeScale = 0;
        menu.OnContinuePressed();
        Assert.Equal((1f, false), (Time.timeScale, menu.gameObject.activeSelf));
        // Continuing deactivated the menu, so it is switched back on before the rage quit buttons
        // are driven.
        menu.gameObject.SetActive(true);
        menu.OnRageQuitPressed();
        Assert.Equal((false, true), Windows());
        menu.OnDeclineRageQuit();
        Assert.Equal((true, false), Windows());
        game._IsExhibitionMatch = exhibition;
        // Both picked boss indices are set to 2 so the last assertion can see the rage quit reset
        // each to -1.
        game.BossIndexAPicked = game.BossIndexBPicked = 2;
        menu.OnRageQuitPressed();
        menu.OnConfirmRageQuit();
        // A scene load requested through SceneManager only completes on a later frame.
        Host.Frame();
        Assert.Equal((scene, -1, -1), (Scene(), game.BossIndexAPicked, game.BossIndexBPicked));
    }

    [Fact]
    public void KnockOutSequence()
    {
        var k = Add<SlamDownText>("K");
        var o = Add<SlamDownText>("O");
        var ko = Set(Add<KOSequence>("KO"), "_k", k, "_o", o);
        ko.HideAll();
        // DoSequence is private and is invoked by name. Right after it, time is slowed to 0.2,
        // DOTween is switched to time-scale-independent tweens, and K starts at three times its
        // size.
        Call(ko, "DoSequence");
        Assert.Equal((0.2f, true, 3f), (Time.timeScale, DOTween.defaultTimeScaleIndependent, k.transform.localScale.x));
        // Half a second in, K has landed at scale 1 while O is still hidden. By two seconds, O is
        // shown at full size, and both timeScale and the DOTween setting are back to normal.
        Host.Run(0.5f);
        Assert.Equal((1f, false), (k.transform.localScale.x, o.gameObject.activeSelf));
        Host.Run(1.5f);
        Assert.Equal((true, 1f, 1f, false),
            (o.gameObject.activeSelf, o.transform.localScale.x, Time.timeScale, DOTween.defaultTimeScaleIndependent));
        // OnPlayAgain hides both letters again, as HideAll did before the sequence.
        ko.OnPlayAgain();
        Assert.False(k.gameObject.activeSelf || o.gameObject.activeSelf);
    }

    [Fact]
    public void DebugKeys()
    {
        var game = Game();
        var player = Fighter(PlayerStats());
        var enemy = Fighter(PlayerStats());
        Set(game.gameObject.AddComponent<EditorShortcuts>(), "_playerCombat", player, "_enemyCombat", enemy);
        Host.Key(KeyCode.J);
        Assert.True(player.IsSpecialReady);
        Host.Key(KeyCode.I);
        Assert.Equal((0f, 100f), (enemy.CurrentHealth, player.CurrentHealth));
        Host.Key(KeyCode.O);
        Assert.Equal((0f, 0, 0), (player.CurrentHealth, game.roundsWon, game.roundsLost));
        // Start is called by hand and restores both fighters, which is why the player is back at
        // 100 after K. A single K press takes roundsWon from 0 to 2, and a single L press does the
        // same for roundsLost.
        Call(player, "Start"); Call(enemy, "Start");
        Host.Key(KeyCode.K);
        Assert.Equal((0f, 100f, 2), (enemy.CurrentHealth, player.CurrentHealth, game.roundsWon));
        Host.Key(KeyCode.L);
        Assert.Equal((0f, 2), (player.CurrentHealth, game.roundsLost));
    }

    [Fact]
    public void NormalEnemySetUpFromThePlayer()
    {
        Add<FightController>("Fight");
        // The normal-enemy calculator derives its numbers from the player's stats built by
        // PlayerStats.
        var stats = Set(Add<NormalFightStatsCalculator>("EnemyStats"), "_playerStats", PlayerStats());
        var enemy = Add<BossEnemy>("Enemy");
        var data = Scenes.Asset<BossData>("Normal");
        // The creator is wired while inactive and only then enabled, so its calculator, starting
        // stats, enemy and both rewards are in place before its start-up code runs.
        var creator = Set(Scenes.Inactive<NormalEnemyCreator>("Creator"),
            "_statsCalculator", stats, "_startingStats", data, "_normalEnemy", enemy);
        creator._rewards.AddRange(new[] { new Reward(), new Reward() });
        creator.gameObject.SetActive(true);
        var combat = Fighter(enemy);
        Host.Frame();
        // Punch damage, starting stamina, health and regen, divided by the player's 10, 20, 100
        // and 5, must each land between 0.9 and 1. Starting health must therefore be 90 to 100,
        // and the fighter's current health must match it.
        var s = data.FighterStats;
        Assert.All(new[] { s.PunchDamage / 10, s.StartingStamina / 20, s.StartingHealth / 100, s.StaminaRegenPerSec / 5 },
            share => Assert.InRange(share, 0.9f, 1f));
        Assert.Equal((1f, s.StartingHealth), (s.AttackSpeed, combat.CurrentHealth));
        // Of the two rewards, the second one becomes the fight's reward.
        Assert.Same(creator._rewards[1], FightController.Instance.Reward);
        Assert.Equal(0.5f, data.AiSettings.AttackRate);
    }

    [Fact]
    public void PlayerTakesDamage()
    {
        // Damage comes off 100 health: 30 leaves 70, and the following 100 stops at 0 instead of
        // going below it.
        var combat = Fighter(PlayerStats());
        var player = Set(combat.gameObject.AddComponent<Player>(), "_combatController", combat);
        Host.Frame();
        player.TakeDamage(new Attack { damage = 30 });
        Assert.Equal(70f, player.CurrentHealth);
        player.TakeDamage(new Attack { damage = 100 });
        Assert.Equal(0f, player.CurrentHealth);
    }

    [Fact]
    public void PvpRivalAndTheLoadersFlag()
    {
        var game = Game();
        var boss = Scenes.Asset<BossData>("Boss");
        var go = new GameObject("Pvp");
        var clothes = Scenes.Asset<ClothingDataList>("Clothes");
        clothes.List.Add(Scenes.Asset<ClothingData>("Hat"));
        var skins = Scenes.Asset<SkinColorList>("Skins");
        skins.List.Add(Scenes.Asset<SkinColorData>("Skin"));
        var sprite = new Sprite();
        var flags = Set(go.AddComponent<FlagPicker>(), "_flags", new List<Sprite> { sprite });
        var avatar = Set(go.AddComponent<RandomAvatarGenerator>(), "_skinColorList", skins);
        // Every clothing slot gets the same one-item list, so whichever slot is read, the rival's
        // hat must be that item.
        foreach (var f in new[] { "_glovesList", "_hatsList", "_shortsList", "_bootsList", "_hairList", "_facialHairList" })
            Host.Set(avatar, f, clothes);
        // The flag image is still disabled after its PvpFlag is enabled. The loader is then
        // switched off so the fight press can be seen to turn it back on.
        var loader = Scenes.Inactive<PvpFlag>("Loader").gameObject;
        var image = loader.AddComponent<Image>();
        Set(loader.GetComponent<PvpFlag>(), "_flag", image).gameObject.SetActive(true);
        Assert.False(image.enabled);
        loader.SetActive(false);
        var picker = Set(go.AddComponent<pvpFightPicker>(), "_allBosses", new List<BossData> { boss },
            "_playerFightStatsCalculator", PlayerStats(), "_randomAvatarGenerator", avatar, "_nameGenerator", go.AddComponent<RandomNameGenerator>(), "_loader", loader,
            "_flagPicker", flags);
        // Pressing fight marks the game as PvP, shows the loader with the picked flag, and puts a
        // named rival in BossOverride. The rival copies the boss's AI settings and has the
        // player's 100 starting health.
        picker.OnFightPressed();
        var rival = game.BossOverride;
        Assert.True(game.IsPvp && loader.activeSelf && image.enabled);
        Assert.Same(sprite, image.sprite);
        Assert.NotEmpty(rival.name);
        Assert.Equal((boss.AiSettings, 100f), (rival.AiSettings, rival.FighterStats.StartingHealth));
        Assert.Equal((clothes.List[0], skins.List[0]), (rival.AvatarData.Hat, rival.AvatarData.SkinColorData));
        int draw = Random.Range(0, int.MaxValue);
        picker.OnFightPressed();
        Assert.NotEqual(draw, Random.Range(0, int.MaxValue));
    }

    /// <summary>
    /// Builds the PvP post-fight panel against a rival set on a fresh game, with an opponent
    /// thinking time between 1 and 2 seconds. The panel is wired while inactive and then enabled.
    /// </summary>
    static PvpFightOver FightOver(float rematchChance)
    {
        Game().BossOverride = Scenes.Asset<BossData>("Rival");
        var over = Scenes.Inactive<PvpFightOver>("FightOver");
        var go = over.gameObject;
        Set(over, "_opponentRematchReady", Scenes.Child(go, "Ready"), "_opponentLeft", Scenes.Child(go, "Left"),
            "_rematchText", Scenes.Child<TextMeshProUGUI>(go, "Text"), "_rematchChance", rematchChance,
            "_bossFight", Field("BossFight"), "_opponentThinkingTimeRange", new Vector2(1, 2));
        go.SetActive(true);
        return over;
    }

    [Theory]
    [InlineData(false, 1f, "BossFight")]
    [InlineData(true, 1f, "BossFight")]
    [InlineData(true, 0f, "Main")]
    public void PvpRematchEitherSideFirstOrTheRivalLeaves(bool playerFirst, float rematchChance, string scene)
    {
        // A rematch chance of 1 means the rival agrees; a chance of 0 means the rival leaves, so
        // the only destination is Main.
        var over = FightOver(rematchChance);
        var game = Gamecontroller.Instance;
        var rival = game.BossOverride;
        var left = over.transform.Find("Left").gameObject;
        var text = over.transform.Find("Text").GetComponent<TextMeshProUGUI>();
        // roundsWon starts at 2 so the final assertion proves the rematch resets it.
        game.roundsWon = 2;
        if (playerFirst) over.OnRematchPressed();
        // 2.5 seconds runs past the whole 1 to 2 second thinking range. If the player pressed
        // first, the scene has already changed. Otherwise it is still Main.
        Host.Run(2.5f);
        Assert.Equal((rematchChance == 0, playerFirst ? scene : "Main"), (left.activeSelf, Scene()));
        // A press made after the rival is ready loads the rematch at once. Either way, the rival
        // in BossOverride survives the load, and only an early press leaves the waiting text
        // behind.
        if (!playerFirst) over.OnRematchPressed();
        Host.Frame();
        Assert.Equal((scene, rival, 0), (Scene(), game.BossOverride, game.roundsWon));
        Assert.Equal(playerFirst ? "Waiting for opponent..." : "", text.text);
    }

    /// <summary>
    /// Points the levels asset at the XP variable it reads.
    /// </summary>
    static PvpLevels Levels(IntVar xp) => Set(Scenes.Asset<PvpLevels>("Levels"), "PlayerXp", xp);

    [Fact]
    public void PvpLevels()
    {
        var xp = Scenes.Asset<IntVar>("Xp");
        var levels = Set(Levels(xp), "_levelsToMake", 3);
        // Making three levels produces thresholds of 600, 1100 and 1600: a first step of 600, then
        // 500 each.
        Call(levels, "CalculateLevelXP");
        Assert.Equal(new[] { 600, 1100, 1600 }, levels.LevelsList);
        // At 1700 XP the player is level 3. In the lookups that follow, a threshold counts as soon
        // as it is reached: 599 is level 1, 600 is level 2, and anything past the last threshold,
        // even 9999, stays level 3.
        xp.Value = 1700;
        Assert.Equal((3, 1700), (levels.GetPlayerLevel(), levels.GetMinXpForLevelIndex(2)));
        // edges, past the top, no levels
        Assert.Equal(new[] { 1, 2, 3, 3 }, new[] { 599, 600, 3299, 9999 }.Select(levels.GetLevelForXp));
        levels.LevelsList.Clear();
        Assert.Equal(-1, levels.GetLevelForXp(0));
    }

    [Fact]
    public void SpecialsByLevelAndSavedChoice()
    {
        var xp = Scenes.Asset<IntVar>("Xp");
        var levels = Set(Levels(xp), "LevelsList", new List<int> { 600, 1100 });
        var list = Scenes.Asset<SpecialsList>("Specials");
        // Level requirements come from the list's count as each special is added: Gloves needs 1,
        // Haymaker needs 2.
        foreach (var type in new[] { PlayerCombat.SpecialMove.Gloves, PlayerCombat.SpecialMove.Haymaker })
            list.List.Add(Set(Scenes.Asset<SpecialMoveData>($"{type}"),
                "_levels", levels, "EnumType", type, "LevelRequired", list.List.Count + 1));
        var (gloves, haymaker) = (list.List[0], list.List[1]);
        // At 0 XP only Gloves is available. At 600 XP, the first threshold, Haymaker unlocks, but
        // with nothing saved the selection is still Gloves.
        Assert.Equal((true, false), (gloves.IsAvailable, haymaker.IsAvailable));
        xp.Value = 600;
        Assert.Equal((true, gloves), (haymaker.IsAvailable, list.PlayerSelection));
        int told = 0;
        list.OnSpecialChanged += () => told++;
        // Setting the selection saves the enum name under specialSelected and raises
        // OnSpecialChanged once.
        list.PlayerSelection = haymaker;
        Assert.Equal(("Haymaker", 1, haymaker), (PlayerPrefs.GetString("specialSelected"), told, list.PlayerSelection));
        // A saved name that matches no special in the list makes the selection come back as
        // Gloves.
        PlayerPrefs.SetString("specialSelected", "Removed");
        Assert.Same(gloves, list.PlayerSelection);
    }

    /// <summary>
    /// These are both the card's private field names and the names of its child objects. Shown
    /// joins their texts in this order, ending with the average score.
    /// </summary>
    static readonly string[] CardTexts =
        { "pName", "powerText", "staminaText", "healthText", "recoveryText", "agilityText", "averageStatScore" };

    static string Shown(Component card) =>
        string.Join(" ", CardTexts.Select(f => card.transform.Find(f).GetComponent<TextMeshProUGUI>().text));

    /// <summary>
    /// Builds an inactive card of type T whose texts, boss image and static avatar are named
    /// children. This gives StatCardUI and StatsCardArcade the same layout and lets Shown read
    /// either one.
    /// </summary>
    static T Card<T>() where T : Component
    {
        var card = Scenes.Inactive<T>("Card");
        foreach (var f in CardTexts) Host.Set(card, f, Scenes.Child<TextMeshProUGUI>(card.gameObject, f));
        return Set(card, "bossImage", Scenes.Child<Image>(card.gameObject, "Boss"),
            "staticAvatar", Scenes.Child(card.gameObject, "Avatar"));
    }

    [Theory]
    [InlineData("Player", true)]
    [InlineData("Main", false)]
    public void StatCardInAndOutsideTheLocker(string scene, bool locker)
    {
        // The scene decides the card's look: the Player scene shows the boss image, any other
        // scene shows the static avatar.
        Host.Reset(scene);
        var card = Card<StatCardUI>();
        card.staticAvatar.SetActive(false);
        Set(card, "playerStats", Stats(10, 11, 12, 13, 15), "playerName", Set(Scenes.Asset<StringVar>("Name"), "Value", "Rookie"))
            .gameObject.SetActive(true);
        Host.Frame();
        Assert.Equal("Rookie 10 11 12 13 15 13", Shown(card));
        Assert.Equal((locker, !locker), (card.bossImage.enabled, card.staticAvatar.activeSelf));
    }

    [Fact]
    public void ArcadeStatCard()
    {
        var legends = Add<LegendsUI>("Legends");
        var scroll = legends.BossSelectScroll = legends.gameObject.AddComponent<HorizontalScrollSnap>();
        var sprites = new[] { new Sprite(), new Sprite() };
        // Each scroll page is a BossSelectBtn holding its own BossData with a still sprite, which
        // the card can show when the page changes.
        scroll.ChildObjects = sprites.Select(s => Set(Add<BossSelectBtn>("Fighter"), "_BossData",
            Set(Scenes.Asset<BossData>("Fighter"), "stillSprite", s)).gameObject).ToArray();
        var card = Card<StatsCardArcade>();
        card.manager = legends;
        // Each grab text is labelled with its field name minus the grab prefix, so the joined line
        // proves every value is copied into the matching card slot.
        foreach (var f in new[] { "grabName", "grabPower", "grabStamina", "grabHealth", "grabRecover", "grabAgility", "grabOverall" })
            Host.Set(card, f, Set(Scenes.Child<TextMeshProUGUI>(legends.gameObject, f), "text", f.Substring(4)));
        card.gameObject.SetActive(true);
        Host.Frame();
        Assert.Equal("Name Power Stamina Health Recover Agility Overall", Shown(card));
        Assert.Equal((true, false), (card.staticAvatar.activeSelf, card.bossImage.enabled));
        // Paging to the second fighter and waiting 0.6 seconds hides the static avatar and shows
        // that fighter's still sprite.
        scroll.CurrentPage = 1;
        Host.Run(0.6f);
        Assert.Equal((false, sprites[1]), (card.staticAvatar.activeSelf, card.bossImage.sprite));
    }

    [Fact]
    public void LegendButtons()
    {
        var ui = Add<LegendPurchaseUI>("Legends");
        var name = Scenes.Child<TextMeshProUGUI>(ui.gameObject, "Name");
        var buttons = new[] { "Brawler", "Rookie" }.Select((legend, i) =>
        {
            var button = Set(Add<LegendCareerBtn>(legend), "btnIndex", i, "Name", legend, "legendsUIScriptRef", ui,
                "LockGraphic", Scenes.Child(ui.gameObject, "Lock"), "BossData", Scenes.Asset<BossData>(legend));
            // Only the first legend is an in-app purchase, so only its lock shows, until it is
            // marked purchased and UpdateLockGraphic runs.
            button.BossData.isIAP = i == 0;
            return button;
        }).ToList();
        Set(ui, "_nameText", name, "_legends", buttons);
        Host.Frame();
        Assert.Equal((true, false), (buttons[0].LockGraphic.activeSelf, buttons[1].LockGraphic.activeSelf));
        // A press writes the button's legend name into the shared name text.
        buttons[1].OnButtonPressed();
        Assert.Equal("Rookie", name.text);
        buttons[0].BossData.IsPurchased = true;
        buttons[0].UpdateLockGraphic();
        Assert.False(buttons[0].LockGraphic.activeSelf);
    }
}
