/*
 * Keeps one object alive across scenes that holds match settings (mode, side, level, stamina
 * flags, last result) and owns the game's audio. Awake keeps the first instance, marks it to
 * survive scene loads, and destroys later copies. AudioSource components are collected in
 * component order into soundObjArray and used by index: 0 for button clicks, 1 for the game-start
 * sound, and 2 and 3 for music, with 3 carrying the title track. The two mute switches save their
 * state to PlayerPrefs and mute the matching pair of sources.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Singleton : MonoBehaviour {

    public static Singleton Instance { get; private set; }

    public int Value { get; set; }

    // 对弈模式
    public string playMode;

    // 玩家执子
    public string playerSide;

    // 第一步是否有效
    public bool canFirstStep = true;

    // 是否可以调换下方位置
    public bool canChangeSide;

    // 音效
    public float soundValue;

    // 总额外时间
    public int totalExtraTime;

    // 声音组件集合(数组)
    public ArrayList soundObjArray;

    // 对弈结果语音(全局)
    public string lastGameResultString;
    public AudioClip lastGameResultClip;

    // 协程
    private Coroutine secondCoroutine;

    public int playerLevel;

    public int ADGamingTimes;

    public bool hasAddedBreakableTiLi = false;

    public string nextSceneName;

    void Awake() {
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        } else {
            Destroy(gameObject);
        }

        // The order of AudioSource components on this object fixes every index used below.
        soundObjArray = new ArrayList();
        for (int i = 0; i < GetComponents<AudioSource>().Length; i++) {
            soundObjArray.Add(GetComponents<AudioSource>()[i]);
        }

        Input.backButtonLeavesApp = true; // 返回键退出应用
    }
    
    public void LoadScene(string sceneName) {
        GameObject zhuanchang = GameObject.Find("ZhuanChang");
        // The scene is not loaded here; the name is stored and the transition animation is
        // triggered.
        nextSceneName = sceneName;
        zhuanchang.GetComponent<Animator>().SetTrigger("ZhuanChang");
    }

    // 比赛开始提示音
    public void PlaySoundGameStart() {
        AudioSource ads = (AudioSource)soundObjArray[1];
        ads.Play();
    }

    // 按钮音效
    public void PlayButtonEffect() {
        AudioClip buttonClip = Resources.Load<AudioClip>("Sounds/点击按钮_1_2");
        AudioSource ads = (AudioSource)soundObjArray[0];
        ads.PlayOneShot(buttonClip);
    }

    // 清除上局结果提示音
    public void ClearLastGameInfo() {
        lastGameResultString = null;
        lastGameResultClip = null;
    }

    public void ResetSingleton() {
        // Clears only side, mode and side swapping, while level, sound and result fields keep
        // their values.
        playerSide = null;
        playMode = null;
        canChangeSide = false;
    }

    public void PlayFirstMusic() {
        AudioSource ads = (AudioSource)soundObjArray[3];
        ads.Stop();

        AudioClip ac = Resources.Load<AudioClip>("Sounds/启动应用_1_1");
        ads.clip = ac;
        ads.loop = false;
        ads.Play();

        // The handle lets StopPlayTitleBGM cancel the pending switch; without it, the looping
        // track would still start after leaving the title.
        secondCoroutine = StartCoroutine(PlaySecondMusic(ac.length));
    }

    IEnumerator PlaySecondMusic(float delay) {
        AudioSource ads = (AudioSource)soundObjArray[3];
        // Waits for the intro clip's length plus 0.3 s, then swaps source 3 to the looping
        // main-screen track.
        yield return new WaitForSeconds(delay + 0.3f);

        ads.Stop();
        ads.clip = null;

        AudioClip ac = Resources.Load<AudioClip>("Sounds/游戏背景主界面");
        ads.clip = ac;
        ads.loop = true;
        ads.Play();
    }

    public void StopPlayTitleBGM() {
        AudioSource ads = (AudioSource)soundObjArray[3];
        ads.Stop();
        if (secondCoroutine != null) {
            StopCoroutine(secondCoroutine);
            secondCoroutine = null;
        }
    }

    // 是否开启背景音乐
    public void SetMusic(bool isOn) {
        if (isOn) {
            PlayerPrefs.SetInt("MusicIsOn", 1);
        }
        else {
            PlayerPrefs.SetInt("MusicIsOn", 0);
        }
        AudioSource ads0 = (AudioSource)soundObjArray[2];
        AudioSource ads1 = (AudioSource)soundObjArray[3];
        ads0.mute = !isOn;
        ads1.mute = !isOn;
    }

    // 是否开启按键声音
    public void SetSoundEffect(bool isOn) {
        if (isOn) {
            PlayerPrefs.SetInt("SoundEffectsIsOn", 1);
        }
        else {
            PlayerPrefs.SetInt("SoundEffectsIsOn", 0);
        }
        AudioSource ads0 = (AudioSource)soundObjArray[0];
        AudioSource ads1 = (AudioSource)soundObjArray[1];
        ads0.mute = !isOn;
        ads1.mute = !isOn;
    }
}
