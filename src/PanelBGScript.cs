/*
 * Backs the title-screen settings panel. Awake makes sure both sound flags exist in PlayerPrefs,
 * defaulting to on, copies them onto the music and sound-effects toggles, and mutes the UICamera's
 * AudioSource when music is off. Clicking a toggle hands its new state to the Singleton.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 在主页的设置面板功能
/// </summary>
public class PanelBGScript : MonoBehaviour {

    GameObject musicToggle;
    GameObject uicamera;
    GameObject soundEffectsToggle;

	void Awake ()
	{
        // The music toggle is the panel's first child and the sound-effects toggle its fourth
        // (index 3), so reordering children breaks these lookups.
        musicToggle = transform.GetChild(0).gameObject;
        uicamera = GameObject.Find("UICamera");
        soundEffectsToggle = transform.GetChild(3).gameObject;

        if(!PlayerPrefs.HasKey("MusicIsOn"))
        {
            PlayerPrefs.SetInt("MusicIsOn", 1);
        }
        if(!PlayerPrefs.HasKey("SoundEffectsIsOn"))
        {
            PlayerPrefs.SetInt("SoundEffectsIsOn", 1);
        }
        //将isOn属性直接赋值，用于覆盖默认值
        musicToggle.GetComponent<Toggle>().isOn = GetMusicIsOnWithPlayerPre();
        soundEffectsToggle.GetComponent<Toggle>().isOn = GetSoundEffectsIsOnWithPlayerPre();
        // Mute is the inverse of the saved music flag, so a saved 0 starts the title music muted.
        uicamera.GetComponent<AudioSource>().mute = !GetMusicIsOnWithPlayerPre();
    }
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

    public void ClickMusicToggle()
    {
        Singleton.Instance.SetMusic(musicToggle.GetComponent<Toggle>().isOn);
    }

    public void ClickSoundEffectsToggle()
    {
        Singleton.Instance.SetSoundEffect(soundEffectsToggle.GetComponent<Toggle>().isOn);
    }

    /// <summary>
    /// 返回存档内音乐是否开启，默认为是，若不是则返回false
    /// </summary>
    bool GetMusicIsOnWithPlayerPre()
    {
        // Only a stored 0 means off; any other value, such as 1 or 2, reads as on.
        if (PlayerPrefs.GetInt("MusicIsOn") == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// 是否开启背景音乐
    /// </summary>
    void SetMusicIsOnToPlayerPre(bool opened)
    {
        if (opened)
        {
            PlayerPrefs.SetInt("MusicIsOn", 1);//不能省略，因为默认可能是0
        }
        else
        {
            PlayerPrefs.SetInt("MusicIsOn", 0);
        }
    }

    /// <summary>
    /// 返回存档内音效是否开启，默认为是，若不是则返回false
    /// </summary>
    bool GetSoundEffectsIsOnWithPlayerPre()
    {
        if (PlayerPrefs.GetInt("SoundEffectsIsOn") == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

}
