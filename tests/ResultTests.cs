/*
 * Covers the result screen and the TiLi ad panel. The helpers set TiLi and ADGamingTimes in
 * PlayerPrefs and enter a scene through the GameTest harness. The tests then check the panel, the
 * MaskBG input block, the stored counters and which scene loads next. Mask reports whether MaskBG
 * still catches raycasts. PanelScale reads the ad panel's x scale, which is 1 when the panel is
 * open and 0 when it is closed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultTests : GameTest
{
    static bool Mask() => Get<Image>("MaskBG").raycastTarget;
    static float PanelScale() => Find("ADPanel").transform.localScale.x;

    /// <summary>The result screen after a won game of this mode, with this many counted games.</summary>
    static void Result(string mode, int adGamingTimes, int tiLi = 72)
    {
        PlayerPrefs.SetInt("TiLi", tiLi);
        PlayerPrefs.SetInt("ADGamingTimes", adGamingTimes);
        Enter("ResultScene", mode, "Black");
        // The Singleton fields are set after Enter, and a single Step then lets the scene run with
        // them.
        Singleton.Instance.canChangeSide = true;
        Singleton.Instance.lastGameResultString = "你赢了!";
        Engine.Step();
    }

    [Fact]
    public void EveryStaminaAdInARunRefillsStamina()
    {
        // Starting from -71, the ad's 72 gives 1/72. Starting from 0, it gives 72/72.
        PlayerPrefs.SetInt("TiLi", -71);
        Title();
        Tap("SingleButton");
        Tap("ADYesButton");
        Assert.Equal("1/72", TextOf("TiLiText"));
        Assert.Equal(0f, PanelScale());
        PlayerPrefs.SetInt("TiLi", 0);
        Title();
        Tap("SingleButton");
        Tap("ADYesButton");
        Assert.Equal("72/72", TextOf("TiLiText"));
    }

    [Fact]
    public void DecliningTheStaminaAdAfterTheCountdownGivesTwelveAndTheStartButtonThenStartsAGame()
    {
        PlayerPrefs.SetInt("TiLi", 0);
        Title();
        Tap("DoubleButton");
        // Waiting the full seven seconds before cancelling is what yields 12 here. Cancelling
        // during the countdown leaves TiLi unchanged, as the start tests show.
        Run(7);
        Tap("CancelButton1");
        Assert.Equal("12/72", TextOf("TiLiText"));
        Assert.Equal(0f, PanelScale());
        Assert.False(Get<Button>("CancelButton1").interactable);
        Tap("DoubleButton");
        Assert.False(Get<Button>("DoubleButton").interactable);
        RunUntil("GamingScene");
    }

    [Fact]
    public void AfterFiveGamesTheResultOffersAnAdAndCancelResetsTheCount()
    {
        Result("Single", 5);
        Assert.Equal("你赢了!", TextOf("ResultText"));
        // An ADGamingTimes of 5 opens the panel 0.1 s in with a 7 s countdown. After cancelling,
        // the count reads 3, and the mask stays on until somewhere between 0.4 and 0.6 s later.
        Run(0.1);
        Assert.Equal(1f, PanelScale());
        Assert.Equal("07s", TextOf("CancelText"));
        Run(7);
        Assert.True(Mask());
        Tap("CancelButton1");
        Assert.Equal(0f, PanelScale());
        Assert.Equal(3, PlayerPrefs.GetInt("ADGamingTimes"));
        Run(0.4);
        Assert.True(Mask());
        Run(0.2);
        Assert.False(Mask());
    }

    [Fact]
    public void BelowFiveGamesTheMaskIsReleasedAtOnce()
    {
        Result("Single", 4);
        Run(0.1);
        Assert.False(Mask());
        Assert.Equal(0f, PanelScale());
    }

    [Fact]
    public void ThePlayTimesAdGivesTheOverCapBonusUntilARefillAtOrBelowTheCap()
    {
        Result("Single", 5, tiLi: 50);
        Run(0.1);
        // Starting from 50, the ad shows 158, above the 72 cap. It also clears ADGamingTimes and
        // sets hasAddedBreakableTiLi. A later countdown refill from 10 to 11 clears the flag
        // again.
        Tap("PlayADButton");
        Run(1.1);
        Assert.Equal("158/72", TextOf("TiLiText"));
        Assert.Equal(0, PlayerPrefs.GetInt("ADGamingTimes"));
        Assert.True(Singleton.Instance.hasAddedBreakableTiLi);
        Assert.False(Mask());

        PlayerPrefs.SetInt("TiLi", 10);
        Engine.LoadScene("TitleScene");
        Engine.Step();
        StaminaCountdownDue();
        Engine.Step();
        Assert.Equal("11/72", TextOf("TiLiText"));
        Assert.False(Singleton.Instance.hasAddedBreakableTiLi);
    }

    [Fact]
    public void OneMoreSingleGameGoesBackToTheMatchSearch()
    {
        Result("Single", 0);
        Tap("OneMoreGameButton");
        Assert.Null(Singleton.Instance.lastGameResultString);
        RunUntil("MatchScene");
    }

    [Fact]
    public void OneMoreTwoPlayerGameCountsItAndStartsAtOnce()
    {
        Result("Double", 1);
        // Replaying from a two-player result counts the game at once: ADGamingTimes goes from 1 to
        // 2 and TotalPlayTimesDouble from 0 to 1. The game then starts without a match search.
        Tap("OneMoreGameButton");
        Assert.Equal(2, PlayerPrefs.GetInt("ADGamingTimes"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalPlayTimesDouble"));
        Assert.True(SingletonSource(1).isPlaying);
        RunUntil("GamingScene");
    }

    [Fact]
    public void OneMoreGameWithoutStaminaGoesHome()
    {
        Result("Single", 0, tiLi: 0);
        // With TiLi at 0, the player is sent home with playMode cleared instead of starting a new
        // game.
        Tap("OneMoreGameButton");
        Assert.Null(Singleton.Instance.playMode);
        RunUntil("TitleScene");
    }

    [Fact]
    public void HomeClearsTheGameAndReturnsToTheTitle()
    {
        Result("Double", 0);
        Tap("HomeButton");
        Assert.Null(Singleton.Instance.lastGameResultString);
        Assert.Null(Singleton.Instance.playerSide);
        Assert.Null(Singleton.Instance.playMode);
        Assert.False(Singleton.Instance.canChangeSide);
        RunUntil("TitleScene");
    }
}
