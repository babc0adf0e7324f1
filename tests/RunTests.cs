/*
 * Xunit facts that play through the later stages of a run: death and its revive routes, pause and
 * resume, buying a boss-level retry with diamonds, boss fights, area changes after bosses, moving
 * scenery and quitting. They drive the game through the Play helper and single EngineHost.Frame
 * steps. KillBoss and FifthBossRises script play over many frames, reading object positions each
 * frame to decide when to shoot or jump. Panel reads a menu panel's anchored x, which in these
 * facts is 0 when the panel is shown and 1000 when it is slid away.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 22 to 28: death, pause, retry, bosses, areas, scenery and quitting.</summary>
public class RunTests
{
    /// <summary>
    /// PauseGame on UIManager, which holds the paused flag and the live diamond count in pJarCount.
    /// </summary>
    static PauseGame Pause { get { return Play.Get<PauseGame>("UIManager"); } }

    static float Panel(string name) { return Play.Get<RectTransform>(name).anchoredPosition.x; }

    [Fact]
    public void DeathOffersRevivesThenSavesAndShowsTheDeathMenu()
    {
        Play.Game(save => save.diaCount = 1500);
        Play.Until(() => Play.Archer.dead, 20f);
        Assert.Equal(0f, Panel("ContinuePanel"));
        // A diamond revive costs 1000 diamonds, taken from pJarCount and saved at once, and it
        // brings health back to 3.
        int diamonds = Pause.pJarCount;
        Play.Do("click Player ContinueMenuDiam");
        Assert.False(Play.Archer.dead);
        Assert.Equal(3, Play.Archer.health);
        Assert.Equal(diamonds - 1000, Pause.pJarCount);
        Assert.Equal(diamonds - 1000, Play.Saved().diaCount);
        Assert.Equal(1000f, Panel("ContinuePanel"));
        Play.Run(3.5f);

        // The second death leaves 500 diamonds, too few for a diamond revive, so a popup appears
        // and the ad revive is used instead.
        Play.Until(() => Play.Archer.dead, 20f);
        Play.Do("click Player ContinueMenuDiam");
        Assert.Contains("text PopUpMessage: Not enough diamonds!", Play.Screen);
        Play.Do("click PopUpManager Close");
        Play.Do("click Player ContinueMenuAd");
        Assert.False(Play.Archer.dead);
        Play.Run(3.5f);
        // After the third revive, the fourth death offers no continue panel: within 0.3 s the high
        // score is saved and the death menu shows with a quote.
        Play.Until(() => Play.Archer.dead, 20f);
        Play.Do("click Player ContinueMenuAd");
        Play.Run(3.5f);
        Play.Until(() => Play.Archer.dead, 20f);
        Play.Run(0.3f);

        Assert.Equal(3, Play.Archer.revived);
        Assert.Equal(1000f, Panel("ContinuePanel"));
        Assert.Equal(Play.Points, Play.Saved().highScore[0]);
        Assert.NotEqual("", Play.Get<Text>("TxtBubTxt").text);
        Assert.Equal("show_menu", Play.Get<Animator>("SettingsMenu").currentState);
    }

    [Fact]
    public void PauseShowsAQuoteAndResumesAfterACountdown()
    {
        Play.Game();
        // Pausing stops time at 0 and fills the quote bubble, and the menu's show animation starts
        // within 0.2 s.
        Play.Do("click UIManager GameToPause");
        Assert.True(Pause.paused);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotEqual("", Play.Get<Text>("TxtBubTxt").text);
        Play.Run(0.2f);
        Assert.Contains("anim SettingsMenu: show_menu", Play.Screen);
        // The keyboard's jump button neither starts time nor shoots while paused.
        Play.Do("hold Jump");
        Play.Do("let Jump");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(3, Play.Archer.arrowCount);

        // Unpausing runs a countdown: time is still at 0 after 2.5 s and back at 1 by 3.3 s.
        Play.Do("click UIManager GameToPause");
        Play.Run(2.5f);
        Assert.Equal(0f, Time.timeScale);
        Play.Run(0.8f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Pause.paused);
        Assert.Contains("anim SettingsMenu: hide_menu", Play.Screen);

        // The app goes to the background and comes back: still paused, the score stopped.
        Play.Do("background");
        Play.Do("foreground");
        float points = Play.Points;
        Play.Run(1f);
        Assert.True(Pause.paused);
        Assert.Equal(points, Play.Points);
        Assert.Contains("anim SettingsMenu: show_menu", Play.Screen);
    }

    [Fact]
    public void RetryCostsTheBossLevelInDiamondsAndTheMenuSavesThem()
    {
        // At boss level 2 a retry costs 200 diamonds. With 150 the popup offers more diamonds, and
        // answering true adds 100, giving 250.
        Play.Game(save => { save.bossLvlSelect = 2; save.diaCount = 150; });
        Play.Do("click UIManager Retry");
        Assert.Contains("you need 200", Play.Screen);
        Play.Do("click PopUpManager Answer true");
        Assert.Equal(250, Pause.pJarCount);

        // The second retry takes 200 of the 250, and the remaining 50 is saved.
        Play.Do("click UIManager Retry");
        EngineHost.Frame();
        Assert.Equal(50, Pause.pJarCount);
        Assert.Equal(50, Play.Saved().diaCount);
        Play.Run(1.5f);
        // A jar picked up in this game adds 5 diamonds, and the menu shows and saves 55.
        Play.Spawn(s => s.powerJar, -1f, 2.26f);
        Play.Run(0.3f);
        // Points are cut to a whole number because the menu's high score text is compared as one.
        int points = (int)Play.Points;
        Play.Do("click UIManager MainMenu");
        EngineHost.Frame();

        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(55, Play.Saved().diaCount);
        Assert.Contains("text Diamonds: x55", Play.Screen);
        Assert.Contains("text HighScore: " + points, Play.Screen);
    }

    /// <summary>A game at the given boss level played until the boss is dead: its body when visible, its drone when out.</summary>
    static void KillBoss(int level = 1)
    {
        // Waits up to 1 s for the clone of the given level's boss.
        Play.Until(() => GameObject.Find("BossLevel" + level + "(Clone)") != null, 1f);
        GameObject boss = GameObject.Find("BossLevel" + level + "(Clone)");
        Vector3 drone = new Vector3();
        bool tracked = false;
        float wait = 0f;
        // The loop is capped at two minutes of 60 fps frames and ends once the boss object is
        // destroyed, which Unity's null comparison reports as null.
        for (int frame = 0; frame < 120 * 60 && boss != null; frame++)
        {
            GameObject flying = GameObject.Find("Drone(Clone)");
            Vector3 seen = flying != null ? flying.transform.position : new Vector3();
            // wait counts down by one frame's time and spaces the shots: 0.3 s after a shot at the
            // body, 0.5 s after a shot at the drone.
            wait -= 1f / 60f;
            // Deaths mid-fight are revived with diamonds, so callers start with a large diamond
            // count.
            if (Play.Archer.dead)
            {
                Play.Do("click Player ContinueMenuDiam");
                Play.Run(3.5f);
            }
            else if (wait <= 0f && Play.Archer.arrowCount > 0 && Play.Archer.transform.position.y < 2.4f)
            {
                BossLevel1Script script = boss.GetComponent<BossLevel1Script>();
                // hidden is static on BossLevel1Script, and the component is read from whichever
                // level's boss is being fought.
                if (!BossLevel1Script.hidden && !script.hit)
                {
                    Play.ShootAt(boss.transform.position.x, boss.transform.position.y, 18f);
                    wait = 0.3f;
                }
                else if (flying != null && tracked)
                {
                    // The drone's velocity is its frame-to-frame change times 60. t is the flight
                    // time of an 18-unit-per-second arrow from x -1, and the aim leads the drone
                    // by that time. For example, a drone at x 8 moving -3 per second gives t = 0.5
                    // and an aim at x 6.5.
                    Vector3 speed = (seen - drone) * 60f;
                    float t = (seen.x + 1f) / 18f;
                    Play.ShootAt(seen.x + speed.x * t, seen.y + speed.y * t, 18f);
                    wait = 0.5f;
                }
            }
            // Stores this frame's drone position. tracked is false on the first frame a drone
            // appears, so no velocity is taken from a position recorded when no drone existed.
            drone = seen;
            tracked = flying != null;
            EngineHost.Frame();
        }
        Assert.True(boss == null, "the boss lives");
    }

    [Fact]
    public void ABossRollsInFightsAndDiesIntoTheNextLevel()
    {
        Play.Game(save => { save.bossLvlSelect = 1; save.diaCount = 100000; });
        Play.Run(0.2f);
        // Right after the start, a boss exists and the warning animator plays WarningAlert.
        Assert.True(Play.Archer.bossExists);
        Assert.True(Play.Get<Animator>("Warning").enabled);
        Assert.Equal("WarningAlert", Play.Get<Animator>("Warning").currentState);

        KillBoss();
        Play.Run(0.1f);

        // Killing boss 1 moves on to boss level 2, records level 1 as reached, keeps the run going
        // at full health and logs the achievement with 100.
        Assert.False(Play.Archer.bossExists);
        Assert.Equal(2, Play.Archer.currentBossLevel);
        Assert.Equal(1, Play.Saved().bossLvlReached[0]);
        Assert.True(Play.Archer.running);
        Assert.Equal(3, Play.Archer.health);
        Assert.Contains("ACHIEVEMENT_ID_PLACEHOLDER=100", Play.Log(() => Play.Do("click GameData ShowAchievements")));
    }

    /// <summary>A game started from boss 5 in the menu, up to the boss rising for its alternate attack.</summary>
    static void FifthBossRises()
    {
        // After level 5 is reached in the save, SendRank on Boss5 in the menu makes the started
        // game bring in boss 5.
        Play.Boot(save => save.bossLvlReached[0] = 5);
        Play.Do("click Boss5 SendRank");
        Play.StartGame();
        GameObject boss = GameObject.Find("BossLevel5(Clone)");
        Play.Until(() => boss.transform.position.y > 6f, 10f);
    }

    /// <summary>
    /// Every CreateExplosion in the scene, treated here as the boss's stream of bullets.
    /// </summary>
    static CreateExplosion[] Bullets { get { return Object.FindObjectsOfType<CreateExplosion>(); } }

    [Fact]
    public void TheFifthBossFiresAStreamWhoseGapTheArcherCanKeepTo()
    {
        // Standing, the archer is hit by the stream below the gap before the boss's missile wall comes.
        FifthBossRises();
        Play.Until(() => Play.Archer.health < 3, 2.7f);

        // The same attack again, jumping each low bullet as it comes: the archer is in the gap.
        FifthBossRises();
        // reached keeps the lowest bullet x seen. DefaultIfEmpty keeps the previous value on
        // frames with no bullets, so Min does not throw.
        float reached = float.MaxValue;
        for (int frame = 0; frame < 2.7f * 60; frame++)
        {
            float x = Play.Archer.transform.position.x;
            // Jump is held while any low bullet, below y 3.4, is between 1 and 2.5 units ahead of
            // the archer.
            Play.Archer.JumpButtonDown(Bullets.Any(b => b.transform.position.y < 3.4f && b.transform.position.x - x > 1f && b.transform.position.x - x < 2.5f));
            reached = Bullets.Select(b => b.transform.position.x).DefaultIfEmpty(reached).Min();
            EngineHost.Frame();
        }
        Play.Archer.JumpButtonDown(false);

        // Bullets passed behind the archer with no damage taken, and none remain 2 s later.
        Assert.True(reached < Play.Archer.transform.position.x);
        Assert.Equal(3, Play.Archer.health);
        Play.Run(2f);
        Assert.Empty(Bullets);
    }

    /// <summary>
    /// Name of the sprite on the Foreground's Tile1, which tells which area's scenery is showing.
    /// </summary>
    static string Tile { get { return GameObject.Find("Foreground").transform.FindChild("Tile1").GetComponent<SpriteRenderer>().sprite.name; } }

    [Fact]
    public void AfterEachBossTheAreaChangesItsSpritesTextColoursAndHaze()
    {
        Play.Game(save => { save.difficulty = 4; save.bossLvlSelect = 1; save.diaCount = 100000; });
        KillBoss();

        // After boss 1 the area is 1: desert tiles, the High palette on the score text and no snow
        // haze.
        Assert.Equal(1, ArcherController.currentArea);
        Assert.Equal("Desert", Tile);
        Assert.Equal(SpritePaletteSetter.High, Play.Get<Text>("LiveScore").color);
        Assert.False(Play.Get<SpriteRenderer>("SnowHaze").enabled);

        // Two warps take the score past the second boss's threshold.
        Play.ShootPowerUp(s => s.speedWarp);
        Play.Until(() => !PowerUpController.warpSpeed, 6f);
        Play.ShootPowerUp(s => s.speedWarp);
        Play.Until(() => GameObject.Find("BossLevel2(Clone)") != null, 6f);
        KillBoss(2);

        // After boss 2 the area is 2, with snow tiles and the snow haze fading in.
        Assert.Equal(2, ArcherController.currentArea);
        Assert.Equal("Snow", Tile);
        Assert.True(Play.Get<SpriteRenderer>("SnowHaze").enabled);
        Assert.Equal("HazeIn", Play.Get<Animator>("SnowHaze").currentState);
    }

    [Fact]
    public void SceneryMovesFadesAndShakes()
    {
        Play.Game();
        // Within a second, clouds and area props spawn, the cloud layer scrolls left and the
        // butterfly moves vertically.
        Vector3 layer = GameObject.Find("CloudLayer1").transform.position;
        Vector3 butterfly = GameObject.Find("Butterfly").transform.position;
        Play.Run(1f);
        Assert.NotNull(GameObject.Find("Cloud(Clone)"));
        Assert.NotNull(GameObject.Find("Area1Prop(Clone)"));
        Assert.True(GameObject.Find("CloudLayer1").transform.position.x < layer.x);
        Assert.NotEqual(butterfly.y, GameObject.Find("Butterfly").transform.position.y);

        // Night falls after a minute of play and lifts after the next; aiming's slow motion slows
        // the clock a little.
        Animator night = Play.Get<Animator>("NightSky");
        Play.Survive(55f);
        // At 55 s no night state has started. By 65 s night fades in as the day backdrop fades
        // away, and 70 s later both reverse.
        Assert.Null(night.currentState);
        Play.Survive(10f);
        Assert.True(Play.Get<SpriteRenderer>("NightSky").enabled);
        Assert.Equal("NightFadeIn", night.currentState);
        Assert.Equal("FadeAwayBack", Play.Get<Animator>("DayBack").currentState);
        Play.Survive(70f);
        Assert.Equal("NightFadeOut", night.currentState);
        Assert.Equal("FadeInBack", Play.Get<Animator>("DayBack").currentState);

        Transform camera = GameObject.Find("PlayerCamera").transform;
        // An obstacle hit shakes the camera off its resting y of 5.625, and it settles back within
        // 0.35 s.
        Play.Spawn(s => s.obstacleJump, -1f, 2.26f);
        Play.Run(0.05f);
        Assert.NotEqual(5.625f, camera.position.y);
        Play.Run(0.3f);
        Assert.Equal(5.625f, camera.position.y, 3);
    }

    [Fact]
    public void EscapeSavesAndQuitsAndExitQuits()
    {
        Play.Boot();
        // Muting music and then pressing Escape saves the mute setting and requests quit. On a
        // fresh boot, clicking Exit requests quit too.
        Play.Do("click GameData MusicMute");
        Play.Do("hold Escape");

        Assert.True(EngineHost.QuitRequested);
        Assert.True(Play.Saved().musicMuted);
        Play.Boot();
        Play.Do("click Exit OnMouseDown");
        Assert.True(EngineHost.QuitRequested);
    }
}
