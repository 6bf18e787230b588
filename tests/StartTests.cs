/*
 * Checks the start of play. This covers the ZhuanChang scene transition, the Singleton surviving
 * scene loads, and the single and two-player buttons on the title. It also covers the ad panel
 * that a start press opens once TiLi has run out, and the match search that leads into the game.
 * Each test advances the engine in fixed time spans and then asserts on texts, button states,
 * PlayerPrefs counters and the active scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TransitionLoadsTheStoredSceneAfterItsClipAndFadesOut()
    {
        Title();
        var singleton = Singleton.Instance;
        // LoadScene only records the target. The next Step starts the ZhuanChang clip, the scene
        // is still the title at 0.48 s, and the load completes within the following 0.1 s.
        Singleton.Instance.LoadScene("MatchScene");
        Assert.Equal("MatchScene", Singleton.Instance.nextSceneName);
        Engine.Step();
        Assert.Equal("ZhuanChang", Get<Animator>("ZhuanChang").playing);
        Run(0.48);
        Assert.Equal("TitleScene", Engine.ActiveScene);
        RunUntil("MatchScene", 0.1);
        Engine.Step();
        // One step after the load, the fade-out clip plays, nextSceneName is cleared, and the same
        // Singleton instance is still in place.
        Assert.Equal("ZhuanChangFadeOut", Get<Animator>("ZhuanChang").playing);
        Assert.Null(Singleton.Instance.nextSceneName);
        Assert.Same(singleton, Singleton.Instance);
        Assert.NotNull(Find("ZhuanChangCamera"));
    }

    [Fact]
    public void ReloadingTheTitleKeepsOneSingletonAndOneTransition()
    {
        Title();
        var singleton = Singleton.Instance;
        Singleton.Instance.LoadScene("TitleScene");
        RunUntil("TitleScene", 1);
        Engine.Step();
        Assert.Same(singleton, Singleton.Instance);
        // Reloading must not duplicate the persistent objects: exactly one Singleton and one
        // ZhuanChang remain.
        Assert.Single(Engine.Objects(), g => g.name == "Singleton");
        Assert.Single(Engine.Objects(), g => g.name == "ZhuanChang");
    }

    [Fact]
    public void SingleButtonPicksASideAndGoesToTheMatchSearch()
    {
        Title();
        Tap("SingleButton");
        Assert.False(Get<Button>("SingleButton").interactable);
        Assert.Equal("Single", Singleton.Instance.playMode);
        // The side is chosen at random, so either value passes.
        Assert.Contains(Singleton.Instance.playerSide, new[] { "White", "Black" });
        RunUntil("MatchScene");
    }

    [Fact]
    public void DoubleButtonCountsTheGameStopsTheMusicAndGoesToTheGame()
    {
        Title();
        Tap("DoubleButton");
        Assert.Equal("Double", Singleton.Instance.playMode);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalPlayTimesDouble"));
        Assert.Equal(1, PlayerPrefs.GetInt("ADGamingTimes"));
        // Source 3 carries the title music, as the title music test shows, and it stops here.
        // Source 1 starts playing.
        Assert.False(SingletonSource(3).isPlaying);
        Assert.True(SingletonSource(1).isPlaying);
        RunUntil("GamingScene");
    }

    [Fact]
    public void WithoutStaminaAStartButtonOpensTheAdPanelWithItsCountdown()
    {
        PlayerPrefs.SetInt("TiLi", 0);
        Title();
        // With TiLi at 0, a start press opens the panel without setting playMode. The cancel text
        // then counts down from 07s, one step per second.
        Tap("DoubleButton");
        Assert.Equal(1f, Find("ADPanel").transform.localScale.x);
        Assert.Equal("07s", TextOf("CancelText"));
        Assert.Null(Singleton.Instance.playMode);
        Run(1);
        Assert.Equal("06s", TextOf("CancelText"));
        // Cancelling during the countdown changes nothing visible: TiLi stays 0 and the count
        // continues. Only after the seventh second is the text empty, CloseMark present and cancel
        // enabled.
        Tap("CancelButton1");
        Assert.Equal("0/72", TextOf("TiLiText"));
        Run(5);
        Assert.Equal("01s", TextOf("CancelText"));
        Assert.Null(Find("CloseMark"));
        Run(1);
        Assert.Equal("", TextOf("CancelText"));
        Assert.NotNull(Find("CloseMark"));
        Assert.True(Get<Button>("CancelButton1").interactable);
    }

    [Fact]
    public void EachShowingOfTheAdPanelCountsDownFromSevenBeforeCancelUnlocks()
    {
        // The ad's 72 takes -100 to -28, which is still not enough to play, so the next press
        // reopens the panel. A full countdown followed by cancel adds 12, giving -16. A third
        // press restarts the count at 07s, with cancel locked until it ends.
        PlayerPrefs.SetInt("TiLi", -100);
        Title();
        Tap("SingleButton");
        Tap("ADYesButton");
        Run(7);
        Tap("DoubleButton");
        Assert.Equal("07s", TextOf("CancelText"));
        Assert.False(Get<Button>("CancelButton1").interactable);
        Run(7);
        Tap("CancelButton1");
        Assert.Equal("-16/72", TextOf("TiLiText"));
        Tap("SingleButton");
        Assert.Equal("07s", TextOf("CancelText"));
        Run(6);
        Assert.Equal("01s", TextOf("CancelText"));
        Assert.False(Get<Button>("CancelButton1").interactable);
        Run(1);
        Assert.True(Get<Button>("CancelButton1").interactable);
    }

    [Fact]
    public void MatchSearchCyclesTheDotsAndStartsTheGameOnAMatch()
    {
        Enter("MatchScene", "Single", "Black");
        Engine.Step();
        Assert.Equal("00:00", TextOf("DaoJiShiText"));
        var dots = new System.Collections.Generic.List<string>();
        // Samples every 0.5 s for up to 30 s while the match scene is active. Each change in the
        // dots text is recorded once. While the match string is shown, cancel must be disabled and
        // the game already counted.
        for (int i = 0; i < 60 && Engine.ActiveScene == "MatchScene"; i++)
        {
            Run(0.5);
            if (Engine.ActiveScene == "MatchScene" && TextOf("Text") == "匹配成功")
            {
                Assert.False(Get<Button>("CancelButton").interactable);
                Assert.Equal(1, PlayerPrefs.GetInt("ADGamingTimes"));
            }
            else if (Engine.ActiveScene == "MatchScene" && (dots.Count == 0 || dots[^1] != TextOf("...Text"))) dots.Add(TextOf("...Text"));
        }
        Assert.Equal("GamingScene", Engine.ActiveScene);
        // The dots must follow the cycle from its start, compared only as far as they were seen.
        // Three recorded values compare against ".", ".." and "...", and more than five changes
        // would fail.
        Assert.Equal(new[] { ".", "..", "...", "....", "." }.Take(dots.Count), dots);
        // By the end, the single game and ADGamingTimes have each been counted exactly once.
        Assert.Equal(1, PlayerPrefs.GetInt("TotalPlayTimesSingle"));
        Assert.Equal(1, PlayerPrefs.GetInt("ADGamingTimes"));
    }

    [Fact]
    public void CancellingTheSearchEndsItAndReturnsToTheTitle()
    {
        Title();
        Engine.LoadScene("MatchScene");
        Engine.Step();
        Run(0.7);
        Tap("CancelButton");
        Run(0.4);
        // 0.4 s after cancelling, the scene has not changed yet. The dots are already back to one,
        // and no game was counted.
        Assert.Equal("MatchScene", Engine.ActiveScene);
        Assert.Equal(".", TextOf("...Text"));
        Assert.Equal(0, PlayerPrefs.GetInt("ADGamingTimes"));
        RunUntil("TitleScene");
    }
}
