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
        Vector3 laser = GameObject.Find("PoweredLaser").transform.position;
        Play.ShootAt(laser.x, laser.y, 12f);
        // The target scrolls in on screen (x under 16) and the run stops for the shot.
        Play.Until(() => GameObject.Find("Box") != null && GameObject.Find("Box").transform.position.x < 16f && !Play.Archer.running);
        Vector3 target = GameObject.Find("Box").transform.position;
        Play.ShootAt(target.x, target.y, 12f);
        Play.Until(() => !ArcherController.tutorial, 15f);

        Assert.False(PersistentData.instance.tutorial);
        Assert.False(Play.Saved().tutorial);
        Assert.Equal(3, Play.Archer.health);
        Assert.Equal(20, Play.Get<PauseGame>("UIManager").pJarCount);
        Play.Do("click UIManager MainMenu");
        EngineHost.Frame();
        Play.StartGame();
        Assert.False(ArcherController.tutorial);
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
        // A touch the system cancels ends the aim without a shot.
        Play.Do("touch 576 864");
        Play.Do("move 376 764");
        EngineHost.Touch(376f, 764f, TouchPhase.Canceled);
        EngineHost.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(2, Play.Archer.arrowCount);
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

/// <summary>Jobs 17 to 21: what comes at the archer and what it shoots.</summary>
public class ObstacleTests
{
    static PauseGame Pause { get { return Play.Get<PauseGame>("UIManager"); } }

    [Fact]
    public void ObstaclesSpawnByScoreScrollHurtAndGoAtTheEdge()
    {
        Play.Game(save => save.difficulty = 4);
        Play.Until(() => GameObject.Find("Mine(Clone)") != null, 3f);
        GameObject mine = GameObject.Find("Mine(Clone)");
        float x = mine.transform.position.x;
        Play.Run(0.2f);
        Assert.True(mine.transform.position.x < x);
        Play.Until(() => Play.Archer.health < 3, 5f);
        Play.Until(() => mine == null, 5f);
        Play.Until(() => GameObject.Find("FloatingLaser(Clone)") != null, 10f);
        Assert.True(Play.Points > 1500);

        // A powered laser and a target box that pass the archer go at the edge too.
        GameObject laser = Play.Spawn(s => s.poweredLaser, -10f, 6f);
        GameObject target = Play.Spawn(s => s.target, -10f, 5f);
        Play.Run(1f);
        Assert.True(laser == null);
        Assert.True(target == null);
    }

    [Fact]
    public void ABombersBombFallsOnTheArcherBelow()
    {
        Play.Game();
        // As the third boss sends it: from the right, at the speed the obstacles scroll.
        Play.Spawn(s => s.bomber, 6f, 5f).GetComponent<Rigidbody2D>().velocity = new Vector2(-8f, 0f);
        Play.Run(1.5f);

        Assert.Equal(2, Play.Archer.health);
    }

    [Fact]
    public void TargetsGiveGrowingBonusesDiamondsAndABouncingDiamond()
    {
        Play.Game();
        // Two boxes where an arrow launched at (12, 9) passes after 0.3 s and 0.6 s, as they scroll.
        Play.Spawn(s => s.target, 2.6f + 8f * 0.3f, 4.56f);
        Play.Spawn(s => s.target, 6.2f + 8f * 0.6f, 5.93f);
        float points = Play.Points;
        Play.Shoot(12f / 6f * 400f / 3f, 9f / 18f * 400f / 3f);
        Play.Run(0.8f);

        Assert.InRange(Play.Points - points, 3000f, 3250f);
        Assert.Equal(20, Pause.pJarCount);
        Assert.Contains("text BonusPoints: + 2500", Play.Screen);
        Assert.NotNull(GameObject.Find("Diamond(Clone)"));
        Assert.Contains("2_birds=100", Play.Log(() => Play.Do("click GameData ShowAchievements")));
    }

