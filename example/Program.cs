// The example start: plays one of two scenes of the game through the engine stand-in and prints what
// the game shows. Usage: dotnet run --project example -- football|clicker
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Picks the scene from the first argument. No argument counts as an empty name, which matches
/// neither scene, so the usage line prints and 2 is returned instead of the 0 returned after a
/// scene plays.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "";
        if (scene == "football") { Football(); return 0; }
        if (scene == "clicker") { Clicker(); return 0; }
        Console.WriteLine("usage: Example football|clicker");
        return 2;
    }

    static void Football()
    {
        Host.Reset("Football");
        var scene = Scenes.FootballScene();
        // Each of the three taps lands a quarter unit left of the ball's centre, since
        // BallOnScreen moves by half of side, and the line after shows the score text and where
        // the ball now is.
        for (int i = 0; i < 3; i++)
        {
            Host.Press(scene.BallOnScreen(-0.5f));
            Host.Release();
            Console.WriteLine($"tap on the ball: score {scene.score.scoreTxt.text}, ball at {scene.ball.transform.position}");
        }
        // Side 3 puts the press 1.5 units right of the centre, to show the score after a tap
        // beside the ball.
        Host.Press(scene.BallOnScreen(3f));
        Host.Release();
        Console.WriteLine($"tap beside the ball: score {scene.score.Score}");
        // The floor contact is delivered as an OnCollisionEnter message carrying the floor object,
        // followed by a frame, before the score, saved high score and scene name are read.
        scene.ball.gameObject.SendMessage("OnCollisionEnter", new Collision(scene.floor));
        Host.Frame();
        Console.WriteLine($"the ball hits the floor: score {scene.score.Score}, high score {PlayerPrefs.GetInt(Constants.PrefKeys.Ints.FootballHighScore)}, scene {SceneManager.GetActiveScene().name}");
    }

    static void Clicker()
    {
        Host.Reset("Clicker");
        var scene = Scenes.ClickerScene(("Unboxing", Scenes.Info(10, 1.07, 5)), ("Vlog", Scenes.Info(100, 1.1, 20)));
        for (int i = 0; i < 15; i++) { scene.tapButton.OnPointerClick(new PointerEventData()); }
        Console.WriteLine($"15 taps: progress {Text(scene)}, videos uploaded {scene.uploaded.Value}");
        CurrencyController.instance.AddCurrency(50);
        scene.Generator(0).BuyGenerator();
        Console.WriteLine($"bought '{scene.videos[0].genName}': level {scene.videos[0].genLvl.Value}, currency {CurrencyController.instance.CurrencyValue:0.##}");
        Host.Run(10);
        Console.WriteLine($"after 10 seconds: progress {Text(scene)}, videos uploaded {scene.uploaded.Value}, views {scene.views.DValue}, currency {CurrencyController.instance.CurrencyValue:0.##}, level {scene.videos[0].genLvl.Value}");
    }

    static string Text(Scenes.Clicker scene) => scene.bar.transform.Find("BarText").GetComponent<TMPro.TextMeshProUGUI>().text;
}
