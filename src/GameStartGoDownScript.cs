/*
 * Slides this UI element down at speed units per second until its anchored y reaches a target
 * chosen from the object's name in Start. It then snaps the element onto the target and stops
 * moving it for good.
 */
using UnityEngine;

public class GameStartGoDownScript : MonoBehaviour
{
    public int speed;//向下运动的速度
    int targetPositionY;
    bool hasDone = false;

    void Awake()
    {

    }

    void Start()
    {

        // Names not listed here leave targetPositionY at 0.
        switch (this.gameObject.name)
        {
            case "LeftScoreBar":
                targetPositionY = 448;
                break;
            case "RightScoreBar":
                targetPositionY = 448;
                break;
            case "LeftScoreSlider":
                targetPositionY = 448;
                break;
            case "RightScoreSlider":
                targetPositionY = 448;
                break;
            case "WinImage":
                targetPositionY = 453;
                break;
            case "ScoreTextLeft":
                targetPositionY = 492;
                break;
            case "ScoreTextRight":
                targetPositionY = 492;
                break;
            case "SettingsButton":
                targetPositionY = 575;
                break;

        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!hasDone)
        {
            GoDown();
        }
    }

    void GoDown()
    {
        Vector3 pos = this.GetComponent<RectTransform>().anchoredPosition;

        // Example: with y 500, speed 200 and deltaTime 0.02, the new y is 496. Once a step would
        // pass below the target, e.g. 450 to 446 with target 448, the branch below sets y to
        // exactly 448.
        float newPositionY = this.GetComponent<RectTransform>().anchoredPosition.y - speed * Time.deltaTime;
        //进行一个判断，到达目标坐标值停止
        if (newPositionY < targetPositionY)
        {
            //直接将目标坐标赋值给面板
            hasDone = true;
            this.GetComponent<RectTransform>().anchoredPosition = new Vector3(pos.x, targetPositionY, pos.z);
        }
        else
        {
            //如果没达目标坐标就继续移动
            this.GetComponent<RectTransform>().anchoredPosition = new Vector3(pos.x, newPositionY, pos.z);
        }
    }



}
