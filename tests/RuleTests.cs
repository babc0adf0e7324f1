/*
 * Xunit facts that play whole games through the Play helper and check the game's numeric rules:
 * boss score thresholds, capped and clamped aim with difficulty-based slow motion, health
 * regeneration timing, retry and revive costs, menu rank labels and screen scaling. Each fact
 * starts with Play.Game or Play.Boot, which sets up saved data through a lambda. Simulated time
 * then advances through Play.Run, Play.Survive, Play.Until or EngineHost.Frame, and input goes in
 * as Play.Do command strings. The results are read back from scene objects found by name or from
 * Play.Saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the jobs rest on: thresholds, caps, costs and their other branches.</summary>
public class RuleTests
{
    /// <summary>
    /// Takes the last CreateArrowAtImpact in the scene as the arrow just fired and returns its body
    /// so the launch velocity can be checked.
    /// </summary>
    static Rigidbody2D LastArrow() { return Object.FindObjectsOfType<CreateArrowAtImpact>().Last().GetComponent<Rigidbody2D>(); }

    [Fact]
    public void BossesComeAtThresholdsFromTheSelectedLevel()
    {
        Play.Game();
        // With no boss level selected, the boss slider tops out at the first threshold of 100000,
        // and a fresh game starts with 1 to 500 points.
        Assert.Equal(100000f, Play.Get<Slider>("BossMap").maxValue);
        Assert.InRange(Play.Points, 1f, 500f);

        // Selecting boss level 1 starts the score at or above 100000, so boss 1 appears at once
        // and the slider moves on to the next threshold, 250000.
        Play.Game(save => save.bossLvlSelect = 1);
        Play.Run(0.1f);
        Assert.NotNull(GameObject.Find("BossLevel1(Clone)"));
        Assert.True(Play.Points >= 100000f);
        Assert.Equal(250000f, Play.Get<Slider>("BossMap").maxValue);
        Play.Run(1.5f);
        float points = Play.Points;
        // A power jar spawned at (-1, 2.26) adds exactly 750 points within 0.1 s, so the
        // difference is compared rather than the total.
        Play.Spawn(s => s.powerJar, -1f, 2.26f);
        Play.Run(0.1f);
        Assert.Equal(750f, Play.Points - points);
    }

    [Fact]
    public void AimIsCappedClampedAndSlowsTimeByDifficulty()
    {
        Play.Game(save => save.difficulty = 4);
        // On difficulty 4, a touch that starts aiming slows time to 0.6.
        Play.Do("touch 576 864");
        Assert.Equal(0.6f, Time.timeScale, 3);
        // Dragging far down-left and lifting fires at the speed caps, x 18 and y 27, not at a
        // speed scaled from the long drag.
        Play.Do("move -2000 -2000");
        Play.Do("lift");
        Assert.Equal(18f, LastArrow().velocity.x, 3);
        Assert.Equal(27f, LastArrow().velocity.y, 1);

        // A drag the other way is clamped to no horizontal speed and no upward speed.
        Play.Shoot(-300f, -300f);
        Assert.Equal(0f, LastArrow().velocity.x);
        Assert.True(LastArrow().velocity.y <= 0f);

        // Holding the keyboard Jump aims with time at 0.1. Releasing it fires the third arrow,
        // which empties the quiver.
        Play.Do("hold Jump");
        Assert.Equal(0.1f, Time.timeScale, 3);
        Play.Do("let Jump");
        Assert.Equal(0, Play.Archer.arrowCount);
        // With no arrows left, another Jump press adds no arrow object and canFire stays false.
        int arrows = Object.FindObjectsOfType<CreateArrowAtImpact>().Length;
        Play.Do("hold Jump");
        Play.Do("let Jump");
        Assert.Equal(arrows, Object.FindObjectsOfType<CreateArrowAtImpact>().Length);
        Assert.False(Play.Archer.canFire);
    }

    [Fact]
    public void HealthComesBackLaterOnHarderDifficulties()
    {
        // On difficulty 1, one obstacle hit takes the archer's health to 2.
        Play.Game(save => save.difficulty = 1);
        Play.Spawn(s => s.obstacleJump, -1f, 2.26f);
        Play.Run(0.1f);
        Assert.Equal(2, Play.Archer.health);
        // The lost health returns between 11.7 s and 12.1 s after the hit, so the two Survive
        // calls bracket that moment.
        Play.Survive(11.7f);
        Assert.Equal(2, Play.Archer.health);
        Play.Survive(0.4f);
        Assert.Equal(3, Play.Archer.health);
    }

    [Fact]
    public void RetryWithoutEnoughDiamondsCanGoBackToTheMenu()
    {
        // At boss level 3, 100 diamonds is short of the retry price, and the popup is answered
        // false.
        Play.Game(save => { save.bossLvlSelect = 3; save.diaCount = 100; });
        Play.Do("click UIManager Retry");
        float points = Play.Points;
        Play.Do("click PopUpManager Answer false");
        // One frame lets the scene change finish before the active scene is read. Diamonds are
        // unchanged, and the points at retry time are saved as the high score.
        EngineHost.Frame();

        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(100, Play.Saved().diaCount);
        Assert.Equal(points, Play.Saved().highScore[0]);
        Assert.DoesNotContain("PopUp", Play.Screen);
    }

    [Fact]
    public void BundleOwnersReviveWithoutAds()
    {
        // A bundle owner with no diamonds gets the no-ad continue panel slid to x 0, while the
        // usual continue panel stays off screen at x 1000.
        Play.Game(save => { save.bundlePurchased = true; save.diaCount = 0; });
        Play.Until(() => Play.Archer.dead, 20f);
        Assert.Equal(0f, Play.Get<RectTransform>("ContinueNoAdPanel").anchoredPosition.x);
        Assert.Equal(1000f, Play.Get<RectTransform>("ContinuePanel").anchoredPosition.x);

        Play.Do("click Player ContinueMenuNoAd");

        Assert.False(Play.Archer.dead);
        Assert.Equal(1, Play.Archer.revived);
    }

    /// <summary>
    /// Reads the label on the Text child of the menu object BossN.
    /// </summary>
    static string Rank(int boss) { return GameObject.Find("Boss" + boss).transform.FindChild("Text").GetComponent<Text>().text; }

    [Fact]
    public void BossRanksRiseEveryFiveLevelsReached()
    {
        // Reaching level 16 gives boss 1 rank 4 and boss 2 rank 3. Reaching level 6 gives ranks 2
        // and 1, so each later boss sits one rank behind.
        Play.Boot(save => save.bossLvlReached[0] = 16);
        Play.Run(0.1f);
        Assert.Equal("Rank 4", Rank(1));
        Assert.Equal("Rank 3", Rank(2));

        Play.Boot(save => save.bossLvlReached[0] = 6);
        Play.Run(0.1f);
        Assert.Equal("Rank 2", Rank(1));
        Assert.Equal("Rank 1", Rank(2));
    }

    [Fact]
    public void NarrowScreensScaleByWidth()
    {
        // The screen size is set through the SCREEN variable for this boot only and cleared in
        // finally, so later boots use their usual size.
        System.Environment.SetEnvironmentVariable("SCREEN", "1000x750");
        try
        {
            Play.Boot();
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("SCREEN", null);
        }

        CanvasScaler scaler = Play.Get<CanvasScaler>("Canvas");
        // A 1000x750 screen matches by width, 0, with a 677 reference width. The orthographic size
        // is half the height in 64-pixel units: 750 / 64 / 2 ≈ 5.86.
        Assert.Equal(0f, scaler.matchWidthOrHeight);
        Assert.Equal(677f, scaler.referenceResolution.x);
        Assert.Equal(750f / 64f / 2f, Play.Get<Camera>("MainCamera").orthographicSize, 3);
    }
}
