/*
 * Drives the game scene with taps, pointer presses and timed runs. It checks the settings popup
 * and its mask, the saved music and effect toggles, and resigning through the confirm panel. It
 * also checks the landing preview shown while a pit is held, and the move sound. Popup and Mask
 * read the popup's Big animator flag and whether the mask image catches pointer presses; both are
 * true only while the popup is open.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControlsTests : GameTest
{
    static bool Popup() => Get<Animator>("SettingsPopup").GetBool("Big");
    static bool Mask() => Get<Image>("SettingsButtonMask").raycastTarget;

    [Fact]
    public void SettingsButtonOpensThePopupAndAPressOnTheMaskClosesIt()
    {
        Game("Single", "Black");
        Tap("SettingsButton");
        Assert.True(Popup() && Mask());
        Player.Down("SettingsButtonMask");
        Assert.False(Popup() || Mask());
        Tap("SettingsButton");
        Tap("SettingsButton");
        Assert.False(Popup());
    }

    [Fact]
    public void GameTogglesStartFromTheSavedSettingsAndSwitchTheSources()
    {
        // The saved music setting is written before the scene is entered, so the music toggle and
        // the camera's source must start from it: off and muted.
        PlayerPrefs.SetInt("MusicIsOn", 0);
        Enter("GamingScene", "Single", "Black");
        Engine.Step();
        var effects = Find("GameSoundObject").GetComponents<AudioSource>();
        Assert.True(Get<AudioSource>("UICamera").mute);
        Assert.False(Get<Toggle>("GameMusicToggle").isOn);
        Assert.False(effects[0].mute || effects[1].mute);
        Tap("SettingsButton");
        // The music toggle started off, so one tap turns it on. The sound toggle started on, so
        // its tap turns effects off, muting both GameSoundObject sources and the singleton's
        // source 0.
        Tap("GameMusicToggle");
        Assert.Equal(1, PlayerPrefs.GetInt("MusicIsOn"));
        Assert.False(Get<AudioSource>("UICamera").mute || SingletonSource(3).mute);
        Tap("GameSoundToggle");
        Assert.Equal(0, PlayerPrefs.GetInt("SoundEffectsIsOn"));
        Assert.True(effects[0].mute && effects[1].mute && SingletonSource(0).mute);
    }

    [Fact]
    public void ResignAsksForConfirmationAndThenTheOtherSideWins()
    {
        Game("Single", "Black");
        Tap("SettingsButton");
        Tap("RenShuButton");
        Assert.False(Popup() || Mask());
        Tap("ConfirmNo");
        Assert.Null(Find("ConfirmPanel"));
        Assert.Null(Singleton.Instance.lastGameResultString);
        Tap("RenShuButton");
        Tap("ConfirmYes");
        Assert.Null(Find("ConfirmPanel"));
        Assert.Equal("胜败乃兵家常事！", Singleton.Instance.lastGameResultString);
    }

    [Fact]
    public void HoldingAPitPreviewsWhereItsStonesWouldLand()
    {
        Game("Single", "Black");
        // Slot 12 holds 10 stones, so Black6 would sow them into 13, 0 to 5 and 7 to 9, skipping
        // White's store 6. Those are the ten lit slots checked below, with 9 the last.
        Board(4, 4, 4, 4, 4, 4, 0, 4, 4, 4, 4, 4, 10, 0);
        Player.Down("Black6Button");
        Run(0.2);
        // At 0.2 s slot 13, the first landing slot, is not lit yet; by 0.3 s all ten are.
        Assert.False(Slot(13).GetComponent<Animator>().GetBool("Alpha"));
        Run(0.1);
        var lit = Enumerable.Range(0, 14).Where(i => Slot(i).GetComponent<Animator>().GetBool("Alpha"));
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 7, 8, 9, 13 }, lit);
        // Release starts QuitAlpha on the last lit slot, 9, and sows nothing: slot 12 still holds
        // 10.
        Player.Up("Black6Button");
        Assert.True(Slot(9).GetComponent<Animator>().GetBool("QuitAlpha"));
        Assert.Equal(10, Slot(12).currentCount);
    }

    [Fact]
    public void HoldingALockedPitShowsNothing()
    {
        Game("Single", "Black");
        Player.Down("White1Button");
        Run(0.5);
        Assert.DoesNotContain(Enumerable.Range(0, 14), i => Slot(i).GetComponent<Animator>().GetBool("Alpha"));
    }

    [Fact]
    public void EachMoveLoopsTheWaterSoundAndFadesItOut()
    {
        Game("Single", "Black");
        var water = Find("GameSoundObject").GetComponents<AudioSource>()[0];
        Tap("Black1Button");
        Assert.True(water.isPlaying && water.loop);
        Assert.Equal("水滴移动", water.clip.name);
        Run(1.1);
        Assert.True(water.isPlaying && water.volume < 1);
        Run(1);
        Assert.False(water.isPlaying);
        Assert.Null(water.clip);
        Assert.Equal(1f, water.volume);
    }

    [Fact]
    public void AMoveStartedWhileBothSoundChannelsAreBusyStillEnds()
    {
        Game("Double", "Black");
        // Black1 and Black3 each move a single stone into a filled pit (slots 8 and 10, 4 stones
        // each), so the turn simply passes. Slot 10 ends at 5.
        Board(1, 4, 4, 4, 4, 4, 0, 1, 4, 1, 4, 4, 4, 0);
        Tap("Black1Button");
        Run(0.56);
        Tap("ChangeSideNo");
        Run(0.16);
        Tap("White1Button");
        Run(0.3);
        Assert.Equal(UICameraScript.gameTurn.BlackTurn, Ui.currentGameTurn);
        Tap("Black3Button");
        Run(0.5);
        Assert.Equal(1, Slot(10).currentCount - 4);
        Assert.Equal(UICameraScript.gameTurn.WhiteTurn, Ui.currentGameTurn);
    }

    [Fact]
    public void TheTurnArrowShowsAndTheGameMusicStartsTwoSecondsLater()
    {
        Game("Single", "Black");
        Run(0.5);
        Assert.Equal(1f, Get<Image>("GameTurnArrowImage").color.a);
        Assert.False(Get<AudioSource>("UICamera").isPlaying);
        Run(2);
        Assert.True(Get<AudioSource>("UICamera").isPlaying);
    }
}
