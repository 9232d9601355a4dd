/*
 * Tests for stamina refills, the round start, the VIP purchase and the revive prompt. Each test
 * drives the built example scene by setting prefs, tapping buttons and running frames, then checks
 * Base, mc.stat and the Canvas texts.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class StaminaTests : SceneTest
{
    /// <summary>
    /// Stores a last-refill time the given number of seconds before now, as invariant-culture text
    /// under LastSpiritAddTime, so the next frame's refill sees that much elapsed time.
    /// </summary>
    static void LastRefill(int secondsAgo)
    {
        PlayerPrefs.SetString("LastSpiritAddTime", DateTime.Now.AddSeconds(-secondsAgo).ToString("yyyy-MM-dd   HH:mm:ss", CultureInfo.InvariantCulture));
    }

    [Fact]
    public void RefillAddsOnePointPerWholeIntervalAndShowsTheCountdown()
    {
        // With the 300-second interval, 650 seconds is two whole intervals: 1 + 2 gives 3, and the
        // 50 leftover seconds add nothing.
        Game.setPrefs("spirit", 1);
        LastRefill(650);
        EngineLoop.RunFrame();

        Assert.Equal(3, Base.currentSpirit);
        Assert.Equal("3", TextOf(Find("stamina/count")));
        // 70 seconds into an interval leaves 300 - 70 = 230 seconds, shown as 03:50.
        LastRefill(70);
        EngineLoop.RunFrame();
        Assert.Equal(3, Base.currentSpirit);
        Assert.Equal("03:50", TextOf(Find("stamina/time")));
    }

    [Fact]
    public void RefillStopsAtTheMaximumAndShowsMax()
    {
        // 1000 seconds is three intervals, and 4 + 3 = 7 is held at the maximum of 5; a full bar
        // stores the text null in place of a time.
        Game.setPrefs("spirit", 4);
        LastRefill(1000);
        EngineLoop.RunFrames(2);

        Assert.Equal(5, Base.currentSpirit);
        Assert.Equal("MAX", TextOf(Find("stamina/time")));
        Assert.Equal("null", PlayerPrefs.GetString("LastSpiritAddTime"));
    }

    [Fact]
    public void RefillAtZeroOutsideARoundRestartsTheGame()
    {
        // 301 seconds gives one point, 0 + 1 = 1, and with the player dead on the game screen that
        // point sends the game back to READY on the main screen.
        Game.setPrefs("spirit", 0);
        mc.stat = mc.userstat.DEAD;
        Ui.mainScence.SetActive(false);
        Ui.gameScence.SetActive(true);
        LastRefill(301);
        EngineLoop.RunFrame();

        Assert.Equal(mc.userstat.READY, mc.stat);
        Assert.Equal(1, Base.currentSpirit);
        Assert.True(Ui.mainScence.activeSelf);
        Assert.False(Ui.gameScence.activeSelf);
        Assert.True(Find("mainScence/start").gameObject.activeSelf);
    }
}

public class RoundTests : SceneTest
{
    [Fact]
    public void StartButtonPlaysTheIntroThenStartsTheRound()
    {
        // Right after the tap the state is still READY; the 20 frames let the intro finish and the
        // round start, spending one of the five stamina points SceneTest sets.
        Tap(Find("mainScence/start"));
        Assert.Equal(mc.userstat.READY, mc.stat);
        EngineLoop.RunFrames(20);

        Assert.Equal(mc.userstat.PLAYING, mc.stat);
        Assert.True(Game.isActive);
        Assert.Equal(4, Base.currentSpirit);
        Assert.False(Ui.mainScence.activeSelf);
        Assert.True(Ui.gameScence.activeSelf);
        Assert.True(GameObject.Find("Main Camera").GetComponent<MainCamera>().isFolloving);
    }

    [Fact]
    public void StartWithNoStaminaOffersTheStaminaGifts()
    {
        Game.setPrefs("spirit", 0);
        // With no stamina the round does not start; the message box's ok button swaps it for the
        // gift shop listing two gifts.
        Tap(Find("mainScence/start"));
        EngineLoop.RunFrames(20);

        Assert.Equal(mc.userstat.READY, mc.stat);
        Assert.Equal("No stamina left. Get more?", TextOf(Find("messageBox/text")));
        Tap(Find("messageBox/ok"));
        Assert.False(Find("messageBox").gameObject.activeSelf);
        Assert.True(Find("giftShop").gameObject.activeSelf);
        Assert.Equal(2, Find("giftShop/background/layout").childCount);
    }

    [Fact]
    public void VipIsSavedAndItsButtonAndBoxHidden()
    {
        Tap(Find("mainScence/VIP"));
        Tap(Find("vipBox/buy"));

        Assert.Equal(1, PlayerPrefs.GetInt("vip"));
        Assert.False(Ui._VIP_Button.activeSelf);
        Assert.False(Find("vipBox").gameObject.activeSelf);
    }

    [Fact]
    public void ReviveGuideShowsItsPriceAndRevivesTheRound()
    {
        mc.stat = mc.userstat.DEAD;
        Ui.gameScence.SetActive(true);
        // 80.6 is shown as 80%, so the fraction is cut off, not rounded.
        Find("gameScence/reviveGuide").GetComponent<FirstReviveInit>().Init(80.6f, 100);
        Assert.Equal("80%", TextOf(Find("gameScence/reviveGuide/per")));
        Assert.Equal("(-100)", TextOf(Find("gameScence/reviveGuide/pay")));
        // The game screen is hidden before the tap, so the later assertion shows that the revive
        // itself brings it back.
        Ui.gameScence.SetActive(false);
        Tap(Find("gameScence/reviveGuide/revive"));

        Assert.Equal(mc.userstat.PLAYING, mc.stat);
        Assert.True(Ui.gameScence.activeSelf);
        Assert.False(Find("gameScence/reviveGuide").gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerFirst80PerDie"));
    }
}
