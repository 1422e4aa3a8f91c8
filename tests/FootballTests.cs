/*
 * Drives the football keep-up game and its leaderboard, popup, border and follower scripts.
 * Scenes.FootballScene builds the play scene, and Hit fakes a contact by sending OnCollisionEnter
 * straight to the ball. Leaderboard assembles an inactive board with one row per target plus one
 * for the player, fills its private fields, builds it, and then enables it. Row, Text and Lootbox
 * read those rows back by child index: 1 is the name, 2 the score, 3 the lootbox group.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FootballTests : WorldTest
{
    /// <summary>
    /// Every test reads or presets the saved football high score under this key.
    /// </summary>
    const string HighScore = Constants.PrefKeys.Ints.FootballHighScore;

    /// <summary>
    /// Sending the message directly means no physics step is needed; other is the object the ball
    /// is said to have hit.
    /// </summary>
    static void Hit(Scenes.Football scene, GameObject other) =>
        scene.ball.gameObject.SendMessage("OnCollisionEnter", new Collision(other));

    /// <summary>
    /// The name and the tag are the same string; the tag is what the wall tests vary.
    /// </summary>
    static GameObject Wall(string tag) => new GameObject(tag) { tag = tag };

    [Fact]
    public void KeepingTheBallUpScoresAndTheFloorSavesTheHighScore()
    {
        var scene = Scenes.FootballScene();
        var body = scene.ball.GetComponent<Rigidbody>();
        Assert.False(body.useGravity);
        // A tap on the ball turns gravity on, kicks it up and to the right, and scores 1.
        Host.Press(scene.BallOnScreen(-0.5f));
        Host.Release();
        Assert.True(body.useGravity);
        Assert.True(body.velocity.y > 0 && body.velocity.x > 0);
        Assert.Equal("1", scene.score.scoreTxt.text);
        // The right wall turns the horizontal velocity negative, and the left wall turns it back
        // to its earlier value, within 3 decimals.
        float vx = body.velocity.x;
        Hit(scene, Wall(Constants.Tags.wallRight));
        Assert.True(body.velocity.x < 0);
        Hit(scene, Wall(Constants.Tags.wallLeft));
        Assert.Equal(vx, body.velocity.x, 3);
        // Touching the floor after play has begun saves the score of 1 as the high score, and a
        // frame later loads Leaderboard.
        Hit(scene, scene.floor);
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt(HighScore));
        Assert.Equal("Leaderboard", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BeforeTheFirstTapTheFloorDoesNothingAndATapBesideTheBallScoresNothing()
    {
        var scene = Scenes.FootballScene();
        PlayerPrefs.SetInt(HighScore, 5);
        // Before any tap, the floor neither ends the game nor changes the scene.
        Hit(scene, scene.floor);
        Host.Frame();
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        // A tap well beside the ball still switches gravity on but gives no kick or point, so the
        // ball falls. Ending on 0 then leaves the saved 5 untouched.
        Host.Press(scene.BallOnScreen(3f));
        Host.Release();
        var body = scene.ball.GetComponent<Rigidbody>();
        Assert.True(body.useGravity && body.velocity.y < 0);
        Assert.Equal(0, scene.score.Score);
        Hit(scene, scene.floor);
        Host.Frame();
        Assert.Equal("Leaderboard", SceneManager.GetActiveScene().name);
        Assert.Equal(5, PlayerPrefs.GetInt(HighScore));
    }

    [Fact]
    public void TheInstructionsFadeAndAdsWaitForTheInterval()
    {
        var ads = new GameObject("Ads").AddComponent<AdController_General>();
        var scene = Scenes.FootballScene();
        var instructions = scene.score.transform.Find("Instructions").GetComponent<Image>();
        // The instructions stay fully opaque at 1.3 seconds and have faded out by 2 seconds.
        Host.Run(1.3f);
        Assert.Equal(1f, instructions.color.a);
        Host.Run(0.7f);
        Assert.Equal(0f, instructions.color.a);
        // An ad requested at once is refused. With 30 seconds gone in all, the first of two
        // back-to-back requests shows one interstitial and the second shows none.
        scene.score.TryShowAd();
        Assert.Equal(0, ads.interstitialsShown);
        Host.Run(28f);
        scene.score.TryShowAd();
        scene.score.TryShowAd();
        Assert.Equal(1, ads.interstitialsShown);
    }

    [Fact]
    public void TheBordersAreTriggerWallsJustOutsideTheView()
    {
        var scene = Scenes.FootballScene();
        var borders = new GameObject("Borders").AddComponent<BorderColliders>();
        borders.ball = scene.ball.gameObject;
        // One frame lets the component create its four walls as named children. Top and Bottom are
        // then checked on y, and the two sides on x.
        Host.Frame();
        foreach (var (name, at) in new[] { ("Top", 5.5f), ("Bottom", -7.5f), ("Right", 3.3125f), ("Left", -3.3125f) })
        {
            var wall = borders.transform.Find(name);
            Assert.True(wall.GetComponent<BoxCollider2D>().isTrigger);
            Assert.Equal(at, name == "Top" || name == "Bottom" ? wall.position.y : wall.position.x, 3);
        }
    }

    [Fact]
    public void FollowersTrackTheBallAndTheSpinnerTurns()
    {
        var ball = new GameObject("Ball").transform;
        var shadow = new GameObject("Shadow").AddComponent<BallShadow>();
        shadow.transform.position = new Vector3(0, -4, 1);
        Host.Set(shadow, "_target", ball);
        var follower = new GameObject("Follower").AddComponent<FollowTarget>();
        Host.Set(follower, "_target", ball);
        Host.Set(follower, "_yOffset", 1.5f);
        var spinner = new GameObject("Spinner").AddComponent<Rotate2d>();
        Host.Set(spinner, "_rotatePerFrame", 2f);
        ball.position = new Vector3(2, 3, 0);
        // After two frames, the shadow takes the ball's x but keeps its own y and z, the follower
        // sits 1.5 above the ball, and the spinner has turned 2 degrees twice, reaching 4.
        Host.Frame();
        Host.Frame();
        Assert.Equal(new Vector3(2, -4, 1), shadow.transform.position);
        Assert.Equal(new Vector3(2, 4.5f, 0), follower.transform.position);
        Assert.Equal(4f, spinner.transform.localEulerAngles.z);
    }

    /// <summary>
    /// Each target carries one clothing item named after it, which claiming the target unlocks.
    /// </summary>
    static FootballGameScoreTarget Target(string name, int score)
    {
        var target = Scenes.Asset<FootballGameScoreTarget>(name);
        target.ScoreTarget = score;
        target.ClothingToUnlock.Add(Scenes.Asset<ClothingData>(name + " kit"));
        return target;
    }

    static FootballLeaderboardUI Leaderboard(int highScore, params FootballGameScoreTarget[] targets)
    {
        PlayerPrefs.SetInt(HighScore, highScore);
        new GameObject("Unboxing").AddComponent<UnboxingManager>();
        var ui = Scenes.Inactive<FootballLeaderboardUI>("Leaderboard");
        var content = Scenes.Child(ui.gameObject, "Content");
        // The loop runs targets.Length + 1 times because the player also needs a row. Each row has
        // badge, name, score and lootbox children, in that order.
        for (int i = 0; i <= targets.Length; i++)
        {
            var row = Scenes.Child(content, "Row");
            Scenes.Child(row, "Badge");
            Scenes.Child<TextMeshProUGUI>(row, "Name");
            Scenes.Child<TextMeshProUGUI>(row, "Score");
            Scenes.Child<CanvasGroup>(row, "Lootbox");
        }
        // The player's row starts last. Building the board moves it into rank order, as the first
        // leaderboard test shows with the player at rank 3.
        var player = content.transform.GetChild(targets.Length);
        Host.Set(ui, "_playerEntry", player);
        Host.Set(ui, "_playerNameText", player.GetChild(1).GetComponent<TextMeshProUGUI>());
        Host.Set(ui, "_playerScoreText", player.GetChild(2).GetComponent<TextMeshProUGUI>());
        Host.Set(ui, "_leaderboardEntries", new List<FootballGameScoreTarget>(targets));
        Host.Set(ui, "_leaderboardContent", content.transform);
        Host.Set(ui, "_collectBtn", Scenes.Child(ui.gameObject, "Collect"));
        Host.Set(ui, "_noCollectBtns", Scenes.Child(ui.gameObject, "NoCollect"));
        ui.playerName = Scenes.Asset<StringVar>("PlayerName");
        ui.playerName.Value = "Me";
        ui.FootballGloves = Scenes.Asset<ClothingDataList>("Gloves");
        ui.FootballGloves.List.Add(Scenes.Asset<ClothingData>("Glove"));
        // The all-complete reward is only granted once the player beats the top target.
        ui.AllCompleteReward = Target("All", 0);
        // BuildLeaderboard runs before the object is enabled. The equal-score test later disables
        // and re-enables the object, and the order then reflects the new high score.
        Call(ui, "BuildLeaderboard");
        ui.gameObject.SetActive(true);
        return ui;
    }

    static Transform Row(FootballLeaderboardUI ui, int row) => ui.transform.Find("Content").GetChild(row);
    static string Text(FootballLeaderboardUI ui, int row, int child) => Row(ui, row).GetChild(child).GetComponent<TextMeshProUGUI>().text;
    static float Lootbox(FootballLeaderboardUI ui, int row) => Row(ui, row).GetChild(3).GetComponent<CanvasGroup>().alpha;
    static bool Shown(FootballLeaderboardUI ui, string button) => ui.transform.Find(button).gameObject.activeSelf;

    [Fact]
    public void TheLeaderboardRanksThePlayerAndClaimsBeatenTargets()
    {
        var low = Target("Amateur", 10);
        // At 15, the player ranks between Semi at 20 and Amateur at 10. Only Amateur is beaten, so
        // its lootbox is fully visible and Collect shows.
        var ui = Leaderboard(15, Target("Pro", 30), Target("Semi", 20), low);
        Assert.Equal(("1. Pro", "30"), (Text(ui, 0, 1), Text(ui, 0, 2)));
        Assert.Equal(("2. Semi", "20"), (Text(ui, 1, 1), Text(ui, 1, 2)));
        Assert.Equal(("3. Me", "15"), (Text(ui, 2, 1), Text(ui, 2, 2)));
        Assert.Equal(("4. Amateur", "10"), (Text(ui, 3, 1), Text(ui, 3, 2)));
        Assert.Equal(1f, Lootbox(ui, 3));
        Assert.True(Shown(ui, "Collect") && !Shown(ui, "NoCollect"));
        // Claiming unlocks the beaten target's kit and dims its lootbox to 0.2, while Semi's
        // unbeaten row stays at 1. Afterwards the no-collect buttons replace Collect.
        ui.ClaimRewards();
        Assert.True(low.ClothingToUnlock[0].isUnlocked);
        Assert.Equal((1f, 0.2f), (Lootbox(ui, 1), Lootbox(ui, 3)));
        Assert.True(!Shown(ui, "Collect") && Shown(ui, "NoCollect"));
        // Collecting unlocks the football gloves and saves the lootbox-received flag as 1.
        ui.OnCollectPressed();
        Assert.True(ui.FootballGloves.List[0].isUnlocked);
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.PrefKeys.Bools.HasRecievedFootballGameLootbox));
    }

    [Fact]
    public void AnEqualScoreEarnsNothingAndBeatingTheTopAddsTheAllCompleteReward()
    {
        // A score equal to the only target does not beat it, so the player is second with nothing
        // to collect. Raising the score to 31 and toggling the object moves the player to first.
        var ui = Leaderboard(30, Target("Pro", 30));
        Assert.Equal("2. Me", Text(ui, 1, 1));
        Assert.True(!Shown(ui, "Collect") && Shown(ui, "NoCollect"));
        PlayerPrefs.SetInt(HighScore, 31);
        ui.gameObject.SetActive(false);
        ui.gameObject.SetActive(true);
        Assert.Equal(("1. Me", "2. Pro"), (Text(ui, 0, 1), Text(ui, 1, 1)));
        Assert.True(Shown(ui, "Collect"));
        // Claiming then dims Pro's row, now row 1, and beating every target also unlocks the
        // all-complete kit.
        ui.ClaimRewards();
        Assert.Equal(0.2f, Lootbox(ui, 1));
        Assert.True(ui.AllCompleteReward.ClothingToUnlock[0].isUnlocked);
    }

    [Fact]
    public void AClaimedTargetIsSavedUntilTheEditorResetsIt()
    {
        var target = Target("Pro", 30);
        // Marking a target claimed unlocks its kit and saves 1 under Football_claimed_ plus the
        // target's name. ResetReward deletes the key, as the -1 default shows, but leaves the kit
        // unlocked.
        target.IsClaimed = true;
        Assert.True(target.ClothingToUnlock[0].isUnlocked);
        Assert.Equal(1, PlayerPrefs.GetInt("Football_claimed_Pro"));
        Call(target, "ResetReward");
        Assert.Equal(0, PlayerPrefs.GetInt("Football_claimed_Pro", -1));
        Assert.True(target.ClothingToUnlock[0].isUnlocked);
    }

    /// <summary>
    /// Builds a popup with a hidden container and a view count, enables it, and runs a frame so its
    /// start-up check has happened before the container is returned.
    /// </summary>
    static GameObject Popup(double views)
    {
        var popup = Scenes.Inactive<FootballPopup>("FootballPopup");
        var container = Scenes.Child(popup.gameObject, "Container");
        container.SetActive(false);
        var viewCount = Scenes.Asset<FloatVar>("Views");
        viewCount.DValue = views;
        Host.Set(popup, "_container", container);
        Host.Set(popup, "_viewCount", viewCount);
        popup.gameObject.SetActive(true);
        Host.Frame();
        return container;
    }

    [Fact]
    public void TheFootballPopupShowsOnceAfterMoreThanOneView()
    {
        // One view keeps the container hidden and two views show it. A second popup at two views
        // stays hidden, so the first showing is remembered across instances.
        Assert.False(Popup(1).activeSelf);
        Assert.True(Popup(2).activeSelf);
        Assert.False(Popup(2).activeSelf);
    }
}
