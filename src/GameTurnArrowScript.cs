/*
 * Makes the turn arrow image fully opaque when shown and, on the first step, starts the UICamera's
 * background music two seconds later.
 */
using UnityEngine;

public class GameTurnArrowScript : MonoBehaviour {

    GameObject uiCamera;

	// Use this for initialization
	void Start () {
        uiCamera = GameObject.Find("UICamera");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// 箭头显示
    /// </summary>
    public void ArrowShow()
    {
        PlayBGM();
        // Only the alpha is raised to 1; the color's RGB is kept.
        if (GetComponent<UnityEngine.UI.Image>().color.a < 1)
        {
            Color imageColor = GetComponent<UnityEngine.UI.Image>().color;
            GetComponent<UnityEngine.UI.Image>().color = new Color(imageColor.r, imageColor.g, imageColor.b, 1f);
        }
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    void PlayBGM()
    {
        //如果是第一步，加载背景音乐
        if (uiCamera.GetComponent<UICameraScript>().theFirstStep)
        {
            // Invoke calls RealPlayBGM by name after 2 seconds, so renaming that method breaks the
            // call without a compile error.
            Invoke("RealPlayBGM", 2f);
        }
    }

    void RealPlayBGM()
    {
        GameObject.Find("UICamera").GetComponent<AudioSource>().Play();
    }
}
