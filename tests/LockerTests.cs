/*
 * Checks the locker screen's layout as it moves between its stats and customise states. Locker
 * adds the PlayerSceneStateChecker whose static instance drives SetState, then builds a
 * PlayerSceneSetter with its UI parts as children and its backdrop transforms as separate objects.
 * Stats sits at background x 100 and customise at 500. A part that has children counts as visible
 * when its first child is active.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static FightTests;
using static PlayerSceneStateChecker;

public class LockerTests : WorldTest
{
    /// <summary>
    /// These are the expected Layout strings once each state has settled, listed in the setter's
    /// child order.
    /// </summary>
    const string Stats = "100 bottomBar legendSkinButton BoxtuberLogo BoxtuberLogoiPX FightUI FightButton";
    const string Customise =
        "500 bottomBar freeLootBoxButton legendSkinButton BoxtuberLogo BoxtuberLogoiPX Mat CustomiseUI CustomiseButton";

    static void Locker()
    {
        Add<PlayerSceneStateChecker>("Checker");
        var s = Scenes.Inactive<PlayerSceneSetter>("Locker");
        foreach (var f in new[] { "bottomBar", "doneButton", "freeLootBoxButton", "legendSkinButton", "BoxtuberLogo",
            "BoxtuberLogoiPX", "CustomiseTitle", "CustomiseTitleiPX", "FightUI", "Mat" })
            Host.Set(s, f, Scenes.Child(s.gameObject, f));
        Host.Set(s, "CustomiseUI", Scenes.Child<AnimationSequencer>(s.gameObject, "CustomiseUI").gameObject);
        foreach (var f in new[] { "FightButton", "CustomiseButton" })
        {
            var button = Scenes.Child<BottomBarLoadSceneButton>(s.gameObject, f);
            Set(s, f, Set(button, "_selected", Scenes.Child(button.gameObject, "Selected")));
        }
        foreach (var f in new[] { "backWall", "floor", "brickTex", "backgroundObjects" })
            Host.Set(s, f, new GameObject(f, typeof(RectTransform)).transform);
        Set(s, "statsTextCoord", new Vector2(100, 0), "customiseTextCoords", new Vector2(500, 0)).gameObject.SetActive(true);
        Host.Frame();
    }

    // background x, then the parts on show (a bottom bar button when selected)
    static string Layout()
    {
        var locker = GameObject.Find("Locker").transform;
        var x = (int)GameObject.Find("backWall").GetComponent<RectTransform>().anchoredPosition.x;
        return x + " " + string.Join(" ", Enumerable.Range(0, locker.childCount).Select(locker.GetChild)
            .Where(t => (t.childCount > 0 ? t.GetChild(0) : t).gameObject.activeSelf).Select(t => t.name));
    }

    [Fact]
    public void FirstLaunchCustomisesAndSetStateSlides()
    {
        Locker();
        // On first launch the firstLoad key is written and the locker opens in customise, showing
        // the done button and the customise titles in place of the bottom bar.
        Assert.True(PlayerPrefs.HasKey("firstLoad"));
        Assert.Equal("500 doneButton legendSkinButton CustomiseTitle CustomiseTitleiPX Mat CustomiseUI CustomiseButton",
            Layout());
        // Choosing stats saves state 0. A quarter second in, the background is at 300, midway
        // between 500 and 100, and another half second completes the slide.
        instance.SetState(PlayerSceneStates.stats);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerSceneState"));
        Host.Frame(0.25f);
        Assert.StartsWith("300 ", Layout());
        Host.Run(0.5f);
        Assert.Equal(Stats, Layout());
        instance.SetState(PlayerSceneStates.customise);
        Host.Run(0.6f);
        Assert.Equal(Customise, Layout());
    }

    [Fact]
    public void LaterLaunchInStatsAndReloadKeepsState()
    {
        PlayerPrefsX.SetBool("firstLoad", false);
        PlayerPrefs.SetInt("PlayerSceneState", 1);
        Locker();
        Assert.Equal(Stats, Layout());
        // The customise choice survives reloading the Player scene and rebuilding the locker.
        instance.SetState(PlayerSceneStates.customise);
        SceneManager.LoadScene("Player");
        Host.Frame();
        Locker();
        Assert.Equal(Customise, Layout());
    }

    /// <summary>
    /// Stores a UnityEvent with one listener in the named field, so the button invokes call when
    /// its pointer handler fires.
    /// </summary>
    static T Event<T>(T button, string field, UnityAction call)
    {
        var e = new UnityEvent();
        e.AddListener(call);
        return Set(button, field, e);
    }

    [Fact]
    public void PickHighlightPointerButtonsAndUrl()
    {
        var on = new Sprite();
        var picks = Set(Add<PickStateManager>("Picks"), "_active", on);
        var a = Scenes.Child<Image>(picks.gameObject, "A");
        var b = Scenes.Child<Image>(picks.gameObject, "B");
        var down = Set(Add<OnPointerDownBtn>("Down"), "_shrinkOnPress", true);
        Event(down, "OnPointerDownEvents", () => picks.OnSelected(a.gameObject));
        // Pressing the shrinking button scales it to 0.9 and, through its event, picks A, which
        // grows to 1.2 and takes the active sprite. Picking B then restores A's scale and clears
        // its sprite.
        down.OnPointerDown(null);
        Assert.Equal((0.9f, 1.2f, on), (down.transform.localScale.x, a.transform.localScale.x, a.sprite));
        down.OnPointerUp(null);
        picks.OnSelected(b.gameObject);
        Assert.Equal((1f, 1f, 1.2f), (down.transform.localScale.x, a.transform.localScale.x, b.transform.localScale.x));
        Assert.Equal(new[] { null, on }, new[] { a.sprite, b.sprite });
        // The link opens its URL on pointer up, and Host records the address it was asked to open.
        var link = Set(Add<OpenUrl>("Link"), "URL", "https://example.com");
        Event(link.gameObject.AddComponent<OnPointerUpBtn>(), "OnPointerUpEvents", link.Open).OnPointerUp(null);
        Assert.Equal("https://example.com", Host.OpenedUrl);
    }

    [Theory]
    [InlineData("Player", 8.5f)]
    [InlineData("QuickFightPicker", 2.55f)]
    [InlineData("Main", 5f)]
    public void StatCameraSizeCaptureAndShadow(string scene, float size)
    {
        // The scene decides the orthographic size. One capture renders the camera once, and
        // EnableShadow turns on the shadow under the fighter's Model.
        Host.Reset(scene);
        Add<IsIphoneX>("Device");
        var cam = Scenes.Inactive<StatCamScaler>("StatCam");
        cam.cam = Add<Camera>("Camera");
        cam.player = new GameObject("Fighter");
        var shadow = Scenes.Child(Scenes.Child(cam.player, "Model"), "Shadow");
        shadow.SetActive(false);
        cam.gameObject.SetActive(true);
        cam.CaptureImage();
        cam.EnableShadow();
        Assert.Equal((size, 1, true), (cam.cam.orthographicSize, cam.cam.renderCount, shadow.activeSelf));
    }
}
