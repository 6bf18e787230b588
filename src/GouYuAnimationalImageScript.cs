using UnityEngine;

public class GouYuAnimationalImageScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// 播放动画后关闭，添加体力上限
    /// </summary>
    public void AnimationDone()
    {
        //增加体力上限
        GameObject.Find("TiLiText").GetComponent<TiLiTextScript>().AddBreakingMaxTiLi(108);
        // Marks the bonus as given so that others reading this flag can skip it.
        Singleton.Instance.hasAddedBreakableTiLi = true;
    }
}
