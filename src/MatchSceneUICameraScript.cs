/*
 * Shows a matchmaking wait screen. Update writes the time since Start as mm:ss, and MakePoint runs
 * once a second to cycle the dots and roll for a match. A successful roll disables the cancel
 * button, counts the game in ADGamingTimes and starts the fade-out. ClickCancel stops the
 * coroutines and returns to the title scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MatchSceneUICameraScript : MonoBehaviour {

    GameObject pointText;//来回点号的文字
    GameObject daoJiShiText;//倒计时文字

    int currentPointCount;//当前点号的个数

    System.DateTime startTime;

    void Awake()
    {
        pointText = GameObject.Find("...Text");
        daoJiShiText = GameObject.Find("DaoJiShiText");
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(MakePoint());
        startTime = System.DateTime.Now;
    }

    // Update is called once per frame
    void Update()
    {
        System.TimeSpan tempSpan = System.DateTime.Now - startTime;
        // TimeSpan.Minutes and Seconds are components rather than totals, so after an hour the
        // display starts again: 1 h 2 min 5 s shows 02:05.
        string timerText = string.Format("{0:D2}:{1:D2}", tempSpan.Minutes, tempSpan.Seconds);
        daoJiShiText.GetComponent<Text>().text = timerText;
    }

    /// <summary>
    /// 生成小点点
    /// </summary>
    IEnumerator MakePoint()
    {
        // Each round waits one second, then either ends on a match or starts a fresh MakePoint for
        // the next round.
        yield return new WaitForSeconds(1f);
        currentPointCount++;
        // The dots cycle once per second: counts 1, 2 and 3 show two, three and four dots, and
        // count 4 resets to 0 with one dot.
        if (currentPointCount == 1)
        {
            pointText.GetComponent<Text>().text = "..";
        }
        else if (currentPointCount == 2)
        {
            pointText.GetComponent<Text>().text = "...";
        }
        else if (currentPointCount == 3)
        {
            pointText.GetComponent<Text>().text = "....";
        }
        else if (currentPointCount == 4)
        {
            currentPointCount = 0;
            pointText.GetComponent<Text>().text = ".";
        }

        //测试成功进行匹配
        if (Random.Range(0, 3) < 1)
        {
            GameObject.Find("CancelButton").GetComponent<Button>().interactable = false;
            int tempTimes = PlayerPrefs.GetInt("ADGamingTimes");
            PlayerPrefs.SetInt("ADGamingTimes", tempTimes + 1);
            MatchSuccess();
            yield break;
        }

        //进行下一轮循环
        StartCoroutine(MakePoint());
    }

    public void ClickCancel()
    {
        //停止协程，停止音乐，按钮音效,加载主页。
        StopAllCoroutines();
        Singleton.Instance.StopPlayTitleBGM();
        Singleton.Instance.PlayButtonEffect();
        Singleton.Instance.LoadScene("TitleScene");
    }

    void MatchSuccess()
    {
        StopCoroutine(MakePoint());
        GameObject.Find("Text").GetComponent<Text>().text = "匹配成功";
        GameObject.Find("Panel").GetComponent<Animator>().SetTrigger("FadeOut");
        GameObject.Find("ZhuanChang").GetComponent<Animator>().ResetTrigger("ZhuanChangFadeOut");
    }

}
