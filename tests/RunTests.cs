/*
 * Exercises the running game, loaded as scene 1: the chosen map and character, the scrolling
 * obstacle presets and score, jumping, the camera, collisions and the end screen. It also covers
 * the bonus from the multiplier level, pause, the freeze power-up and collectable coins. Play
 * drives frames with automatic jumps, so tests that switch jumping off use it to force a collision
 * and end the run. Helpers read the three cyan presets and the character's vertical velocity to
 * check motion frame by frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : Game
{
    private static readonly string[] cyanPresets = { "cyan1", "cyan2", "cyan3" };
    /// <summary>
    /// A preset counts as moving once its x has dropped below its start of 20.54, meaning it has
    /// begun scrolling in.
    /// </summary>
    private static int Moving => cyanPresets.Count(p => Find(p).transform.position.x < 20.54f);
    private static float[] Positions => cyanPresets.Select(p => Find(p).transform.position.x).ToArray();
    /// <summary>
    /// Only active objects whose names start with "char" or "map" are collected, so the result
    /// names exactly the chosen character and map.
    /// </summary>
    private static string[] ActiveMapAndCharacter => Host.Objects.Where(o => (o.name.StartsWith("char") || o.name.StartsWith("map")) && o.activeSelf).Select(o => o.name).ToArray();
    private static float Rise => Character.GetComponent<Rigidbody2D>().velocity.y;

    [Fact]
    public void StoredMapAndCharacterAreShown()
    {
        Load(1);
        // With no prefs stored, the defaults are char1 and map2; char 7 selects charHypno.
        Assert.Equal(new[] { "char1", "map2" }, ActiveMapAndCharacter);
        Load(1, ("map", 1), ("char", 7));
        Assert.Equal(new[] { "charHypno", "map1" }, ActiveMapAndCharacter);
    }

    [Fact]
    public void GeneratorScrollsHandsOverRecyclesAndScores()
    {
        Load(1);
        var gen = Get<generator>("mainCam");
        // One preset moves during the first 100 frames. The second starts once the first obstacle
        // is passed, before frame 120. By frame 220 the score is 1 and the first preset has been
        // recycled, so one is moving again.
        Play(100);
        Assert.Equal(1, Moving);
        Assert.False(gen.firstObstPassed);
        Play(20);
        Assert.Equal(2, Moving);
        Assert.True(gen.firstObstPassed);
        Play(100);
        Assert.Equal((1, 1), (gen.score, Moving));
        Run("generator.stop");
        var positions = Positions;
        Run("frames 5");
        Assert.Equal(positions, Positions);
        Run("generator.play", "frames 1");
        Assert.NotEqual(positions, Positions);
    }

    [Fact]
    public void TouchJumpsAndSpaceDoubleJumpsWithJumpBoost()
    {
        Load(1, ("jumpBoost", 1));
        Run("frames 1 touch");
        // The jump sets an upward speed of 32, then one physics step of gravity 9.81 at scale 10
        // over 1/60 s takes off 1.635, leaving 30.365.
        Assert.Equal(32f - 9.81f * 10 / 60, Rise, 3);
        Run("frames 4 space", "frames 1", "frames 1 space");
        // The double jump sets the speed to 8 and one step later it is 8 − 1.635 = 6.365.
        Assert.Equal(8f - 9.81f * 10 / 60, Rise, 3);
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 1)]
    public void NoDoubleJumpWithoutBoostOrWhenSwitchedOff(int jumpBoost, int doubleJumping)
    {
        Load(1, ("jumpBoost", jumpBoost), ("doubleJumping", doubleJumping));
        Run("frames 1 space", "frames 4", "frames 1 space");
        // After a single jump the second space press adds nothing. Six frames of gravity give 32 −
        // 6 × 1.635 = 22.19.
        Assert.Equal(32f - 6 * 9.81f * 10 / 60, Rise, 3);
    }

    [Fact]
    public void CameraStepsWithTheCharacter()
    {
        Load(1);
        var cam = Find("mainCam").transform;
        Run("frames 1 space");
        float highest = 0;
        for (int i = 0; i < 40; i++)
        {
            Run("frames 1");
            highest = System.Math.Max(highest, cam.position.y);
        }
        // During the jump the camera rises by exactly one step to y = 1 and comes back down before
        // the 40 frames end.
        Assert.Equal(1f, highest);
        Assert.True(cam.position.y < highest);
    }

    [Fact]
    public void HittingAnObstacleEndsTheRunAndStoresItOnce()
    {
        Load(1, ("multiplier", 6), ("highScore", 2), ("played", 3), ("ScoreInv", 10));
        Play(450);
        Assert.False(Shown("endPanel"));
        Play(60, jump: false);
        Assert.True(Shown("endPanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { "3", "+1" }, new[] { "score", "bonusScore" }.Select(n => Get<Text>(n).text));
        // The stored values are written after the end panel opens, and 30 frames are enough.
        // played goes from 3 to 4, TotalScore gets the 3 points, ScoreInv gets 10 + 3 + 1 bonus =
        // 14, and highScore rises from 2 to 3.
        Run("frames 30");
        Assert.Equal((4, 3, 14, 3), (Pref("played"), Pref("TotalScore"), Pref("ScoreInv"), Pref("highScore")));
    }

    [Theory]
    [InlineData(0, "")]
    [InlineData(3, "+4")]
    [InlineData(70, "+20")]
    public void BonusFollowsMultiplierLevel(int multiplier, string bonus)
    {
        Load(1, ("multiplier", multiplier));
        // Forcing the score to 40 fixes the input, so only the multiplier level changes the bonus.
        // ScoreInv includes the bonus, but TotalScore stays at 40.
        Get<generator>("mainCam").score = 40;
        Play(150, jump: false);
        Assert.Equal(bonus, Get<Text>("bonusScore").text);
        Assert.Equal(40 + (bonus == "" ? 0 : int.Parse(bonus)), Pref("ScoreInv"));
        Assert.Equal(40, Pref("TotalScore"));
    }

    [Fact]
    public void NothingIsSavedBeforeTheFirstHandOver()
    {
        Load(1);
        // The character is placed where it ends the run straight away. No end panel and no stored
        // game appear until somewhere between frames 100 and 120, the same window in which the
        // first obstacle is passed.
        Character.transform.position = new Vector3(-10, -3.5f, 0);
        Run("frames 100");
        Assert.False(Shown("endPanel"));
        Assert.Equal(0, Pref("played"));
        Run("frames 20");
        Assert.True(Shown("endPanel"));
        Assert.Equal(1, Pref("played"));
    }

    [Fact]
    public void PauseStopsTimeAndResumes()
    {
        Load(1);
        Run("GamePanelSwitcher.switchToPause");
        Assert.Equal(new[] { true, false }, new[] { "pausePanel", "gamePanel" }.Select(Shown));
        var positions = Positions;
        Run("frames 10");
        Assert.Equal(positions, Positions);
        Run("GamePanelSwitcher.switchToGame", "frames 1");
        Assert.Equal(new[] { false, true }, new[] { "pausePanel", "gamePanel" }.Select(Shown));
        Assert.NotEqual(positions, Positions);
    }

    [Fact]
    public void FreezeHaltsForItsTimeThenCoolsDown()
    {
        Load(1, ("freeze", 1));
        Run("freeze.useFreeze");
        var height = Character.transform.position;
        var positions = Positions;
        // Touch is ignored while frozen: the character and the presets stay put for 31 frames.
        // timeText reads "50", snowflakes spawn and the freeze button is hidden.
        Run("frames 31 touch");
        Assert.Equal(height, Character.transform.position);
        Assert.Equal(positions, Positions);
        Assert.Equal("50", Get<Text>("timeText").text);
        Assert.True(Shown("freezePanel"));
        Assert.True(Host.Objects.Count(o => o.name == "snowFlakePreFab(Clone)") >= 3);
        Assert.False(Shown("button"));
        // The freeze ends after 59 to 61 frames in total: the timer text hides and every snowflake
        // is removed. One frame later gravity scale is back to 10 and the presets move again.
        Run("frames 28");
        Assert.True(Shown("timeText"));
        Run("frames 2");
        Assert.False(Shown("timeText"));
        Assert.Equal(0, Host.Objects.Count(o => o.name == "snowFlakePreFab(Clone)"));
        Run("frames 1");
        Assert.Equal(10, Character.GetComponent<Rigidbody2D>().gravityScale);
        Assert.NotEqual(positions, Positions);
        Run("frames 117");
        Assert.False(Shown("button"));
        // The button returns 120 to 123 frames after the freeze ends. With no freeze stored, it is
        // hidden from the start.
        Run("frames 3");
        Assert.True(Shown("button"));
        Load(1, ("freeze", 0));
        Assert.False(Shown("button"));
    }

    [Fact]
    public void CoinsAreCollectedOnContact()
    {
        Load(1, ("played", 200), ("hypno", 3));
        // Coins whose spawning depends on games played are made collectable directly, so the test
        // does not depend on random spawning.
        Get<MattCoin>("MattCoinCyan").setCollactability(true, false);
        Get<MystoCoin>("MystoCoin").setCollactability(true, false);
        Get<HypnoCoin>("HypnoCoin").setCollactability(true, false);
        foreach (var coin in new[] { "MattCoinCyan", "MystoCoin", "HypnoCoin", "RickyCoin" })
        {
            Character.transform.position = Find(coin).transform.position;
            Run("frames 1");
        }
        // Matt, Mysto and Ricky are stored as 1, and Hypno goes from the seeded 3 to 4. The
        // collected text lists the four pickups in the order they were touched.
        Assert.Equal((1, 1, 4, 1), (Pref("matt"), Pref("mysto"), Pref("hypno"), Pref("ricky")));
        Assert.Equal("+ Matt Freigeschaltet \n+ Mysto Coin+ Hypno Coin+ Ricky Freigeschaltet \n", Get<loadMapChar>("mainCam").collected);
        Assert.False(Get<SpriteRenderer>("MystoCoin").enabled);
    }

    [Theory]
    [InlineData(4, 0, 9, false, false)]
    [InlineData(19, 0, 149, false, false)]
    [InlineData(20, 0, 150, true, true)]
    [InlineData(200, 1, 200, false, false)]
    public void CoinsNeedGamesPlayedAndNoUnlock(int played, int unlocked, int playedForRicky, bool matt, bool ricky)
    {
        Load(1, ("played", played), ("matt", unlocked), ("ricky", unlocked));
        Assert.Equal(matt, Get<MattCoin>("MattCoinCyan").spawnable);
        Run("frames 1");
        Assert.Equal(played >= 5, Get<MystoCoin>("MystoCoin").spawnable);
        // PlayerPrefs are not cleared between the two loads, so the matt and ricky unlock values
        // seeded above still apply when the Ricky coin is checked.
        PlayerPrefs.SetInt("played", playedForRicky);
        Load(1);
        // The Ricky coin is active at 150 games played but not at 149, and never once Ricky is
        // unlocked. Hypno becomes spawnable from 10 games on.
        Assert.Equal(ricky, Find("RickyCoin").activeSelf);
        Run("frames 1");
        Assert.Equal(playedForRicky >= 10, Get<HypnoCoin>("HypnoCoin").spawnable);
    }

    [Fact]
    public void PointerOnPauseButtonSetsPausing()
    {
        Load(1);
        Run("hover pauseButton");
        Assert.True(Get<onPauseButton>("pauseButton").pausing);
    }
}
