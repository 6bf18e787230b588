/*
 * Checks the sowing rules on the fourteen-slot board. These cover the opening layout, sowing that
 * skips the opponent's store, the extra turn for a last stone in one's own store, captures, the
 * sweep when one side runs empty, and winning past the win score. The sowing counts below show
 * that slots 7 to 12 are Black1 to Black6, with Black's store at 13. Slots 0 to 5 and store 6
 * belong to White. Board sets all fourteen counts and Counts reads them back in the same order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameRulesTests : GameTest
{
    [Fact]
    public void BoardStartsWithFourStonesAPitAndBlackToMove()
    {
        Game("Single", "Black");
        Assert.Equal(new[] { 4, 4, 4, 4, 4, 4, 0, 4, 4, 4, 4, 4, 4, 0 }, Counts());
        // 24 is half of the 48 stones on the opening board, and both score sliders use it as their
        // maximum.
        Assert.Equal(24f, Ui.WinScore);
        Assert.Equal(24f, Get<Slider>("LeftScoreSlider").maxValue);
        Assert.Equal(24f, Get<Slider>("RightScoreSlider").maxValue);
        Vector2 pit0 = ((RectTransform)Slot(0).transform).anchoredPosition;
        // Pit 0 sits 120 units from the centre, 15 degrees (PI/12) left of straight down; the
        // ShengXiao0 marker shares its position.
        Assert.Equal(-120 * Mathf.Sin(Mathf.PI / 12), pit0.x, 3);
        Assert.Equal(-120 * Mathf.Cos(Mathf.PI / 12), pit0.y, 3);
        Assert.Equal(-2.8f, ((RectTransform)Slot(6).transform).anchoredPosition.x);
        Assert.Equal(pit0, ((RectTransform)Find("ShengXiao0").transform).anchoredPosition);
        Assert.False(Singleton.Instance.canFirstStep);
        Assert.Equal(UICameraScript.gameTurn.BlackTurn, Ui.currentGameTurn);
        Assert.All(Enumerable.Range(7, 6), i => Assert.True(Unlocked(i)));
        Assert.All(Enumerable.Range(0, 6), i => Assert.False(Unlocked(i)));
    }

    [Fact]
    public void BoardAndPitTextsTurnForAWhitePlayer()
    {
        Game("Single", "White");
        Assert.Equal(180f, Find("LunPan").transform.localEulerAngles.z);
        Assert.Equal(180f, Slot(3).transform.GetChild(0).localEulerAngles.z);
        // Black moves first, so a single-game White player has no pit open.
        Assert.All(Enumerable.Range(0, 13), i => Assert.False(Unlocked(i)));
    }

    [Fact]
    public void SowingFromBlacksLastPitSkipsWhitesStoreAndWraps()
    {
        Game("Single", "Black");
        Board(4, 4, 4, 4, 4, 4, 0, 4, 4, 4, 4, 4, 10, 0);
        Tap("Black6Button");
        Assert.All(Enumerable.Range(7, 6), i => Assert.False(Unlocked(i)));
        // TiLi reads 71 here, against 72 after the same tap in the two-player game below.
        Assert.Equal(71, PlayerPrefs.GetInt("TiLi"));
        Run(4);
        // The 10 stones from slot 12 go one each to 13, 0 to 5 and 7 to 9, skipping White's store
        // 6: 1 + 6 + 3 = 10.
        Assert.Equal(new[] { 5, 5, 5, 5, 5, 5, 0, 5, 5, 5, 4, 4, 0, 1 }, Counts());
        Assert.Equal(0f, Find("BlackBall").transform.localScale.x);
    }

    [Fact]
    public void SowingWorksOnTheTurnedBoardOfAWhitePlayer()
    {
        Game("Double", "White");
        Board(4, 4, 4, 4, 4, 4, 0, 4, 4, 4, 4, 4, 10, 0);
        Tap("Black6Button");
        Assert.Equal(72, PlayerPrefs.GetInt("TiLi"));
        Run(4);
        Assert.Equal(new[] { 5, 5, 5, 5, 5, 5, 0, 5, 5, 5, 4, 4, 0, 1 }, Counts());
    }

    [Fact]
    public void LastStoneInTheOwnStoreGivesAnotherTurn()
    {
        Game("Single", "Black");
        Tap("Black3Button");
        // Black3 (slot 9, 4 stones) sows 10, 11 and 12 and ends in store 13, so Black keeps the
        // turn and DaoJiShiText reads 05 again.
        Run(1.5);
        Assert.Equal(1, Slot(13).currentCount);
        Assert.True(Shows("流转如意"));
        Assert.Equal(UICameraScript.gameTurn.BlackTurn, Ui.currentGameTurn);
        Assert.True(Unlocked(7));
        Assert.Equal("05", TextOf("DaoJiShiText"));
    }

    [Fact]
    public void LastStoneInAnEmptyOwnPitCapturesTheOppositePit()
    {
        Game("Single", "Black");
        Board(4, 4, 4, 4, 5, 4, 0, 1, 0, 4, 4, 4, 4, 2);
        // Black1 moves slot 7's single stone into the empty slot 8. The opposite slot 4 (5 stones)
        // and the landing stone, 6 in all, go to the store: 2 + 6 = 8.
        Tap("Black1Button");
        Run(1);
        Assert.True(Shows("攻其不备"));
        Assert.Equal(8, Slot(13).currentCount);
        Assert.Equal(0, Slot(8).currentCount);
        Assert.Equal(0, Slot(4).currentCount);
        Assert.Equal(UICameraScript.gameTurn.WhiteTurn, Ui.currentGameTurn);
    }

    /// <summary>
    /// In the first case, slot 12's 2 stones end in White's empty slot 0, which is not Black's own
    /// pit. In the second, slot 7's stone lands in Black's empty slot 8, but the opposite slot 4 is
    /// empty. The store check allows for the stone the first case drops in 13.
    /// </summary>
    [Theory]
    [InlineData(new[] { 0, 4, 4, 4, 4, 4, 0, 4, 4, 4, 4, 4, 2, 0 }, 12, 0)]
    [InlineData(new[] { 4, 4, 4, 4, 0, 4, 0, 1, 0, 4, 4, 4, 4, 0 }, 7, 8)]
    public void LastStoneInAnEmptyPitWithoutACaptureJustPassesTheTurn(int[] board, int pit, int landing)
    {
        Game("Single", "Black");
        Board(board);
        Tap(pit);
        Run(2);
        Assert.Equal(1, Slot(landing).currentCount);
        Assert.Equal(0, Slot(13).currentCount - (pit == 12 ? 1 : 0));
        Assert.False(Shows("攻其不备"));
        Assert.Equal(UICameraScript.gameTurn.WhiteTurn, Ui.currentGameTurn);
    }

    [Fact]
    public void TurnChangeLocksThePitsAndPointsTheArrowAtTheOpponent()
    {
        Game("Single", "Black");
        Tap("Black1Button");
        for (int i = 0; i < 200 && Ui.currentGameTurn == UICameraScript.gameTurn.BlackTurn; i++) Engine.Step();
        Engine.Step();
        Assert.Equal("GoLeft", Get<Animator>("GameTurnArrowImage").playing);
        Assert.All(Enumerable.Range(0, 13), i => Assert.False(Unlocked(i)));
        Assert.Equal("05", TextOf("DaoJiShiText"));
    }

    /// <summary>
    /// On each board the single stone in slot 12 ends in 13, leaving one side empty. Case one:
    /// Black sweeps 10 onto its 6 (16) against White's 10. Case two: White sweeps 18 onto its 2
    /// (20) against Black's 4. Case three: Black sweeps 5 onto its 5 (10) against 10.
    /// </summary>
    [Theory]
    [InlineData(new[] { 0, 0, 0, 0, 0, 0, 10, 2, 2, 2, 2, 2, 1, 5 }, 13, 16, "你赢了!")]
    [InlineData(new[] { 3, 3, 3, 3, 3, 3, 2, 0, 0, 0, 0, 0, 1, 3 }, 6, 20, "胜败乃兵家常事！")]
    [InlineData(new[] { 0, 0, 0, 0, 0, 0, 10, 1, 1, 1, 1, 1, 1, 4 }, 13, 10, "棋逢对手!")]
    public void WhenOneSideIsEmptyTheOtherSweepsIntoItsStoreAndTheStoresAreCompared(int[] board, int store, int total, string result)
    {
        Game("Single", "Black");
        Board(board);
        Tap("Black6Button");
        Run(1);
        // The first pit of the sweeping side: 7 for store 13, 0 for store 6.
        int last = store - 6;
        Assert.True(Slot(last).canFinalRotate);
        Assert.Null(Singleton.Instance.lastGameResultString);
        Run(2);
        Assert.Equal(total, Slot(store).currentCount);
        Assert.False(Slot(last).gameObject.activeSelf);
        Assert.Equal(result, Singleton.Instance.lastGameResultString);
    }

    /// <summary>Black's last stone lands in its store, which then holds more than the win score.</summary>
    static void BlackPassesTheWinScore(string mode, string side)
    {
        Game(mode, side);
        // Black3's last stone lands in store 13, taking it from 24 to 25.
        Board(4, 4, 4, 4, 4, 4, 0, 4, 4, 4, 4, 4, 4, 24);
        Tap("Black3Button");
        Run(1.5);
    }

    [Fact]
    public void AStoreAboveTheWinScoreWinsAtOnceAndTheResultSceneShowsIt()
    {
        BlackPassesTheWinScore("Single", "Black");
        Assert.Equal("你赢了!", Singleton.Instance.lastGameResultString);
        Assert.Equal(1, PlayerPrefs.GetInt("WinTimesSingle"));
        Assert.NotNull(Find("OrangeFlash"));
        RunUntil("ResultScene", 4);
        Engine.Step();
        Assert.Equal("你赢了!", TextOf("ResultText"));
        Assert.True(SingletonSource(2).isPlaying);
    }

    [Fact]
    public void TwoPlayerWinsNameTheWinningColour()
    {
        BlackPassesTheWinScore("Double", "White");
        Assert.Equal("黑方胜利！", Singleton.Instance.lastGameResultString);
        Assert.Equal(0, PlayerPrefs.GetInt("WinTimesDouble"));
        Assert.NotNull(Find("BlueFlash"));
    }

    [Fact]
    public void StoreCountsShowOnTheScoreTextAndSlider()
    {
        Game("Single", "Black");
        Tap("Black3Button");
        Run(1.5);
        Assert.Equal("0", TextOf("Black3ButtonCount"));
        Assert.Equal("5", TextOf("Black4ButtonCount"));
        Assert.Equal("1", TextOf("ScoreTextLeft"));
        // 23 is the win score 24 less Black's single store stone.
        Assert.Equal(23f, Get<Slider>("LeftScoreSlider").value);
    }
}
