/*
 * Places a panel and its first twelve children at given anchored positions, where child i takes
 * entry i of the list.
 */
using System.Collections;
using UnityEngine;

public class ShengXiaoScript : MonoBehaviour {

    public ArrayList positionArray;

    void Awake() {
        positionArray = new ArrayList();
    }

    void Start () {
		
	}
	
	void Update () {
		
	}

    /// <summary>
    /// The parameter shadows the field, so the list passed in is used, and it needs at least 12
    /// Vector2 entries or the index or cast throws.
    /// </summary>
    public void SetShengXiaoPosition(ArrayList positionArray, Vector2 panelPosition) {
        // 面板位置
        GetComponent<RectTransform>().anchoredPosition = panelPosition;
        // 各生肖位置
        for (int i = 0; i < 12; i++) {
            gameObject.transform.GetChild(i).gameObject.GetComponent<RectTransform>().anchoredPosition = (Vector2)positionArray[i];
        }
    }

}
