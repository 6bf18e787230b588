using UnityEngine;
using UnityEngine.UI;

public class TitleButtonScript : MonoBehaviour {
	
	void Start () {
        if (!GetComponent<Button>().interactable) {
            GetComponent<Button>().interactable = true;
        }
	}
	
	void Update () {
		
	}

    /// <summary>
    /// A tap that starts a game disables the button at once to stop double taps starting two games;
    /// Start re-enables it when the scene loads again.
    /// </summary>
    public void ClickButton() {
        Singleton.Instance.PlayButtonEffect();
        
        // With no stamina the ad panel is opened instead of a game and the button stays usable;
        // stamina is not spent here.
        if (PlayerPrefs.GetInt("TiLi") > 0) {
            GetComponent<Button>().interactable = false;
            // The button's tag doubles as the play mode name, so it must be "Single" or the
            // double-player tag.
            Singleton.Instance.playMode = this.gameObject.tag;
            
            // 确定执子
            if (Random.Range(0, 2) == 0) {
                Singleton.Instance.playerSide = "White";
            }
            else {
                Singleton.Instance.playerSide = "Black";
            }
            Debug.Log("玩家：" + Singleton.Instance.playerSide);

            if (CompareTag("Single")) {
                // 单人模式
                Singleton.Instance.LoadScene("MatchScene");
            }
            else {
                // 双人模式
                if (!PlayerPrefs.HasKey("TotalPlayTimesDouble")) {
                    PlayerPrefs.SetInt("TotalPlayTimesDouble", 0);
                }
                int times = PlayerPrefs.GetInt("TotalPlayTimesDouble");
                // Two-player games are counted when started, not when finished; the ad counter
                // goes up with them.
                PlayerPrefs.SetInt("TotalPlayTimesDouble", times + 1);
                int ADTimes = PlayerPrefs.GetInt("ADGamingTimes");
                PlayerPrefs.SetInt("ADGamingTimes", ADTimes+1);

                Singleton.Instance.StopPlayTitleBGM();
                Singleton.Instance.PlaySoundGameStart();
                Singleton.Instance.LoadScene("GamingScene");
            }
        }
        else {
            GameObject ADPanel = GameObject.Find("ADPanel");
            ADPanel.GetComponent<ADPanelScript>().ADPanelUp();
        }
    }
}
