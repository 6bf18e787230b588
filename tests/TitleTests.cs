/*
 * Exercises the title scene. This includes the first-start guide, the Arrow slide of BackGround,
 * and the settings panels that open one at a time. It also covers the statistics and rank derived
 * from single-player wins, the music and sound toggles acting on the Singleton's audio sources,
 * the TiLi refill over time, and screen fitting. Title() enters the scene through the GameTest
 * harness. Each test then taps controls, advances time with Run or Step, and reads animator flags,
 * texts, PlayerPrefs values and transforms.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void FirstStartShowsFullStaminaTheGuideAndTheTitleButtons()
    {
        Title(guided: false);
        Assert.Equal("72/72", TextOf("TiLiText"));
        // The countdown pattern accepts any value from 00:09:50 to 00:10:00, which allows for the
        // time spent before the first read.
        Assert.Matches(@"^00:(09:5\d|10:00)$", TextOf("TiLiCountdown"));
        Assert.NotNull(Find("GuideButton"));
        Assert.Contains("棋士", TextOf("LevelText"));
        Assert.Equal(1, Singleton.Instance.playerLevel);
        foreach (var name in new[] { "Arrow", "SoundButton", "RoleButton", "PersonButton", "SingleButton", "DoubleButton" })
            Assert.True(Get<Button>(name).interactable, name);
    }

    [Fact]
    public void GuideSlidesTheBackgroundThenOpensTheRolesAndFadesAway()
    {
        Title(guided: false);
        // HasGuided is already 1 on the first start, which is why the reload at the end shows no
        // PlayGuide. The first guide tap starts the slide up. The second tap opens the role panel
        // before that slide has finished.
        Assert.Equal(1, PlayerPrefs.GetInt("HasGuided"));
        Tap("GuideButton");
        Assert.True(Get<BackGroundScript>("BackGround").goUp);
        Tap("GuideButton");
        Assert.True(Get<Animator>("RoleTextScrollView").GetBool("Big"));
        Assert.False(Get<BackGroundScript>("BackGround").goUp && Get<BackGroundScript>("BackGround").hasUped);
        // PlayGuide is still present at 0.5 s and gone by 1.1 s.
        Run(0.5);
        Assert.NotNull(Find("PlayGuide"));
        Run(0.6);
        Assert.Null(Find("PlayGuide"));

        Engine.LoadScene("TitleScene");
        Engine.Step();
        Assert.Null(Find("PlayGuide"));
    }

    [Fact]
    public void ArrowSlidesTheBackgroundUpByThePanelHeightAndBack()
    {
        Title();
        var background = (RectTransform)Find("BackGround").transform;
        float start = background.anchoredPosition.y;
        Tap("Arrow");
        Run(0.2);
        // While sliding, the arrow is disabled and BackGround moves level with ImagePanel. By 0.6
        // s it has risen 390 units and the arrow is enabled again.
        Assert.False(Get<Button>("Arrow").interactable);
        Assert.Equal(background.anchoredPosition.y, ((RectTransform)Find("ImagePanel").transform).anchoredPosition.y);
        Run(0.4);
        Assert.Equal(start + 390, background.anchoredPosition.y);
        Assert.True(Get<Button>("Arrow").interactable);
        Tap("Arrow");
        Run(0.6);
        Assert.Equal(start, background.anchoredPosition.y);
    }

    [Fact]
    public void SlideWaitsWhileAPanelIsOpenAndABackgroundTapClosesIt()
    {
        Title();
        var background = (RectTransform)Find("BackGround").transform;
        Tap("Arrow");
        Run(0.2);
        // Opening a panel mid-slide holds BackGround at its current height. A tap on BackGround
        // closes the panel, and the slide then completes.
        Tap("SoundButton");
        float held = background.anchoredPosition.y;
        Run(0.5);
        Assert.Equal(held, background.anchoredPosition.y);
        Tap("BackGround");
        Assert.False(Get<BackGroundScript>("BackGround").isChildButtonShowing);
        Assert.True(Get<Animator>("SoundPanel").GetBool("Small"));
        Run(0.5);
        Assert.True(Get<BackGroundScript>("BackGround").hasUped);
    }

    [Fact]
    public void SettingsPanelsOpenOneAtATimeAndCloseOnASecondTapOrAPlayModePress()
    {
        Title();
        Tap("SoundButton");
        Assert.True(Get<Animator>("SoundPanel").GetBool("Big"));
        // Opening the role panel while SoundPanel is big shrinks SoundPanel. A second tap on
        // RoleButton closes its own panel, and a pointer press on PlayMode closes the person
        // panel.
        Tap("RoleButton");
        Assert.True(Get<Animator>("RoleTextScrollView").GetBool("Big"));
        Assert.False(Get<Animator>("SoundPanel").GetBool("Big"));
        Tap("RoleButton");
        Assert.False(Get<Animator>("RoleTextScrollView").GetBool("Big"));
        Assert.True(Get<Animator>("RoleTextScrollView").GetBool("Small"));
        Tap("PersonButton");
        Player.Down("PlayMode");
        Assert.True(Get<Animator>("PersonPanel").GetBool("Small"));
        Assert.False(Get<Animator>("PersonPanel").GetBool("Big"));
    }

    [Fact]
    public void APanelClosedByABackgroundTapOpensOnOneTap()
    {
        Title();
        Tap("Arrow");
        Run(1);
        Tap("PersonButton");
        // After the slide up, a BackGround tap closes the person panel. A single further tap must
        // reopen it and set isChildButtonShowing again.
        Tap("BackGround");
        Tap("PersonButton");
        Assert.True(Get<Animator>("PersonPanel").GetBool("Big"));
        Assert.True(Get<BackGroundScript>("BackGround").isChildButtonShowing);
    }

    /// <summary>
    /// Each row pairs wins and games with the shown rate and rank. 3 of 8 is 37.50 and level 2, 0
    /// of 0 shows 0% and level 1, 4 of 8 is 50.00 and level 3, and 3 of 4 is 75.00 and level 4. The
    /// two-player count of 5 is shown with its unit.
    /// </summary>
    [Theory]
    [InlineData(3, 8, "37.50", "棋师", 2)]
    [InlineData(0, 0, "单人胜率: 0%", "棋士", 1)]
    [InlineData(4, 8, "50.00", "棋王", 3)]
    [InlineData(3, 4, "75.00", "棋圣", 4)]
    public void PersonStatisticsShowTheRateAndSetTheRank(int wins, int games, string stats, string rank, int level)
    {
        PlayerPrefs.SetInt("WinTimesSingle", wins);
        PlayerPrefs.SetInt("TotalPlayTimesSingle", games);
        PlayerPrefs.SetInt("TotalPlayTimesDouble", 5);
        Title();
        Assert.Contains(stats, TextOf("StatsText"));
        Assert.Contains("5场", TextOf("DoubleText"));
        Assert.Contains(rank, TextOf("LevelText"));
        Assert.Equal(level, Singleton.Instance.playerLevel);
    }

    [Fact]
    public void MusicAndSoundTogglesSaveTheSettingAndMuteSingletonsSources()
    {
        Title();
        Assert.Equal(1, PlayerPrefs.GetInt("MusicIsOn"));
        Assert.Equal(1, PlayerPrefs.GetInt("SoundEffectsIsOn"));
        Assert.True(Get<Toggle>("MusicToggle").isOn && Get<Toggle>("SoundEffectsToggle").isOn);
        // The music toggle controls sources 2 and 3, and the sound-effects toggle controls sources
        // 0 and 1. Each toggle saves 0 or 1 under its own key.
        Tap("MusicToggle");
        Assert.Equal(0, PlayerPrefs.GetInt("MusicIsOn"));
        Assert.True(SingletonSource(2).mute && SingletonSource(3).mute);
        Assert.False(SingletonSource(0).mute);
        Tap("SoundEffectsToggle");
        Assert.Equal(0, PlayerPrefs.GetInt("SoundEffectsIsOn"));
        Assert.True(SingletonSource(0).mute && SingletonSource(1).mute);
        Tap("MusicToggle");
        Assert.Equal(1, PlayerPrefs.GetInt("MusicIsOn"));
        Assert.False(SingletonSource(3).mute);
    }

    [Fact]
    public void SavedMusicOffMutesTheTitleCameraAndShowsTheToggleOff()
    {
        // A stored 0 is applied on entry: the UICamera audio source starts muted and the toggle
        // starts off.
        PlayerPrefs.SetInt("MusicIsOn", 0);
        Title();
        Assert.True(Get<AudioSource>("UICamera").mute);
        Assert.False(Get<Toggle>("MusicToggle").isOn);
    }

    [Fact]
    public void TitleMusicPlaysTheIntroThenLoopsTheMenuTrack()
    {
        Title();
        var music = SingletonSource(3);
        // Source 3 starts the intro clip without looping. Between 0.78 and 0.82 s it switches to
        // the looping menu clip.
        Assert.Equal("启动应用_1_1", music.clip.name);
        Assert.True(music.isPlaying && !music.loop);
        Run(0.78);
        Assert.Equal("启动应用_1_1", music.clip.name);
        Run(0.04);
        Assert.Equal("游戏背景主界面", music.clip.name);
        Assert.True(music.isPlaying && music.loop);
    }

    [Fact]
    public void StoppingTheTitleMusicCancelsTheSwitch()
    {
        Title();
        // StopPlayTitleBGM stops playback and cancels the pending switch, so a second later the
        // intro clip is still loaded and silent.
        Singleton.Instance.StopPlayTitleBGM();
        Run(1);
        Assert.Equal("启动应用_1_1", SingletonSource(3).clip.name);
        Assert.False(SingletonSource(3).isPlaying);
    }

    /// <summary>
    /// The rule is one point per whole 10 minutes away, up to 72. 50 with 24 minutes gives 52, and
    /// 70 with 60 minutes stops at 72. 100 with 60 minutes stays at 100, because a value already
    /// above the cap is kept.
    /// </summary>
    [Theory]
    [InlineData(50, 24, "52/72")]
    [InlineData(70, 60, "72/72")]
    [InlineData(100, 60, "100/72")]
    public void StaminaRefillsOnePointPerWholeIntervalAwayUpToTheCap(int tiLi, int minutesAway, string shown)
    {
        PlayerPrefs.SetInt("TiLi", tiLi);
        // LastRecordTime is written with DateTime.ToString(), so it uses the current culture's
        // format.
        PlayerPrefs.SetString("LastRecordTime", DateTime.Now.AddMinutes(-minutesAway).ToString());
        Title();
        Assert.Equal(shown, TextOf("TiLiText"));
    }

    [Fact]
    public void StaminaCountdownAddsAPointWhenItRunsOut()
    {
        PlayerPrefs.SetInt("TiLi", 10);
        Title();
        StaminaCountdownDue();
        Engine.Step(2);
        Assert.Equal("11/72", TextOf("TiLiText"));
        // After the refill, the countdown starts again close to ten minutes.
        Assert.Matches(@"^00:(09:5\d|10:00)$", TextOf("TiLiCountdown"));
    }

    [Fact]
    public void ScreenFittingForThe720By1280Canvas()
    {
        Title();
        // These are the expected fit values for the 720 by 1280 canvas. They are orthographic size
        // 5, no viewport x offset, a BackGround 1280 tall at y 0, and Effect0 at unit scale and
        // unit start size.
        Assert.Equal(5f, Get<Camera>("UICamera").orthographicSize);
        Assert.Equal(0f, Get<Camera>("UICamera").rect.x);
        Assert.Equal(1280f, ((RectTransform)Find("BackGround").transform).sizeDelta.y);
        Assert.Equal(0f, ((RectTransform)Find("BackGround").transform).anchoredPosition.y);
        Assert.Equal(1f, Find("Effect0").transform.localScale.x);
        Assert.Equal(1f, Get<ParticleSystem>("Effect0").main.startSize.constant);
    }

    [Fact]
    public void ArrowRepeatsGoEveryThreeSeconds()
    {
        Title();
        var arrow = Get<Animator>("Arrow");
        Run(2.9);
        // Go is not set at 2.9 s but is set by 3.1 s. After a reset, it is set again within the
        // next 3 s.
        Assert.False(arrow.GetBool("Go"));
        Run(0.2);
        Assert.True(arrow.GetBool("Go"));
        arrow.ResetTrigger("Go");
        Run(3);
        Assert.True(arrow.GetBool("Go"));
    }

    [Fact]
    public void DownwardDragOnTheScrollViewShowsTheTitleOnce()
    {
        Title();
        // An upward drag of 5 does nothing. A downward drag sets Add and stops the scroll view
        // catching raycasts, so it cannot fire again.
        Player.Drag("TitleScrollView", 0, 5);
        Assert.False(Get<Animator>("AlphaBG").GetBool("Add"));
        Player.Drag("TitleScrollView", 0, -5);
        Assert.True(Get<Animator>("AlphaBG").GetBool("Add"));
        Assert.False(Get<Image>("TitleScrollView").raycastTarget);
    }
}
