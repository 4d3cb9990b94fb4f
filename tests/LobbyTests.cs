/*
 * Exercises the lobby scene, loaded as scene 0, through the Game helpers. Each test seeds
 * PlayerPrefs, loads the scene and drives it with Run commands: static method calls, frame counts,
 * presses, hovers and taps. It then checks which objects are shown, their texts, colours and
 * transforms, and the stored prefs. The base constructor clears PlayerPrefs, so values set in a
 * test carry into that test's later Load calls but not into other tests. Several tests step frames
 * one at a time to pin down the exact timing of animations and delayed effects.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LobbyTests : Game
{
    /// <summary>
    /// Every panel the lobby can show; the switch test expects exactly one of them to be active
    /// after each switch.
    /// </summary>
    private static readonly string[] panels = { "lobbyPanel", "settingsPanel", "charPanel", "char1Panel", "mapPanel", "statsPanel",
        "achsPanel", "achs1Panel", "achs2Panel", "achsOrCardsPanel", "cardsPanel", "chestsPanel", "chestPanel" };

    [Fact]
    public void StartUpStoresFirstTime()
    {
        Load(0);
        Assert.Equal(1, Pref("firstTime"));
    }

    [Fact]
    public void EachSwitchShowsOnlyItsPanel()
    {
        Load(0);
        // Where keeps the array order, so the comparison fails both when a second panel is also
        // shown and when none is.
        Assert.Equal(new[] { "lobbyPanel" }, panels.Where(Shown));
        // The list ends with switchToLobby, so the loop also proves the lobby panel can be reached
        // again from another panel.
        foreach (var (method, panel) in new[] { ("switchToSettings", "settingsPanel"), ("switchToChar", "charPanel"),
            ("switchToChar1", "char1Panel"), ("switchToMap", "mapPanel"), ("switchToStats", "statsPanel"), ("switchToAchs", "achsPanel"),
            ("switchToAchs1", "achs1Panel"), ("switchToAchs2", "achs2Panel"), ("switchToAchOrCards", "achsOrCardsPanel"),
            ("switchToCards", "cardsPanel"), ("switchToChests", "chestsPanel"), ("switchToLobby", "lobbyPanel") })
        {
            Run("LobbyPanelSwitcher." + method);
            Assert.Equal(new[] { panel }, panels.Where(Shown));
        }
    }

    [Fact]
    public void StoredCardsTurnIntoPowerUpsOnce()
    {
        Load(0, ("cardJ", 3), ("cardB", 2), ("cardMessi", 3), ("cardHonig", 2), ("jumpBoost", 1));
        // The second Load checks that the conversion is not applied again. With cardJ 3, cardB 2,
        // cardMessi 3, cardHonig 2 and jumpBoost 1 seeded, the expected totals are jumpBoost 3,
        // multiplier 1 and freeze 2, and every card key ends at 0.
        Load(0);
        Assert.Equal((3, 1, 2), (Pref("jumpBoost"), Pref("multiplier"), Pref("freeze")));
        Assert.Equal(0, Pref("cardJ") + Pref("cardB") + Pref("cardMessi") + Pref("cardHonig"));
    }

    [Fact]
    public void SelectingACharacterStoresAndMarksIt()
    {
        Load(0, ("ricky", 1), ("hypno", 5), ("mysto", 100));
        Run("LobbyPanelSwitcher.switchToChar", "selectThing.selectChar3");
        Assert.Equal(3, Pref("char"));
        Assert.Equal(Find("char3").transform.position, Find("selectImageChar").transform.position);
        // Character 6 sits on the second character page, so after switching back to the first page
        // its marker must be hidden there.
        Run("selectThing.selectChar6", "LobbyPanelSwitcher.switchToChar");
        Assert.False(Find("selectImageChar").activeSelf);
        Run("LobbyPanelSwitcher.switchToChar1");
        Assert.Equal(6, Pref("char"));
        Assert.True(Shown("selectImageChar1"));
        Assert.Equal(Find("charMatt").transform.position, Find("selectImageChar1").transform.position);
        // Ricky and Mysto are unlocked by their seeded prefs of 1 and 100. Hypno at 5 shows the
        // progress text "5/20" instead of the name.
        Assert.Equal(new[] { true, false, false, true }, new[] { "charRickyImg", "charMattImg", "charHypnoImg", "charMystoImg" }.Select(Shown));
        Assert.Equal(("5/20", "Mysto"), (Get<Text>("HypnoCoins").text, Get<Text>("MystoCoins").text));
        // Setting the pref directly and reopening the panel shows that the marker position is read
        // from the stored value each time the panel opens.
        PlayerPrefs.SetInt("char", 2);
        Run("LobbyPanelSwitcher.switchToChar");
        Assert.Equal(Find("char2").transform.position, Find("selectImageChar").transform.position);
        Assert.True(Shown("selectImageChar"));
    }

    [Fact]
    public void SelectingAMapStoresAndMarksIt()
    {
        Load(0);
        Run("LobbyPanelSwitcher.switchToMap", "selectThing.selectMap1");
        Assert.Equal(1, Pref("map"));
        Assert.Equal(Find("map1").transform.position, Find("selectImageMap").transform.position);
        PlayerPrefs.SetInt("map", 2);
        Run("LobbyPanelSwitcher.switchToMap");
        Assert.Equal(Find("map2").transform.position, Find("selectImageMap").transform.position);
    }

    [Fact]
    public void StatsShowPlayedHighScoreAndTotal()
    {
        Load(0, ("played", 4), ("highScore", 12), ("TotalScore", 30));
        Run("LobbyPanelSwitcher.switchToStats");
        Assert.Equal(new[] { "4", "12", "30" }, new[] { "played", "score", "totalScore" }.Select(n => Get<Text>(n).text));
    }

    [Fact]
    public void AchievementPanelsShowTheBadgesReached()
    {
        // A highScore of 60 is expected to reach the first four score badges, and 120 games played
        // the first two play badges.
        Load(0, ("highScore", 60), ("played", 120));
        Run("LobbyPanelSwitcher.switchToAchs");
        Assert.Equal(new[] { true, true, true, true, false }, Enumerable.Range(1, 5).Select(i => Find("achsImg" + i).activeSelf));
        Run("LobbyPanelSwitcher.switchToAchs1");
        Assert.Equal(new[] { true, true, false, false, false }, Enumerable.Range(1, 5).Select(i => Find("achsPlayImg" + i).activeSelf));
        Run("LobbyPanelSwitcher.switchToAchs2");
        Assert.False(Find("achsimgImg6").activeSelf);
        // The last badge stays hidden at a highScore of 60 and appears at 500 once the panel is
        // reopened.
        PlayerPrefs.SetInt("highScore", 500);
        Run("LobbyPanelSwitcher.switchToAchs2");
        Assert.True(Shown("achsimgImg6"));
    }

    [Fact]
    public void CardsShowLevelsAndFlip()
    {
        Load(0, ("jumpBoost", 2), ("multiplier", 5), ("freeze", 1));
        Run("LobbyPanelSwitcher.switchToCards");
        Assert.Equal(new[] { "2", "5", "1" }, new[] { "cardScoreJumpBoost", "cardScoreMultiplier", "cardScoreFreeze" }.Select(n => Get<Text>(n).text));
        // A flip must be undone by leaving and re-entering the cards panel, which always shows the
        // front side first.
        Run("card.switchCardSide");
        Assert.True(Shown("cardBacksideImg"));
        Assert.False(Shown("cardImg"));
        Run("LobbyPanelSwitcher.switchToLobby", "LobbyPanelSwitcher.switchToCards");
        Assert.True(Shown("cardImg"));
        Assert.False(Shown("cardBacksideImg"));
    }

    [Fact]
    public void ChestCostsHundredAndGrantsOnePowerUp()
    {
        Load(0, ("ScoreInv", 99));
        Run("LobbyPanelSwitcher.switchToChests");
        // At 99 the balance is one short of the price of 100 and is shown in red. Opening the
        // chest then leaves the balance and the panel unchanged.
        Assert.Equal(("99 / 100", Color.red), (Get<Text>("scoreInv").text, Get<Text>("scoreInv").color));
        Run("LobbyPanelSwitcher.openChest");
        Assert.Equal(99, Pref("ScoreInv"));
        Assert.True(Shown("chestsPanel"));
        PlayerPrefs.SetInt("ScoreInv", 150);
        // 150 is enough, so the text turns green and 150 − 100 leaves 50.
        Run("LobbyPanelSwitcher.switchToChests", "LobbyPanelSwitcher.openChest");
        Assert.Equal(Color.green, Get<Text>("scoreInv").color);
        Assert.Equal(50, Pref("ScoreInv"));
        Assert.True(Shown("chestPanel"));
        // The power-up is granted between frames 59 and 61 after opening: nothing after 59 frames,
        // exactly one point across the three prefs after 61.
        Run("frames 59");
        Assert.Equal(0, Pref("jumpBoost") + Pref("multiplier") + Pref("freeze"));
        Run("frames 2");
        Assert.Equal(1, Pref("jumpBoost") + Pref("multiplier") + Pref("freeze"));
        var card = new[] { "cardJumpBoost", "cardMultiplier", "cardFreeze" }.Select(Find).Single(c => c.activeSelf);
        // Right after the grant, exactly one card is active and still partway through growing,
        // with its x scale strictly between 0 and 1. Thirty frames later it has reached full size.
        Assert.InRange(card.transform.localScale.x, 0.01f, 0.99f);
        Run("frames 30");
        Assert.True(card.transform.localScale.x >= 1);
        Run("tap");
        Assert.True(Shown("chestsPanel"));
        Assert.False(Shown("chestPanel"));
    }

    [Fact]
    public void SettingsToggleFollowsStoredDoubleJump()
    {
        Load(0, ("doubleJumping", 1));
        Run("LobbyPanelSwitcher.switchToSettings");
        // The toggle is the inverse of the pref: a stored 1 shows the toggle off, and turning it
        // on stores 0.
        Assert.False(Get<Toggle>("doubleJumpToggle").isOn);
        Run("doubleJump.changeDoubleJump true", "LobbyPanelSwitcher.switchToSettings");
        Assert.Equal(0, Pref("doubleJumping"));
        Assert.True(Get<Toggle>("doubleJumpToggle").isOn);
        Run("doubleJump.changeDoubleJump false");
        Assert.Equal(1, Pref("doubleJumping"));
    }

    [Fact]
    public void ScenesLoadWithTimeRunning()
    {
        Load(0);
        Run("sceneSwitcher.switchToGame", "GamePanelSwitcher.switchToPause");
        Assert.Equal(0, Time.timeScale);
        Run("sceneSwitcher.switchToLobby");
        Assert.NotNull(Find("lobbyPanel"));
        Assert.Equal(1, Time.timeScale);
        // The end panel is opened with an argument of 0 so that reOpen can be checked. reOpen must
        // load a fresh game scene, with a new endPanel object that starts hidden and time running.
        Run("sceneSwitcher.switchToGame", "GamePanelSwitcher.switchToEnd 0");
        var endPanel = Find("endPanel");
        Run("GamePanelSwitcher.reOpen");
        Assert.NotSame(endPanel, Find("endPanel"));
        Assert.False(Shown("endPanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LogoCyclesItsColour()
    {
        Load(0);
        var colours = new[] { Color.yellow, Color.green, Color.cyan, Color.red };
        // The first colour shows after 6 frames, and each following colour 30 frames later, in the
        // order yellow, green, cyan, red.
        Run("frames 6");
        foreach (var colour in colours)
        {
            Assert.Equal(colour, Get<Text>("logo").color);
            Run("frames 30");
        }
    }

    [Fact]
    public void ButtonShrinksWhilePressed()
    {
        Load(0);
        Run("press button");
        Assert.Equal(0.8f, Find("button").transform.localScale.x);
        Run("release button");
        Assert.Equal(1f, Find("button").transform.localScale.x);
    }

    [Fact]
    public void ImageAnimationPlaysEverySpriteReplaysAndStops()
    {
        Load(0);
        var image = Get<Image>("animation");
        // The three sprites play one per frame and are followed by a frame with no sprite. The
        // animation then restarts within 130 frames, and after StopPlaying the sprite stays empty
        // for at least 150 frames.
        foreach (var frame in new[] { "frame1", "frame2", "frame3", null })
        {
            Assert.Equal(frame, image.sprite?.name);
            Run("frames 1");
        }
        int waited = 0;
        while (image.sprite == null && waited++ < 130) Run("frames 1");
        Assert.Equal("frame1", image.sprite?.name);
        Run("imgAnimator.StopPlaying", "frames 150");
        Assert.Null(image.sprite);
    }

    [Fact]
    public void NotifySchedulesItsReminder()
    {
        var output = new StringWriter();
        var console = System.Console.Out;
        // Console output is captured only while the scene loads and restored in finally, so a
        // failed Load still leaves later tests writing to the real console.
        System.Console.SetOut(output);
        try { Load(0); }
        finally { System.Console.SetOut(console); }
        Assert.Contains("on channel_id: Come Back! / You Kek", output.ToString());
    }

    [Fact]
    public void ObjectsBobOverTenUnits()
    {
        Load(0);
        GameObject down = Find("bobbing"), up = Find("bobbingReverse");
        // The two objects start at 1.5 and 2.5. Over 80 frames the first moves between −8 and 2
        // and the reverse one between −8 and 2.5, which gives the ten-unit range for the first.
        Assert.Equal(1.5f, down.transform.position.y);
        Assert.Equal(2.5f, up.transform.position.y);
        var downYs = Enumerable.Range(0, 80).Select(_ => { Run("frames 1"); return down.transform.position.y; }).ToList();
        Assert.Equal(-8f, downYs.Min());
        Assert.Equal(2f, downYs.Max());
        var upYs = Enumerable.Range(0, 80).Select(_ => { Run("frames 1"); return up.transform.position.y; }).ToList();
        Assert.Equal(-8f, upYs.Min());
        Assert.Equal(2.5f, upYs.Max());
    }
}
