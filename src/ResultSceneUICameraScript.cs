/*
 * Drives the result scene. Start blocks input with the mask, shows the saved result text and plays
 * its clip. After 0.1 s it either raises the ad panel, when ADGamingTimes has reached five, or
 * unblocks input. The ad-panel buttons remove the panel and unblock input after a delay. One more
 * game needs TiLi above 0 and picks a random side, then goes to matchmaking in single mode or
 * straight to GamingScene otherwise. Returning home clears the Singleton's game state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ResultSceneUICameraScript : MonoBehaviour {

    public GameObject winText;
    public GameObject mask;
    public GameObject adPanel;

    void Awake()
    {
        // The Inspector value of mask is replaced by this lookup.
        mask = GameObject.Find("MaskBG");
    }

    // Use this for initialization
    void Start () {
        mask.GetComponent<Image>().raycastTarget = true;
        winText.GetComponent<Text>().text = Singleton.Instance.lastGameResultString;
        AudioSource ads = (AudioSource)Singleton.Instance.soundObjArray[2];
        ads.PlayOneShot(Singleton.Instance.lastGameResultClip);

        StartCoroutine(IfShowADPanel());
    }

    // Update is called once per frame
    void Update () {
		
	}

    IEnumerator IfShowADPanel()
    {
        yield return new WaitForSeconds(0.1f);
        // GetInt returns 0 for a missing key, so a fresh install does not show the ad panel.
        if(PlayerPrefs.GetInt("ADGamingTimes") >= 5)
        {
            //不会破坏，会恢复，但mask一直为真。会出现播放广告停的情况
            adPanel.GetComponent<ADPanelScript>().ADPanelUp();
        }
        else
        {
            mask.GetComponent<Image>().raycastTarget = false;
        }
    }

    IEnumerator BreakMaskBG(float delay)
    {
        yield return new WaitForSeconds(delay);
        mask.GetComponent<Image>().raycastTarget = false;
    }

    /// <summary>
    /// 播放广告后再来一局的回调方法
    /// </summary>
    public void ClickPlayAD()
    {
        adPanel.GetComponent<ADPanelScript>().RemovePanel();
        StartCoroutine(BreakMaskBG(1.0f));
        Singleton.Instance.GetComponent<ADScript>().PlayPlayTimesAD();
    }

    /// <summary>
    /// 取消播放广告的回调方法
    /// </summary>
    public void ClickCancel()
    {
        StartCoroutine(BreakMaskBG(0.5f));
        adPanel.GetComponent<ADPanelScript>().RemovePanel();
        // Setting the count to 3 rather than 0 makes the panel come back after two more counted
        // games, at 5.
        PlayerPrefs.SetInt("ADGamingTimes", 3);
    }

    /// <summary>
    /// 点击再来一局，按照单机还是双机进行判断
    /// </summary>
    public void ClickOneMoreGame()
    {
        Singleton.Instance.ClearLastGameInfo();
        Singleton.Instance.PlayButtonEffect();
        //如果还有体力则能进行挑战
        if (PlayerPrefs.GetInt("TiLi") > 0)
        {
            //确定阵营
            if (Random.Range(0, 2) == 0)
            {
                Singleton.Instance.playerSide = "White";
            }
            else
            {
                Singleton.Instance.playerSide = "Black";
            }

            if(Singleton.Instance.playMode.Equals("Single"))
            {
                Singleton.Instance.LoadScene("MatchScene");
            }
            else
            {
                //如果是双机模式，总对局给次数减一，下次调用选对手场景时可再扣1，共2
                int tempTimes = PlayerPrefs.GetInt("ADGamingTimes");
                PlayerPrefs.SetInt("ADGamingTimes", tempTimes + 1);
                //增加双机对局进行的次数
                int tempTotalTimes = PlayerPrefs.GetInt("TotalPlayTimesDouble");
                PlayerPrefs.SetInt("TotalPlayTimesDouble", tempTotalTimes + 1);
                //准备对局音效
                ((AudioSource)Singleton.Instance.soundObjArray[1]).Play();
                Singleton.Instance.LoadScene("GamingScene");
            }
            
        }
        else//如果体力为0，重置信息且返回主页
        {
            // With no TiLi left, the player is sent back home with the game state cleared.
            ResetAndReturn();
        }
    }

    /// <summary>
    /// 点击返回主页，该方法要重置节点信息和Singleton信息。
    /// </summary>
    public void ClickReturnHome()
    {
        Singleton.Instance.PlayButtonEffect();
        ResetAndReturn();
    }

    /// <summary>
    /// 清空上局信息并返回主页
    /// </summary>
    void ResetAndReturn()
    {
        Singleton.Instance.ClearLastGameInfo();
        Singleton.Instance.ResetSingleton();
        Singleton.Instance.LoadScene("TitleScene");
    }
}
