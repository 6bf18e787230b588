/*
 * In Awake, lays out the 14 children of ButtonPanel: children 6 and 13 get fixed positions, and
 * the other 12 are placed on a ring whose positions are also handed to ShengXiaoScript. When the
 * player is White, the first child of every button is turned 180 degrees, and each later side
 * change turns it again. GameStart waits one second, fires each button's appear animation and then
 * calls UICameraScript.SetButton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainBoardScript : MonoBehaviour {

    void Awake ()
	{
        SetButtonPosition();
        if(Singleton.Instance.playerSide.Equals("White"))
        {
            SetTextRotation();
        }
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

    /// <summary>
    /// 翻转十二生肖文字
    /// </summary>
    void SetTextRotation()
    {
        //获得12个按钮
        GameObject buttonPanel = GameObject.Find("ButtonPanel");
        //面板内每个按钮的子物体包含了裤衩和文字，都循环设置
        for(int i = 0; i < 14; i++)
        {
            // Rotate adds to the current angle, so each call flips the text and two calls restore
            // it.
            buttonPanel.transform.GetChild(i).GetChild(0).gameObject.GetComponent<RectTransform>().Rotate(new Vector3(0, 0, 180));
        }
    }

    //改变阵营后的回调方法
    public void ChangeSidePanelYES()
    {
        SetTextRotation();
    }

    /// <summary>
    /// UIController开始进行第0步之后调用此方法，12生肖渐出。
    /// </summary>
    public void GameStart()
    {
        StartCoroutine(ButtonShow());
    }


    IEnumerator ButtonShow()
    {
        yield return new WaitForSeconds(1f);
        GameObject buttonPanel = GameObject.Find("ButtonPanel");
        for(int i = 0; i < 14; i++)
        {
            buttonPanel.transform.GetChild(i).gameObject.GetComponent<Animator>().SetTrigger("BeginAppear");
        }
        GameObject.Find("UICamera").GetComponent<UICameraScript>().SetButton();
    }


    /// <summary>
    /// 设置十二生肖位置。
    /// </summary>
    void SetButtonPosition()
    {
        //获得面板中心到黑六按钮的长度
        Vector2 tempPosition = GameObject.Find("Black6Button").GetComponent<RectTransform>().anchoredPosition;
        // The ring radius is Black6Button's distance from the panel origin, read before any button
        // is moved.
        float length = Vector2.Distance(tempPosition, Vector2.zero);
        //获取12个按钮
        GameObject buttonPanel = GameObject.Find("ButtonPanel");
        //将位置依次存入该数组
        ArrayList tempArrayList = new ArrayList();
        //首先设置黑白的位置，再计算周围10个的位置
        for (int i = 0; i < 14; i++)
        {
            if(i == 6)
            {
                buttonPanel.transform.GetChild(i).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-2.8f, 116.9f);
            }
            else if(i == 13)
            {
                buttonPanel.transform.GetChild(i).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-2.2f, -122.6f);
            }
            else
            {
                // Children 0 to 5 take slots 0 to 5, and children 7 to 12 take slots 6 to 11,
                // skipping the fixed child 6.
                int count = i;
                if (i > 6)
                {
                    count--;
                }
                GameObject tempObj = buttonPanel.transform.GetChild(i).gameObject;
                // Slot n sits at angle 15 + 30n degrees, with x = -r·sin and y = -r·cos. Slot 0 at
                // 15 degrees is about (-0.26r, -0.97r), just left of straight down. Slot 2 at 75
                // degrees is near the left side, and the slots continue round in 30-degree steps.
                Vector2 position = new Vector2(-length * Mathf.Sin((30f * 0.5f + 30f * count) * Mathf.PI / 180f), -length * Mathf.Cos((30f * 0.5f + 30f * count) * Mathf.PI / 180f));
                tempObj.GetComponent<RectTransform>().anchoredPosition = position;
                // The list holds only the 12 ring positions in slot order; the two fixed positions
                // are not added.
                tempArrayList.Add(position);
            }
        }

        //给12生肖控制器设置位置
        GameObject.Find("ShengXiaoPanel").GetComponent<ShengXiaoScript>().positionArray = tempArrayList;
        GameObject.Find("ShengXiaoPanel").GetComponent<ShengXiaoScript>().SetShengXiaoPosition
            (tempArrayList, this.GetComponent<RectTransform>().anchoredPosition);
    }

}
