// The host's scene builders: they stand in for the game's Unity scenes and prefabs,
// creating the objects the scripts look up, their components, inspector
// values, button targets and animator clips.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each game scene in code. Register maps the four scene names to builder methods, and when
/// the Engine loads a scene by name it runs that builder. The builder creates the named
/// GameObjects, adds their components, sets their inspector fields and wires UI events. Objects get
/// the exact names and tags the game scripts look up, and most listeners find their target script
/// by name or GetComponent only when they fire, so a listener can be wired before its component
/// exists. Prefab-like objects are turned into templates with Engine.MakeTemplate and handed to
/// scripts for copying. Title also creates the kept Singleton and, once, the ZhuanChang transition.
/// Animator clips are declared with a length and the messages they send when they end.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Engine.LoadScene looks builders up by exactly these names and throws a
        // KeyNotFoundException for any other name, so a renamed scene must be renamed here too.
        Engine.RegisterScene("TitleScene", Title);
        Engine.RegisterScene("MatchScene", Match);
        Engine.RegisterScene("GamingScene", Gaming);
        Engine.RegisterScene("ResultScene", Result);
    }

    /// <summary>
    /// Every builder places its objects through this helper, and with no parent the object is a
    /// root. The cast assumes every transform is a RectTransform, as the engine's copy code also
    /// does.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        ((RectTransform)g.transform).anchoredPosition = new Vector2(x, y);
        return g;
    }

    /// <summary>
    /// The setup runs right after the component is added. During a scene build, Awake is held back
    /// until the builder returns (see Engine.LoadScene), so fields set here are already in place
    /// when Awake runs.
    /// </summary>
    static T Add<T>(GameObject g, Action<T> setup = null) where T : Component, new()
    {
        T c = g.AddComponent<T>();
        setup?.Invoke(c);
        return c;
    }

    static GameObject Label(string name, GameObject parent, string text = "")
    {
        var g = Obj(name, parent);
        Add<Text>(g).text = text;
        return g;
    }

    /// <summary>
    /// The lambdas passed in look up their script only when clicked, so the script may be added to
    /// the scene after the button.
    /// </summary>
    static GameObject Btn(string name, GameObject parent, UnityAction onClick)
    {
        var g = Obj(name, parent);
        Add<Button>(g).onClick.AddListener(onClick);
        return g;
    }

    /// <summary>
    /// The toggle's new value is passed to onChange, though every caller here ignores it.
    /// </summary>
    static GameObject Tgl(string name, GameObject parent, UnityAction<bool> onChange)
    {
        var g = Obj(name, parent);
        Add<Toggle>(g).onValueChanged.AddListener(onChange);
        return g;
    }

    /// <summary>
    /// This is a portrait canvas, 720 by 1280. Title, Match and Result parent it under their
    /// UICamera, while Gaming leaves it a root.
    /// </summary>
    static GameObject Canvas(GameObject parent = null)
    {
        var c = Obj("Canvas", parent);
        Add<Canvas>(c);
        ((RectTransform)c.transform).sizeDelta = new Vector2(720, 1280);
        return c;
    }

    /// <summary>
    /// This is a silent clip whose length is 4000 samples over 8000 Hz, that is 0.5 seconds.
    /// AudioSource uses only the clip's length.
    /// </summary>
    static AudioClip Blank(string name) => AudioClip.Create(name, 4000, 1, 8000, false);

    /// <summary>
    /// The object is looked up by name when this is called, not when the scene is built, so each
    /// call finds whichever object of that name is live at that moment.
    /// </summary>
    static T Script<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>The kept objects: the Singleton (a duplicate removes itself) and, once, the transition.</summary>
    static void Kept()
    {
        var singleton = Obj("Singleton");
        Add<Singleton>(singleton);
        Add<ADScript>(singleton);
        // GetComponents returns the sources in the order they were added, so the next line gives
        // the GameStart clip to the second one only.
        for (int i = 0; i < 4; i++) Add<AudioSource>(singleton);
        singleton.GetComponents<AudioSource>()[1].clip = Blank("GameStart");
        // When a ZhuanChang from an earlier Title load is still live, the camera and transition
        // are not built again. Only the Singleton is created anew.
        if (GameObject.Find("ZhuanChang") != null) return;
        var camera = Obj("ZhuanChangCamera");
        Add<Camera>(camera);
        Add<ZhuanChangCameraScript>(camera);
        var zhuanChang = Obj("ZhuanChang", camera);
        // A clip's name is also the trigger that starts it. ZhuanChang sends OnAnimationEnded to
        // this object 0.5 s after it starts, and ZhuanChangFadeOut sends nothing.
        Add<Animator>(zhuanChang).AddClip("ZhuanChang", 0.5f, "OnAnimationEnded").AddClip("ZhuanChangFadeOut", 0.5f);
        Add<ZhuanChangScript>(zhuanChang);
    }

    static void Title()
    {
        Kept();
        // PlayGuide becomes a template, so it takes no part in the scene. It is given to
        // TitleUICamera as playGuidePre, to be copied from.
        var guide = Engine.MakeTemplate(Obj("PlayGuide"));
        var guideImage = Obj("GuideImage", guide);
        Add<Image>(guideImage);
        Add<FirstPlayGuideScript>(guideImage).fadeSpeed = 1;
        Add<Button>(Obj("GuideButton", guideImage));

        var camera = Obj("UICamera");
        Add<Camera>(camera);
        Add<CameraController>(camera);
        Add<TitleUICamera>(camera).playGuidePre = guide;
        Add<AudioSource>(camera);
        var canvas = Canvas(camera);
        // BGEffect holds Effects, which holds Effect0 and Effect1, each a particle system with a
        // ParticleScaler.
        var effects = Obj("Effects", Obj("BGEffect", camera));
        for (int i = 0; i < 2; i++)
        {
            var effect = Obj("Effect" + i, effects);
            Add<ParticleSystem>(effect);
            Add<ParticleScaler>(effect);
        }
        Obj("GuideLayer", camera);

        var background = Obj("BackGround", canvas);
        Add<Image>(background);
        var imagePanel = Obj("ImagePanel", canvas);
        // ImagePanel is created first so that it can be passed in as BackGroundScript's imagePanel
        // field.
        Add<BackGroundScript>(background).imagePanel = imagePanel;
        Add<BGAspectScript>(background);
        Add<Image>(imagePanel);

        var panel = Obj("SettingsPanel", canvas, 0, -840);
        ((RectTransform)panel.transform).sizeDelta = new Vector2(720, 400);
        Add<SettingsPanelScript>(panel);
        // Both local functions find their script only when a listener fires: SoundPanel by name,
        // and the settings script from the panel captured here.
        PanelBGScript Sound() => Script<PanelBGScript>("SoundPanel");
        SettingsPanelScript Settings() => panel.GetComponent<SettingsPanelScript>();
        // SoundPanel is a child of SoundButton, and the toggles and labels below hang under
        // SoundPanel.
        var soundPanel = Obj("SoundPanel", Btn("SoundButton", panel, () => Settings().ClickSound()));
        Add<Animator>(soundPanel);
        Add<PanelBGScript>(soundPanel);
        // The toggle's new value is discarded; PanelBGScript is only told that this toggle was
        // clicked.
        Tgl("MusicToggle", soundPanel, _ => Sound().ClickMusicToggle());
        Label("MusicLabel", soundPanel, "音乐");
        Label("SoundLabel", soundPanel, "音效");
        Tgl("SoundEffectsToggle", soundPanel, _ => Sound().ClickSoundEffectsToggle());
        Add<Animator>(Obj("RoleTextScrollView", Btn("RoleButton", panel, () => Settings().ClickRole())));
        var person = Btn("PersonButton", panel, () => Settings().ClickPerson());
        Label("PersonLabel", person, "个人");
        var personPanel = Obj("PersonPanel", person);
        Add<Animator>(personPanel);
        Label("StatsText", personPanel);
        Label("DoubleText", personPanel);
        Label("LevelText", personPanel);
        var playMode = Obj("PlayMode", panel);
        Add<Image>(playMode);
        Add<PlayMode>(playMode);
        // This loop makes SingleButton and DoubleButton, tagged Single and Double. Each lambda
        // captures its own start, since foreach gives a new variable on each pass. The click
        // listener is added before TitleButtonScript, which it finds only when clicked.
        foreach (var mode in new[] { "Single", "Double" })
        {
            var start = Obj(mode + "Button", playMode);
            start.tag = mode;
            Add<Button>(start).onClick.AddListener(() => start.GetComponent<TitleButtonScript>().ClickButton());
            Add<TitleButtonScript>(start);
        }

        // Arrow clicks go to the background's BackGroundScript, found at click time.
        var arrow = Btn("Arrow", canvas, () => background.GetComponent<BackGroundScript>().ClickButton());
        Add<Animator>(arrow);
        Add<TitleSceneArrowScript>(arrow);
        TiLi(canvas);
        // Title names its confirm button ADYesButton and routes both answers to the ADPanelScript
        // found by the name ADPanel.
        AdPanel(canvas, () => Script<ADPanelScript>("ADPanel").ClickYes(), "ADYesButton",
            () => Script<ADPanelScript>("ADPanel").ClickNo());

        var scrollView = Obj("TitleScrollView", canvas);
        Add<Image>(scrollView);
        Add<TitleSceneScrollViewScript>(scrollView);
        // Each change of the scroll position is passed straight to UpToShowTitle on the scroll
        // view's own script.
        Add<ScrollRect>(scrollView).onValueChanged.AddListener(d => scrollView.GetComponent<TitleSceneScrollViewScript>().UpToShowTitle(d));
        Add<Animator>(Obj("AlphaBG", canvas));
    }

    /// <summary>
    /// Title and Result both call this, so both scenes get the same TiLiText and TiLiCountdown
    /// objects with addTiLiEveryXMinutes set to 10.
    /// </summary>
    static void TiLi(GameObject canvas)
    {
        var tiLi = Label("TiLiText", canvas);
        Add<TiLiTextScript>(tiLi).addTiLiEveryXMinutes = 10;
        Label("TiLiCountdown", tiLi);
    }

    /// <summary>
    /// The panel is built hidden by a scale of zero, and its CloseMark starts inactive. Callers
    /// choose only the confirm button's name; the cancel button is always CancelButton1. Result
    /// keeps the returned panel for its script, while Title ignores it.
    /// </summary>
    static GameObject AdPanel(GameObject canvas, UnityAction yes, string yesName, UnityAction cancel)
    {
        var ad = Obj("ADPanel", canvas);
        ad.transform.localScale = new Vector3(0, 0, 0);
        Add<ADPanelScript>(ad);
        Btn(yesName, ad, yes);
        var cancelButton = Btn("CancelButton1", ad, cancel);
        Label("CancelText", cancelButton);
        var close = Obj("CloseMark", cancelButton);
        Add<Image>(close);
        close.SetActive(false);
        return ad;
    }

    static void Match()
    {
        var camera = Obj("UICamera");
        Add<MatchSceneUICameraScript>(camera);
        var canvas = Canvas(camera);
        Label("...Text", canvas, ".");
        Label("DaoJiShiText", canvas, "00:00");
        Label("Text", canvas, "正在匹配");
        Btn("CancelButton", canvas, () => camera.GetComponent<MatchSceneUICameraScript>().ClickCancel());
        var panel = Obj("Panel", canvas);
        // FadeOut lasts 0.5 s and then sends StartGame to Panel's scripts. It starts only when
        // something sets the FadeOut trigger.
        Add<Animator>(panel).AddClip("FadeOut", 0.5f, "StartGame");
        Add<MatchScenePanelScript>(panel);
    }

    static void Gaming()
    {
        var canvas = Canvas();
        var mask = Obj("SettingsButtonMask", canvas);
        Add<Image>(mask).raycastTarget = false;
        Add<SettingsButtonMaskScript>(mask);

        // SettingsButton is looked up by name at click time, so the popup and confirm buttons
        // reach the script even though it is added after some of them.
        SettingsButtonScript Settings() => Script<SettingsButtonScript>("SettingsButton");
        var topBar = Obj("TopBar", canvas);
        // The two ScoreText entries get a Text reading 0, and the two bars get an Image. All four
        // start at y 700 under TopBar, with speed 600 for GameStartGoDownScript.
        foreach (var name in new[] { "LeftScoreBar", "RightScoreBar", "ScoreTextLeft", "ScoreTextRight" })
        {
            var g = Obj(name, topBar, 0, 700);
            if (name.StartsWith("ScoreText")) Add<Text>(g).text = "0"; else Add<Image>(g);
            Add<GameStartGoDownScript>(g).speed = 600;
        }
        var settingsButton = Btn("SettingsButton", topBar, () => Settings().ClickSettingsButton());
        ((RectTransform)settingsButton.transform).anchoredPosition = new Vector2(0, 700);
        Add<SettingsButtonScript>(settingsButton);
        Add<GameStartGoDownScript>(settingsButton).speed = 600;
        var popup = Obj("SettingsPopup", settingsButton);
        Add<Animator>(popup);
        Add<Toggle>(Obj("GameMusicToggle", Obj("MusicItem", popup)));
        Add<Toggle>(Obj("GameSoundToggle", Obj("SoundItem", popup)));
        Btn("RenShuButton", popup, () => Settings().ClickRenShu());
        var confirm = Obj("ConfirmPanel", topBar);
        Btn("ConfirmYes", confirm, () => Settings().ConfirmRenShu());
        Btn("ConfirmNo", confirm, () => Settings().ConfirmButtonNo());
        // The confirm panel is built inactive, so nothing under it is awoken when the scene loads.
        confirm.SetActive(false);

        foreach (var side in new[] { "Left", "Right" })
        {
            // The sliders are tagged LeftSlider and RightSlider and also start at y 700 with speed
            // 600.
            var slider = Obj(side + "ScoreSlider", canvas, 0, 700);
            slider.tag = side + "Slider";
            Add<Slider>(slider);
            Add<GameStartGoDownScript>(slider).speed = 600;
        }
        var winImage = Obj("WinImage", canvas, 0, 700);
        Add<Image>(winImage);
        Add<GameStartGoDownScript>(winImage).speed = 600;
        var bottom = Obj("BottomBar", canvas, 0, -100);
        Add<Image>(bottom);
        // The bottom bar is the only GameStartGoUpScript. It starts at y -100 with half the speed
        // of the top items.
        Add<GameStartGoUpScript>(bottom).speed = 300;

        var bonusText = Engine.MakeTemplate(Obj("BonusText"));
        Add<Text>(bonusText);
        // BonusShow plays on entry, that is when a copy's Animator first starts, and after 1 s it
        // sends GoDestroy. The same template goes to DaoJiShiTextScript, to each slot's GameInfo
        // and to UICameraScript.
        Add<Animator>(bonusText).AddClip("BonusShow", 1f, "GoDestroy").Clip("BonusShow").onEntry = true;
        Add<BonusTextScript>(bonusText);

        Label("GameTurnText", canvas);
        var arrow = Obj("GameTurnArrowImage", canvas);
        Add<Image>(arrow).color = new Color(1, 1, 1, 0);
        // GoLeft and GoRight both last 0.5 s and then send ArrowShow.
        Add<Animator>(arrow).AddClip("GoLeft", 0.5f, "ArrowShow").AddClip("GoRight", 0.5f, "ArrowShow");
        Add<GameTurnArrowScript>(arrow);
        Add<DaoJiShiTextScript>(Label("DaoJiShiText", canvas)).bonusTextPref = bonusText;

        var changeSide = Obj("ChangeSidePanel", canvas);
        // ChangeSideUp lasts 0.3 s, then scales the panel to 1 and sends ChangeSidePanelUpped.
        // ChangeSideDown lasts 0.1 s, scales the panel to 0 and then runs AfterChangeSide's
        // OnStateExit. End actions run before messages, so the panel is already at full size when
        // ChangeSidePanelUpped arrives.
        var changeAnimator = Add<Animator>(changeSide).AddClip("ChangeSideUp", 0.3f, "ChangeSidePanelUpped").AddClip("ChangeSideDown", 0.1f);
        changeAnimator.Clip("ChangeSideDown").behaviour = new AfterChangeSide();
        changeAnimator.Clip("ChangeSideUp").end = t => t.localScale = new Vector3(1, 1, 1);
        changeAnimator.Clip("ChangeSideDown").end = t => t.localScale = new Vector3(0, 0, 0);
        // A scale of zero keeps the panel hidden until ChangeSideUp ends.
        changeSide.transform.localScale = new Vector3(0, 0, 0);
        Add<ChangeSidePanelScript>(changeSide);
        Btn("ChangeSideYes", changeSide, () => changeSide.GetComponent<ChangeSidePanelScript>().ClickYESAnimate());
        Btn("ChangeSideNo", changeSide, () => changeSide.GetComponent<ChangeSidePanelScript>().ClickNO());

        // Two ball templates, tagged Black and White, each get a circle of radius 5 for the
        // engine's overlap check.
        var balls = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            balls[i] = Engine.MakeTemplate(Obj(i == 0 ? "BlackBall" : "WhiteBall"));
            balls[i].tag = i == 0 ? "Black" : "White";
            Add<BallScript>(balls[i]).speed = 2;
            Add<Collider2D>(balls[i]).radius = 5;
        }

        var board = Obj("Board", canvas);
        var lunPan = Obj("LunPan", board);
        // Each LunPan clip lasts 1 s and, when it ends, sets the board's z rotation. Normal and
        // 180To360 leave it at 0, while SetUp180 and Current180 leave it at 180. The first two
        // then send GameStart, and the other two send ChangeSidePanelYES. The tuple deconstruction
        // gives each lambda its own angle.
        var lunPanAnimator = Add<Animator>(lunPan).AddClip("Normal", 1f, "GameStart").AddClip("SetUp180", 1f, "GameStart")
            .AddClip("180To360", 1f, "ChangeSidePanelYES").AddClip("Current180", 1f, "ChangeSidePanelYES");
        foreach (var (clip, angle) in new[] { ("Normal", 0f), ("SetUp180", 180f), ("180To360", 0f), ("Current180", 180f) })
            lunPanAnimator.Clip(clip).end = t => t.localEulerAngles = new Vector3(0, 0, angle);
        Add<MainBoardScript>(lunPan);
        var buttonPanel = Obj("ButtonPanel", lunPan);
        // This makes fourteen slots in index order: 0 to 5 are White1Button to White6Button, 6 is
        // WhiteStore, 7 to 12 are Black1Button to Black6Button, and 13 is BlackStore. For example,
        // i = 9 gives "Black" + (9 - 6) + "Button", that is Black3Button. The stores get no Button
        // suffix because + binds tighter than the conditional operator.
        for (int i = 0; i < 14; i++)
        {
            bool store = i == 6 || i == 13;
            string name = i == 6 ? "WhiteStore" : i == 13 ? "BlackStore" : (i < 6 ? "White" + (i + 1) : "Black" + (i - 6)) + "Button";
            // Only slot 12 is offset, to y -120.
            var slot = Obj(name, buttonPanel, 0, i == 12 ? -120 : 0);
            // The tag is the slot index as text, from "0" to "13".
            slot.tag = i.ToString();
            var button = Add<Button>(slot);
            // Slot buttons start non-interactable. A click goes to the slot's GameInfo, found when
            // clicked.
            button.interactable = false;
            button.onClick.AddListener(() => slot.GetComponent<GameInfo>().ClickQiZi());
            Add<Animator>(slot).AddClip("BeginAppear", 0.3f, "ShowPlaySide");
            Add<GameInfo>(slot, g => { g.bonusTextpre = bonusText; g.blackBallPre = balls[0]; g.whiteBallPre = balls[1]; g.speed = 2; });
            Add<AudioSource>(slot);
            // Slot circles have radius 12. A radius-5 ball at unit scale therefore triggers
            // OnTriggerEnter2D once its centre is nearer than 17 units, and again only after it
            // has left that range.
            Add<Collider2D>(slot).radius = 12;
            // Pits start showing 4 and stores 0.
            Label(name + "Count", slot, store ? "0" : "4");
            // Only the two stores get a particle system, placed under, for example,
            // WhiteStoreEffect/WhiteStoreParticle.
            if (store) Add<ParticleSystem>(Obj(name + "Particle", Obj(name + "Effect", slot)));
        }
        var shengXiao = Obj("ShengXiaoPanel", board);
        Add<ShengXiaoScript>(shengXiao);
        for (int i = 0; i < 12; i++) Obj("ShengXiao" + i, shengXiao);

        var sound = Obj("GameSoundObject");
        Add<GameSoundObjectScript>(sound);
        Add<AudioSource>(sound);
        Add<AudioSource>(sound);

        // These templates go to UICameraScript: ScoreParticle, QiZiDisappear with destroyTime 1,
        // and the two flashes. Each flash's Flash clip plays on entry and sends DestroySelf after
        // 1 s.
        var particle = Engine.MakeTemplate(Obj("ScoreParticle"));
        Add<ParticleSystem>(particle);
        Add<ParticleScript>(particle);
        var vanish = Engine.MakeTemplate(Obj("QiZiDisappear"));
        Add<XuanWoScript>(vanish).destroyTime = 1;
        var flashes = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            flashes[i] = Engine.MakeTemplate(Obj(i == 0 ? "OrangeFlash" : "BlueFlash"));
            Add<Animator>(flashes[i]).AddClip("Flash", 1f, "DestroySelf").Clip("Flash").onEntry = true;
            Add<XiQuScript>(flashes[i]);
        }

        var camera = Obj("UICamera");
        // The setup fills all five template fields before Awake, because Awake waits until this
        // builder returns.
        Add<UICameraScript>(camera, u =>
        {
            u.bonusTextPref = bonusText; u.particlePre = particle; u.QiZiDisappearParticlePre = vanish;
            u.orangeFlashPre = flashes[0]; u.blueFlashPre = flashes[1];
        });
        var music = Add<AudioSource>(camera);
        music.clip = Blank("GameMusic");
        // With loop set, the source counts as playing from Play until Stop.
        music.loop = true;
    }

    static void Result()
    {
        var camera = Obj("UICamera");
        var canvas = Canvas(camera);
        // Ui finds the script on the camera at click time. This matters because
        // ResultSceneUICameraScript is added last, after the buttons that call it.
        ResultSceneUICameraScript Ui() => camera.GetComponent<ResultSceneUICameraScript>();
        Add<Image>(Obj("MaskBG", canvas));
        var winText = Label("ResultText", canvas);
        Btn("OneMoreGameButton", canvas, () => Ui().ClickOneMoreGame());
        Btn("HomeButton", canvas, () => Ui().ClickReturnHome());
        TiLi(canvas);
        var gouYu = Obj("GouYuAnimationalImage", canvas);
        Add<Animator>(gouYu).AddClip("GouYuTrigger", 1f, "AnimationDone");
        Add<GouYuAnimationalImageScript>(gouYu);
        var ad = AdPanel(canvas, () => Ui().ClickPlayAD(), "PlayADButton", () => Ui().ClickCancel());
        // The script is added last, so the label and the ad panel it is given already exist.
        Add<ResultSceneUICameraScript>(camera, r => { r.winText = winText; r.adPanel = ad; });
    }
}
