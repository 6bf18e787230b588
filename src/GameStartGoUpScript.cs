/*
 * Moves this UI element up at speed units per second until its anchored y passes 93, then snaps it
 * to 93 and stops.
 */
using UnityEngine;

public class GameStartGoUpScript : MonoBehaviour
{

    public float speed;//向上运动的速度
    public int targetPositionY;
    bool hasDone = false;

    void Start()
    {
        // Start overwrites any target set in the Inspector, so the element always stops at 93.
        targetPositionY = 93;
    }

    void Update()
    {

        if (!hasDone)
        {
            GoUp();
        }
    }

    void GoUp()
    {

        Vector3 pos = this.GetComponent<RectTransform>().anchoredPosition;

        float newPositionY = this.GetComponent<RectTransform>().anchoredPosition.y + speed * Time.deltaTime;
        //进行一个判断，到达目标坐标值停止
        if (newPositionY > targetPositionY)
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
