// The host's part for two of the game's scenes: what the engine would load from a scene file. Each
// builder makes the scene's objects from the game's real classes and sets their serialized fields;
// the example (Program.cs) and the tests drive them.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Makes an empty object named name under parent's transform; the generic form below adds one
    /// component to it and returns that component.
    /// </summary>
    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    public static T Child<T>(GameObject parent, string name) where T : Component => Child(parent, name).AddComponent<T>();

    /// <summary>A made-up asset, as the editor would hold it.</summary>
    public static T Asset<T>(string name) where T : ScriptableObject
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    /// <summary>
    /// The object is switched off before the component is added, so the component's Awake waits
    /// until the caller has set its fields and switches the object on.
    /// </summary>
    public static T Inactive<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    public class Football
    {
        public Camera camera;
        public ScoreManager score;
        public BallControl ball;
        public GameObject floor;

        /// <summary>The screen point of the ball's centre, moved sideways by a share of its width.</summary>
        public Vector2 BallOnScreen(float side = 0)
        {
            var p = ball.transform.position;
            // An orthographic camera shows 2 × orthographicSize units from bottom to top, so size
            // 5 on a 1000 px tall screen gives 100 px per unit. The camera is taken to sit at x 0,
            // y 0, as FootballScene places it.
            float pixelsPerUnit = Screen.height / (2 * camera.orthographicSize);
            // For a ball at (0, 0), side -0.5 and an 800 px wide screen: x = 400 + (-0.25) × 100 =
            // 375, y = 500.
            return new Vector2(Screen.width / 2f + (p.x + side * 0.5f) * pixelsPerUnit, Screen.height / 2f + p.y * pixelsPerUnit);
        }
    }

    public static Football FootballScene()
    {
        var scene = new Football();
        scene.camera = new GameObject("Main Camera", typeof(Camera)).GetComponent<Camera>();
        // Tagged MainCamera so that Camera.main returns it.
        scene.camera.tag = "MainCamera";
        scene.camera.transform.position = new Vector3(0, 0, -10);
        // ScoreManager's references and its _secondsBetweenAds are set while its object is off;
        // switching it on afterwards runs its Awake with them in place.
        scene.score = Inactive<ScoreManager>("ScoreManager");
        scene.score.scoreTxt = Child<TextMeshProUGUI>(scene.score.gameObject, "Score");
        Host.Set(scene.score, "InstructionText", Child<Image>(scene.score.gameObject, "Instructions"));
        Host.Set(scene.score, "TapText", Child(scene.score.gameObject, "TapText"));
        Host.Set(scene.score, "_secondsBetweenAds", 30f);
        scene.score.gameObject.SetActive(true);
        var ball = new GameObject("Ball", typeof(SphereCollider), typeof(Rigidbody));
        ball.tag = "Ball";
        ball.GetComponent<Rigidbody>().mass = 20f;
        scene.ball = ball.AddComponent<BallControl>();
        scene.ball.scoreManager = scene.score;
        scene.floor = new GameObject("Floor");
        // The floor gets only its tag and no collider; the example delivers floor contact itself
        // with a message naming this object.
        scene.floor.tag = Constants.Tags.floor;
        Host.Frame();
        return scene;
    }

    public class Clicker
    {
        public ProgressController progress;
        public ProgressBar bar;
        public Button tapButton;
        public GeneratorMaker maker;
        public IntVar uploaded;
        public FloatVar views;
        public List<VideoData> videos = new List<VideoData>();

        /// <summary>
        /// GeneratorMaker.Start makes one child per list entry, in list order, so child index i is
        /// the row for videos[i].
        /// </summary>
        public ViewGenerator Generator(int index) => maker.transform.GetChild(index).GetComponent<ViewGenerator>();
        public TextMeshProUGUI Text(int index, string child) => maker.transform.GetChild(index).Find(child).GetComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// Tick time and both multiplier settings are the same for every info made here; the subscriber
    /// requirement is 0 unless given.
    /// </summary>
    public static ViewGeneratorInfo Info(double baseCost, double growth, double production, int subscribersNeeded = 0)
    {
        var info = Asset<ViewGeneratorInfo>("Info");
        info.baseCost = baseCost;
        info.rateOfGrowth = growth;
        info.baseProduction = production;
        info.tickTime = 1f;
        info.MultiplierAtLevel = 25;
        info.StaticMultiplierValue = 2f;
        info.SubscribersNeededToUnlock = subscribersNeeded;
        return info;
    }

    /// <summary>The clicker with one tap button, a progress bar and a shop row per video.</summary>
    public static Clicker ClickerScene(params (string name, ViewGeneratorInfo info)[] videos)
    {
        var scene = new Clicker { uploaded = Asset<IntVar>("NumberUploaded"), views = Asset<FloatVar>("Views") };
        // Every controller goes on this one object while it is off, so their Awakes run together
        // once all serialized fields are set, at the SetActive(true) below.
        var core = new GameObject("Controllers");
        core.SetActive(false);
        core.AddComponent<CurrencyController>();
        core.AddComponent<SubscriberController>();
        core.AddComponent<MultiplierController>();
        core.AddComponent<AchievementSpawner>();
        Host.Set(core.AddComponent<ViewController>(), "_views", scene.views);
        // The prefab needs a TextMeshProUGUI, since PlusValueCanvas.SpawnNumber reads one from
        // each copy it makes.
        var plus = Host.Prefab("PlusNumber");
        plus.AddComponent<TextMeshProUGUI>();
        Host.Set(core.AddComponent<PlusValueCanvas>(), "_numberPrefab", plus);
        var tickers = new List<TickerAlt>();
        // Each video gets its own level variable and a ticker under the controllers object, fed
        // the same info and level as the video entry.
        foreach (var (name, info) in videos)
        {
            var video = new VideoData { genLvl = Asset<IntVar>(name + " level"), genName = name, genInfo = info };
            scene.videos.Add(video);
            var ticker = Child<TickerAlt>(core, name + " ticker");
            Host.Set(ticker, "generatorInfo", info);
            Host.Set(ticker, "generatorLevel", video.genLvl);
            ticker.TickValue = info.tickTime;
            tickers.Add(ticker);
        }
        scene.progress = core.AddComponent<ProgressController>();
        // Tickers are listed in the same order as videos.
        Host.Set(scene.progress, "Generators", tickers);
        Host.Set(scene.progress, "videoInfo", Info(10, 1.5, 100));
        Host.Set(scene.progress, "NumberUploaded", scene.uploaded);
        scene.bar = core.AddComponent<ProgressBar>();
        Host.Set(scene.bar, "barFill", Child<Image>(core, "BarFill"));
        Host.Set(scene.bar, "DisplayText", Child<TextMeshProUGUI>(core, "BarText"));
        core.SetActive(true);

        scene.tapButton = new GameObject("TapButton", typeof(Button), typeof(TapperButtonAlt)).GetComponent<Button>();
        // Kept off until its list and prefab are in place; generatorList.videoDataList is assigned
        // the scene's own List object, so both name the same entries.
        var maker = Inactive<GeneratorMaker>("Generators");
        maker.generatorList = Asset<VideoDataList>("Videos");
        maker.generatorList.videoDataList = scene.videos;
        Host.Set(maker, "_generatorPrefab", GeneratorPrefab());
        maker.gameObject.SetActive(true);
        scene.maker = maker;
        Host.Frame();
        return scene;
    }

    /// <summary>
    /// Builds the shop row template: a ViewGenerator whose serialized fields each point at a child
    /// of the prefab; Clicker.Text looks texts up by these child names.
    /// </summary>
    static GameObject GeneratorPrefab()
    {
        var prefab = Host.Prefab("Generator");
        var generator = prefab.AddComponent<ViewGenerator>();
        // Each of the five text fields gets a child text of the same name.
        foreach (var text in new[] { "PriceDisplay", "ViewsPerSec", "levelText", "TitleText", "subsCountText" })
        {
            Host.Set(generator, text, Child<TextMeshProUGUI>(prefab, text));
        }
        Host.Set(generator, "levelBanner", Child(prefab, "LevelBanner"));
        Host.Set(generator, "lockedImage", Child(prefab, "Locked"));
        Host.Set(generator, "ButtonIcon", Child<Image>(prefab, "ButtonIcon"));
        Host.Set(generator, "Thumbnail", Child<Image>(prefab, "Thumbnail"));
        Host.Set(generator, "PopUpbringer", Child<Button>(prefab, "PopUp"));
        Host.Set(generator, "faders", new List<CanvasGroup> { Child<CanvasGroup>(prefab, "Fader") });
        Host.Set(generator, "progressBarScript", Child<GeneratorProgressBar>(prefab, "ProgressBar"));
        Host.Set(generator, "audioSource", Child<AudioSource>(prefab, "Audio"));
        Host.Set(generator, "firstBuyAudioFeedback", Asset<AudioEvent>("FirstBuy"));
        return prefab;
    }
}