    [Fact]
    public void AJarGivesPointsAndDiamonds()
    {
        Play.Game();
        Play.Spawn(s => s.powerJar, 2f, 2.26f);
        float points = Play.Points;
        Play.Run(0.5f);

        Assert.InRange(Play.Points - points, 1000f, 1200f);
        Assert.Equal(15, Pause.pJarCount);
        Assert.Contains("text BonusPoints: + 1000", Play.Screen);
        Assert.True(AudioController.coin.isPlaying);
    }

    [Fact]
    public void PowerUpsHitByArrowsTakeEffect()
    {
        Play.Game();
        Image icon = Play.Get<Image>("TriArrows");
        SpriteRenderer bubble = GameObject.Find("ShieldBubble").GetComponent<SpriteRenderer>();

        Play.ShootPowerUp(s => s.shield);
        Assert.True(Play.Archer.shieldOn);
        Assert.True(bubble.enabled);
        Play.Spawn(s => s.obstacleJump, -1f, 2.26f);
        Play.Run(0.3f);
        Assert.Equal(3, Play.Archer.health);
        Play.Run(0.5f);
        Assert.False(Play.Archer.shieldOn);
        Assert.False(bubble.enabled);

        int diamonds = Pause.pJarCount;
        Play.ShootPowerUp(s => s.magnet);
        Assert.Equal(diamonds + 250, Pause.pJarCount);

        Play.ShootPowerUp(s => s.speedWarp);
        Assert.True(PowerUpController.warpSpeed);
        Play.Run(1f);
        Assert.Equal(10000f, Play.Get<Score>("Score").scorePerSec);
        // The foreground speeds up and slows down where it is, without jumping.
        Transform ground = GameObject.Find("Foreground").transform;
        float x = ground.position.x, step = 0f;
        for (int frame = 0; frame < 240; frame++)
        {
            EngineHost.Frame();
            step = System.Math.Max(step, Mathf.Repeat(x - ground.position.x, 20f));
            x = ground.position.x;
        }
        Assert.False(PowerUpController.warpSpeed);
        Assert.InRange(step, 0.6f, 0.7f);

        Play.ShootPowerUp(s => s.laserOff);
        GameObject laser = Play.Spawn(s => s.poweredLaser, 10f, 6f);
        Play.Run(0.1f);
        Assert.True(PowerUpController.lasersOff);
        Assert.False(laser.transform.FindChild("PoweredLaser").FindChild("Beam").GetComponent<Collider2D>().enabled);
        Play.Survive(8f);
        Assert.False(PowerUpController.lasersOff);

        Play.ShootPowerUp(s => s.triArrow);
        Assert.True(Play.Archer.triArrows);
        Assert.True(icon.enabled);
        int ammo = Play.Archer.arrowCount;
        int arrows = Object.FindObjectsOfType<CreateArrowAtImpact>().Length;
        Play.Do("hold Jump");
        Play.Do("let Jump");
        Assert.Equal(ammo, Play.Archer.arrowCount);
        Assert.Equal(arrows + 3, Object.FindObjectsOfType<CreateArrowAtImpact>().Length);
        Play.Survive(10f);
        Assert.False(Play.Archer.triArrows);
        Assert.False(icon.enabled);
    }

    [Fact]
    public void AHitCostsAHeartThatComesBackLater()
    {
        Play.Game();
        Play.Spawn(s => s.obstacleJump, -1f, 2.26f);
        Play.Run(0.1f);
        Assert.Equal(2, Play.Archer.health);
        Assert.False(Play.Get<Image>("Heart3").enabled);
        Assert.True(Play.Archer.noHit);
        Play.Run(1f);
        Assert.False(Play.Archer.noHit);
        Assert.True(Play.Archer.archerSprite.enabled);
        Play.Survive(8.5f);
        Assert.Equal(2, Play.Archer.health);
        Play.Survive(0.5f);

        Assert.Equal(3, Play.Archer.health);
        Assert.True(Play.Get<Image>("Heart3").enabled);
    }
}
