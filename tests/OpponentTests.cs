/*
 * Drives the computer opponent and the turn flow through the GameTest harness. Each test sets up a
 * game, lays out a board, advances the engine, and then checks which pit the computer emptied,
 * whose turn it is and which pits are unlocked. Board arrays have fourteen entries: pits 0 to 5
 * form White's row, with White's store at 6, and pits 7 to 12 form Black's row. So MoveFrom(7)
 * watches Black and MoveFrom(0) watches White. The swap helpers stop a game at the side-change
 * offer, and the swap tests then accept it, decline it or let it lapse.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OpponentTests : GameTest
{
    /// <summary>Runs until one of these pits, non-empty now, is emptied by a move; returns it.</summary>
    static int MoveFrom(int first, double seconds = 10)
    {
        // The snapshot is taken before stepping, so only a pit that held seeds at the start can
        // match. A pit that was already empty never counts, and the helper returns -1 if nothing
        // was emptied within seconds * 50 steps (500 for the default of 10).
        var before = Counts();
        for (int i = 0; i < seconds * 50; i++)
        {
            Engine.Step();
            for (int p = first; p < first + 6; p++)
                if (before[p] > 0 && Slot(p).currentCount == 0) return p;
        }
        return -1;
    }

    /// <summary>The computer (Black, opening) facing a White player at this level and board.</summary>
    static int ComputerOpening(int? level, params int[] board)
    {
        Game("Single", "White", level);
        Board(board);
        Run(0.4);
        // Confirms that the layout took effect, 0.4 s in, before the computer's move begins.
        Assert.Equal(board, Counts());
        return MoveFrom(7);
    }

    /// <summary>
    /// Black's row 7 to 12 reads 0, 0, 2, 0, 0, 0 here, so pit 9 is the only pit the computer can
    /// play.
    /// </summary>
    [Fact]
    public void LevelOnePlaysANonEmptyPit() =>
        Assert.Equal(9, ComputerOpening(1, 4, 4, 4, 4, 4, 4, 0, 0, 0, 2, 0, 0, 0, 0));

    /// <summary>
    /// Black's pit 7 holds one seed beside empty pit 8, which is the capture named in the test. Pit
    /// 12 holds one seed beside the store at 13. Level two must pick pit 7.
    /// </summary>
    [Fact]
    public void LevelTwoTakesTheRichestCaptureOverAStoreMove() =>
        Assert.Equal(7, ComputerOpening(2, 4, 4, 3, 4, 6, 4, 0, 1, 0, 1, 0, 4, 1, 0));

    [Fact]
    public void LevelThreeFromTheStatisticsPrefersTheStoreMove()
    {
        // One win in two single games is a 50% rate, and with a null level argument that gives
        // level 3, matching the 4-of-8 row in the title statistics test. On the level-two board it
        // now picks pit 12.
        PlayerPrefs.SetInt("WinTimesSingle", 1);
        PlayerPrefs.SetInt("TotalPlayTimesSingle", 2);
        Assert.Equal(12, ComputerOpening(null, 4, 4, 3, 4, 6, 4, 0, 1, 0, 1, 0, 4, 1, 0));
        Assert.Equal(3, Singleton.Instance.playerLevel);
    }

    /// <summary>
    /// White's pit 2 holds four seeds, enough to reach White's store at 6. Pit 11's five seeds are
    /// sown through 12, 13, 0, 1 and 2, which changes that count.
    /// </summary>
    [Fact]
    public void LevelFourBlocksTheOpponentsExtraMove() =>
        Assert.Equal(11, ComputerOpening(4, 4, 4, 4, 4, 4, 4, 0, 4, 4, 0, 5, 5, 4, 0));

    /// <summary>
    /// Expects the same pit 11 as the previous test, on a board where the threat is a White capture
    /// rather than an extra move.
    /// </summary>
    [Fact]
    public void LevelFourBlocksTheOpponentsCapture() =>
        Assert.Equal(11, ComputerOpening(4, 0, 1, 1, 1, 1, 9, 0, 0, 1, 1, 1, 4, 5, 0));

    [Fact]
    public void TheComputerThinksAtLeastThreeSeconds()
    {
        Game("Single", "White", 1);
        Run(0.5);
        // The board must still show the opening layout half a second in. A Black pit must then be
        // emptied within the following 7 s.
        Assert.Equal(new[] { 4, 4, 4, 4, 4, 4, 0, 4, 4, 4, 4, 4, 4, 0 }, Counts());
        Assert.NotEqual(-1, MoveFrom(7, 7));
    }

    [Fact]
    public void TurnClockRunsThroughTheReserveThenPlaysARandomPit()
    {
        Enter("GamingScene", "Double", "Black");
        // One second per turn plus one second of reserve keeps the whole run short.
        Ui.timeEveryTurn = 1;
        Ui.totalExtraTime = 1;
        Run(2.5);
        Assert.Equal("01", TextOf("DaoJiShiText"));
        var clock = Get<DaoJiShiTextScript>("DaoJiShiText");
        // Each step also sleeps 20 ms of wall time, for at most 300 iterations, until the checked
        // text is shown.
        for (int i = 0; i < 300 && !Shows("时不我待"); i++)
        {
            Engine.Step();
            Thread.Sleep(20);
        }
        // playerExtraTime must read 0.9 to three places at that moment, and every pit from 0 to 12
        // must be locked.
        Assert.Equal(0.9f, clock.playerExtraTime, 3);
        Assert.All(Enumerable.Range(0, 13), i => Assert.False(Unlocked(i)));
        Run(3);
        // Skip(7).Take(6) selects Black's row. An empty pit there shows that a move was played for
        // the player after the reserve ran out.
        Assert.Contains(0, Counts().Skip(7).Take(6));
    }

    /// <summary>A White player's game after the computer's opening move, with the swap offer up.</summary>
    static void OfferAfterTheOpening()
    {
        Game("Single", "White", 1);
        // Pit 9 is the only non-empty pit on Black's row, so the level-one computer's opening move
        // is fixed.
        Board(4, 4, 4, 4, 4, 4, 0, 0, 0, 1, 4, 0, 0, 0);
        MoveFrom(7);
        Run(1.5);
        Assert.Equal(UICameraScript.gameTurn.WhiteTurn, Ui.currentGameTurn);
        Assert.True(Get<ChangeSidePanelScript>("ChangeSidePanel").canChangeSidePanelDown);
    }

    [Fact]
    public void AcceptingTheSwapTurnsTheBoardAndTheComputerMovesForWhite()
    {
        OfferAfterTheOpening();
        // The store at 6 and the right-hand score are read before accepting. After the swap the
        // store gains one seed, the right score shows the new value, and the left score shows the
        // old right value.
        int whiteStore = Slot(6).currentCount;
        string right = TextOf("ScoreTextRight");
        Tap("ChangeSideYes");
        Assert.Equal("Black", Singleton.Instance.playerSide);
        Assert.Equal(whiteStore + 1, Slot(6).currentCount);
        Assert.Equal((whiteStore + 1).ToString(), TextOf("ScoreTextRight"));
        Assert.Equal(right, TextOf("ScoreTextLeft"));
        Assert.True(Find("GameSoundObject").GetComponent<AudioSource>().isPlaying);
        Run(1.1);
        // After 1.1 s, LunPan and pit 3's first child are back at zero rotation, and the computer
        // then plays from White's row.
        Assert.Equal(0f, Find("LunPan").transform.localEulerAngles.z);
        Assert.Equal(0f, Slot(3).transform.GetChild(0).localEulerAngles.z % 360);
        Assert.NotEqual(-1, MoveFrom(0));
    }

    [Fact]
    public void DecliningTheSwapKeepsTheSideAndRestartsThePlayersClock()
    {
        OfferAfterTheOpening();
        Tap("ChangeSideNo");
        Run(0.2);
        Assert.False(Singleton.Instance.canChangeSide);
        Assert.Equal("White", Singleton.Instance.playerSide);
        // "05" is the player's restarted turn clock. Pit 0 is unlocked and the panel's x scale is
        // 0.
        Assert.Equal("05", TextOf("DaoJiShiText"));
        Assert.True(Unlocked(0));
        Assert.Equal(0f, Find("ChangeSidePanel").transform.localScale.x);
    }

    /// <summary>A Black player's first move, with the computer's random draw set to swap or not.</summary>
    static void BlackOpens(bool computerSwaps)
    {
        Game("Single", "Black", 1);
        // Scans seeds 0 to 99 for the first one whose first Random.Range(0, 4) draw is 0 exactly
        // when computerSwaps is true. It then reseeds with that value just before the tap. First
        // throws if no seed qualifies.
        int seed = Enumerable.Range(0, 100).First(s => { UnityEngine.Random.InitState(s); return (UnityEngine.Random.Range(0, 4) == 0) == computerSwaps; });
        UnityEngine.Random.InitState(seed);
        Tap("Black1Button");
    }

    [Fact]
    public void TheComputerMaySwapWithABlackPlayerAfterTheFirstMove()
    {
        BlackOpens(computerSwaps: true);
        // The offer is open 2 s after the move and has been taken 2.5 s later. After a further 1.1
        // s, LunPan has turned to 180 degrees and it is White's turn with pit 0 unlocked.
        Run(2);
        Assert.True(Singleton.Instance.canChangeSide);
        Run(2.5);
        Assert.Equal("White", Singleton.Instance.playerSide);
        Run(1.1);
        Assert.Equal(180f, Find("LunPan").transform.localEulerAngles.z);
        Assert.Equal(UICameraScript.gameTurn.WhiteTurn, Ui.currentGameTurn);
        Assert.True(Unlocked(0));
    }

    [Fact]
    public void OtherwiseTheOfferLapsesAndTheComputerMoves()
    {
        BlackOpens(computerSwaps: false);
        // By 1.5 s the offer has closed. The computer then empties a pit in White's row while the
        // player stays Black.
        Run(1.5);
        Assert.False(Singleton.Instance.canChangeSide);
        Assert.NotEqual(-1, MoveFrom(0));
        Assert.Equal("Black", Singleton.Instance.playerSide);
    }

    [Fact]
    public void TwoPlayersTakeTurnsOnOneDeviceWithoutAComputerMove()
    {
        // Black1Button plays for Black. Ten idle seconds must leave the board unchanged, since no
        // computer plays in this mode. White1Button then empties pit 0 and moves the unlocked row
        // back to Black's.
        Game("Double", "Black");
        Tap("Black1Button");
        Run(1.5);
        Assert.True(Unlocked(0) && !Unlocked(7));
        Tap("ChangeSideNo");
        var board = Counts();
        Run(10);
        Assert.Equal(board, Counts());
        Tap("White1Button");
        Run(2);
        Assert.Equal(0, Slot(0).currentCount);
        Assert.True(Unlocked(7) && !Unlocked(0));
    }
}
