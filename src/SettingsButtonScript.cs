/*
 * Runs the in-game settings button and its panel. The button toggles the panel's Big animation
 * flag and enables a mask that can collapse the panel again. The music and sound toggles are wired
 * in Start to handlers that pass the new state to the Singleton. Music also saves MusicIsOn and
 * mutes the UICamera's source, and sound mutes the first two AudioSources on GameSoundObject.
 * Conceding opens a confirm panel, and confirming declares the other side the winner through
 * UICameraScript.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingsButtonScript : MonoBehaviour
{

    GameObject panel;
    GameObject musicToggle;
    GameObject soundToggle;

    GameObject uiCamera;
    GameObject gameSoundObj;
    GameObject settingsButtonMask;
    GameObject confirmPanel;

    void Awake()
    {
        panel = transform.GetChild(0).gameObject;
        // The toggles sit one level down inside the panel's first and second children.
        musicToggle = panel.transform.GetChild(0).GetChild(0).gameObject;
        soundToggle = panel.transform.GetChild(1).GetChild(0).gameObject;

        uiCamera = GameObject.Find("UICamera");
        gameSoundObj = GameObject.Find("GameSoundObject");
        settingsButtonMask = GameObject.Find("SettingsButtonMask");
        // The confirm panel is the parent's sixth child (index 5), so sibling order matters.
        confirmPanel = transform.parent.GetChild(5).gameObject;
    }

    // Use this for initialization
    void Start()
    {
        InitToggleClickEvent();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 设置音乐和音效开关的回调方法
    /// </summary>
    void InitToggleClickEvent()
    {
        // The value passed in is ignored; each handler reads isOn from the toggle itself.
        musicToggle.GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
        {
            ClickMusicToggle();
        });
        soundToggle.GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
        {
            ClickSoundToggle();
        });
    }


    /// <summary>
    /// 点击设置按钮，展开或收起设置面板
    /// </summary>
    public void ClickSettingsButton()
    {
        bool big = panel.GetComponent<Animator>().GetBool("Big");
        panel.GetComponent<Animator>().SetBool("Big", !big);
        // The mask is turned on even when this click closes the panel; SettingsButtonMaskScript
        // turns it off on its next press.
        settingsButtonMask.GetComponent<Image>().raycastTarget = true;
    }

    /// <summary>
    /// 初始化音乐和音效的开关状态
    /// </summary>
    public void InitMusicAndSound(bool musicOpened, bool soundOpened)
    {
        // Setting isOn fires onValueChanged, which runs the click handlers and saves the new
        // values.
        musicToggle.GetComponent<Toggle>().isOn = musicOpened;
        // Toggle only raises onValueChanged when the value actually changes, and the listeners
        // exist only after Start. A call that keeps the current state, or that comes before Start,
        // therefore runs no handler and saves nothing.
        soundToggle.GetComponent<Toggle>().isOn = soundOpened;
    }

    /// <summary>
    /// 点击了音乐开关按钮
    /// </summary>
    public void ClickMusicToggle()
    {
        if (musicToggle.GetComponent<Toggle>().isOn)
        {
            Singleton.Instance.SetMusic(true);
            //记录存档
            PlayerPrefs.SetInt("MusicIsOn", 1);
            //打开主音源
            uiCamera.GetComponent<AudioSource>().mute = false;
        }
        else
        {
            Singleton.Instance.SetMusic(false);
            //记录存档
            PlayerPrefs.SetInt("MusicIsOn", 0);
            //关闭主音源
            uiCamera.GetComponent<AudioSource>().mute = true;
        }
    }

    /// <summary>
    /// 点击了音效开关按钮
    /// </summary>
    public void ClickSoundToggle()
    {
        Debug.Log("点击音效");
        if (soundToggle.GetComponent<Toggle>().isOn)
        {
            Singleton.Instance.SetSoundEffect(true);
            // Both channels are muted together, so GameSoundObject needs at least two
            // AudioSources.
            AudioSource[] asArray = gameSoundObj.GetComponents<AudioSource>();
            AudioSource ads1 = asArray[0];
            AudioSource ads2 = asArray[1];
            ads1.mute = false;
            ads2.mute = false;
        }
        else
        {
            Singleton.Instance.SetSoundEffect(false);
            AudioSource[] asArray = gameSoundObj.GetComponents<AudioSource>();
            AudioSource ads1 = asArray[0];
            AudioSource ads2 = asArray[1];
            ads1.mute = true;
            ads2.mute = true;
        }
    }

    /// <summary>
    /// 点击了认输按钮
    /// </summary>
    public void ClickRenShu()
    {
        //收起设置面板
        transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("Big", false);
        // The mask is cleared here because the panel is collapsed directly rather than through a
        // mask press.
        settingsButtonMask.GetComponent<Image>().raycastTarget = false;

        confirmPanel.SetActive(true);
    }

    /// <summary>
    /// 确认认输的回调方法
    /// </summary>
    public void ConfirmRenShu()
    {
        //收起确认认输面板，执行认输逻辑。
        confirmPanel.SetActive(false);

        //给对方进行胜利设定
        if (Singleton.Instance.playerSide.Equals("White"))
        {
            // The player's opponent is declared the winner; a playerSide that is neither White nor
            // Black declares none.
            uiCamera.GetComponent<UICameraScript>().WhoWin("Black");
        }else if(Singleton.Instance.playerSide.Equals("Black"))
        {
            uiCamera.GetComponent<UICameraScript>().WhoWin("White");
        }
    }

    /// <summary>
    /// 取消认输的回调方法
    /// </summary>
    public void ConfirmButtonNo()
    {
        confirmPanel.SetActive(false);
    }
}
