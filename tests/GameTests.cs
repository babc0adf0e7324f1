using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 12 to 28: the game scene.</summary>
public class GameTests
{
    static bool Shown(string name) { return GameObject.Find(name).GetComponent<Image>().enabled; }

    [Fact]
    public void TheFirstRunPlaysTheTutorialAndSavesItDone()
    {
        Play.Boot();
        Play.StartGame();
        Assert.True(ArcherController.tutorial);
        Play.Until(() => Play.Get<BoxCollider2D>("JumpCheck").enabled);
        Play.Jump(0.3f);
        Play.Until(() => Time.timeScale == 0f && Play.Get<Image>("Jump").raycastTarget);
        Play.Jump(0.3f);
        Play.Until(() => GameObject.Find("Gate(Clone)") != null && Time.timeScale == 0f);
        Play.Jump(0.3f);
        Play.Until(() => !Play.Archer.running);
        Play.ShootAt(5f, 6f, 12f);
        Play.Until(() => GameObject.Find("Box") != null && !Play.Archer.running);
        Vector3 target = GameObject.Find("Box").transform.position;
        Play.ShootAt(target.x, target.y, 12f);
        Play.Until(() => !ArcherController.tutorial, 15f);

        Assert.False(PersistentData.instance.tutorial);
        Assert.False(Play.Saved().tutorial);
        Assert.Equal(3, Play.Archer.health);
        Assert.Equal(15, Play.Get<PauseGame>("UIManager").pJarCount);
        Play.Until(() => Play.Get<PauseGame>("UIManager").pJarCount == 20, 4f);
    }

    [Fact]
    public void ScoreGrowsWithTheDifficultyAndShows()
    {
        Play.Game(save => save.difficulty = 1);
        float before = Play.Points;

        Play.Run(2f);

        Assert.Equal(1000f, Play.Points - before, 0);
        string screen = Play.Screen;
        Assert.Contains("text LiveScore: " + (int)Play.Points, screen);
        Assert.Contains("text HighScoreText: " + (int)Play.Points, screen);
        Assert.Contains("text Multiplier: 0", screen);
    }

    [Fact]
    public void TheJumpButtonLiftsTheArcherWhileHeldAndLandingRaisesDust()
    {
        Play.Game();
        Play.Do("click Player JumpButtonDown true");
        Play.Run(0.15f);
        float held = Play.Archer.transform.position.y;
        Play.Run(0.5f);
        float top = Play.Archer.transform.position.y;
        Play.Do("click Player JumpButtonDown false");
        Play.Until(() => GameObject.Find("DustCloud(Clone)") != null, 2f);

        Assert.True(held > 3f);
        Assert.True(top > 5f && top < 7f);
        Assert.Equal(2.3f, Play.Archer.transform.position.y, 1);
        Assert.True(AudioController.land.isPlaying);
    }

    [Fact]
    public void ADragFromTheCircleFiresWithItsForce()
    {
        Play.Game();
        Play.Do("touch 576 864");
        Assert.Equal(0.3f, Time.timeScale, 3);
        Play.Do("move 376 764");
        Assert.True(GameObject.Find("Dot(Clone)").GetComponent<Renderer>().enabled);
        Play.Do("lift");

        Rigidbody2D arrow = Play.Get<Rigidbody2D>("Arrow(Clone)");
        Assert.Equal(9f, arrow.velocity.x, 1);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(2, Play.Archer.arrowCount);
        Assert.False(Shown("ArrowCount3"));
        Play.Do("hold Jump");
        Play.Do("let Jump");
        Assert.Equal(1, Play.Archer.arrowCount);
        Assert.Equal(12f, Object.FindObjectsOfType<CreateArrowAtImpact>().Last().GetComponent<Rigidbody2D>().velocity.x, 1);
        Play.Until(() => Play.Archer.arrowCount == 3, 6f);
        Assert.True(Shown("ArrowCount3"));
        Assert.NotNull(GameObject.Find("StuckArrow(Clone)"));
    }

    [Fact]
    public void TheSlowMotionMeterDrainsWarnsAndRefills()
    {
        Play.Game(save => save.difficulty = 3);
        Play.Do("hold Jump");
        Play.Run(1f);
        Assert.InRange(Play.Archer.freezeTime, 25f, 26f);
        Assert.Equal(0.85f, Play.Archer.songAlive.pitch, 2);
        Play.Until(() => Play.Archer.freezeTime < 1f);
        SpriteRenderer screen = Play.Get<SpriteRenderer>("EffectScreen");
        float alpha = screen.color.a;
        Play.Run(0.1f);
        Assert.NotEqual(alpha, screen.color.a);
        Play.Until(() => Play.Archer.freezeTime == 0f, 1f);
        Assert.Equal(1f, Time.timeScale);
        Play.Do("let Jump");
        Play.Until(() => Play.Archer.freezeTime >= 5f, 1f);

        Assert.Equal(1f, Play.Archer.songAlive.pitch);
        Assert.True(Play.Get<Slider>("Time").value >= 5f);
    }
}
