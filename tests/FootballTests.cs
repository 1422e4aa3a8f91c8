using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FootballTests : WorldTest
{
    [Fact]
    public void KeepingTheBallUpScoresAndTheFloorSavesTheHighScore()
    {
        var scene = Scenes.FootballScene();
        var body = scene.ball.GetComponent<Rigidbody>();
        Assert.False(body.useGravity);
        Host.Press(scene.BallOnScreen(-0.5f));
        Host.Release();
        Assert.True(body.useGravity);
        Assert.True(body.velocity.y > 0 && body.velocity.x > 0);
        Assert.Equal("1", scene.score.scoreTxt.text);
        scene.ball.gameObject.SendMessage("OnCollisionEnter", new Collision(scene.floor));
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.PrefKeys.Ints.FootballHighScore));
        Assert.Equal("Leaderboard", SceneManager.GetActiveScene().name);
    }
}
