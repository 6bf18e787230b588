/*
 * Drives the settings screen's three panels (sound, role, person), keeping at most one open, by
 * sending the Animator trigger "Big" to open a panel and "Small" to close it. Each Click method
 * remembers whether its own panel was open, calls ClearUpPanel to close all three and reset the
 * flags, then opens its panel only if it had been closed, so a second tap on the same button just
 * closes it. The open state is mirrored into BackGroundScript.isChildButtonShowing. Awake also
 * fills the person panel with single- and two-player counts from PlayerPrefs and stores a level
 * from 1 to 4 in Singleton.playerLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsPanelScript : MonoBehaviour {

    private GameObject soundPanel;
    private GameObject rolePanel;
    private GameObject personPanel;

    private bool soundIsShowing = false;
    private bool roleIsShowing = false;
    private bool personIsShowing = false;

    private GameObject backGround;

    private GameObject levelText;

	void Awake () {
        // Child indexes are fixed: the sound panel is child 0's child 0, the person panel is child
        // 2's child 1, and the level text is that panel's child 2, so reordering the hierarchy
        // breaks these lookups.
        soundPanel = transform.GetChild(0).GetChild(0).gameObject;
        rolePanel = GameObject.Find("RoleTextScrollView");
        personPanel = transform.GetChild(2).GetChild(1).gameObject;

        levelText = transform.GetChild(2).GetChild(1).GetChild(2).gameObject;

        // personPanel and levelText must already be set, because these two calls write into them.
        InitialPersonText();
        InitialPersonLevel();

        backGround = GameObject.Find("BackGround");
    }
	
	void Start () {
		
	}
	
	void Update () {
		
	}

    public void ClickSound() {
        Singleton.Instance.PlayButtonEffect();
        // Read before ClearUpPanel, which sets every flag to false.
        bool wasShowing = soundIsShowing;
        ClearUpPanel();
        if (wasShowing) {
            soundPanel.GetComponent<Animator>().ResetTrigger("Big");
            soundPanel.GetComponent<Animator>().SetTrigger("Small");
        }
        else {
            // ClearUpPanel has just set "Small"; resetting it keeps that pending trigger from
            // firing after "Big".
            soundPanel.GetComponent<Animator>().ResetTrigger("Small");
            soundPanel.GetComponent<Animator>().SetTrigger("Big");
            soundIsShowing = true;
            backGround.GetComponent<BackGroundScript>().isChildButtonShowing = true;
        }
    }

    public void ClickRole() {
        Singleton.Instance.PlayButtonEffect();
        bool wasShowing = roleIsShowing;
        ClearUpPanel();
        if (wasShowing) {
            rolePanel.GetComponent<Animator>().ResetTrigger("Big");
            rolePanel.GetComponent<Animator>().SetTrigger("Small");
        }
        else {
            rolePanel.GetComponent<Animator>().ResetTrigger("Small");
            rolePanel.GetComponent<Animator>().SetTrigger("Big");
            roleIsShowing = true;
            backGround.GetComponent<BackGroundScript>().isChildButtonShowing = true;
        }
    }

    public void ClickPerson() {
        Singleton.Instance.PlayButtonEffect();
        bool wasShowing = personIsShowing;
        ClearUpPanel();
        if (wasShowing) {
            personPanel.GetComponent<Animator>().ResetTrigger("Big");
            personPanel.GetComponent<Animator>().SetTrigger("Small");
        }
        else {
            personPanel.GetComponent<Animator>().ResetTrigger("Small");
            personPanel.GetComponent<Animator>().SetTrigger("Big");
            personIsShowing = true;
            backGround.GetComponent<BackGroundScript>().isChildButtonShowing = true;
        }
    }

    /// <summary>
    /// Sends "Small" to all three panels, drops their flags and tells the background nothing is
    /// open; callers set the flag back to true when they open one.
    /// </summary>
    public void ClearUpPanel() {
        soundIsShowing = roleIsShowing = personIsShowing = false;
        soundPanel.GetComponent<Animator>().ResetTrigger("Big");
        soundPanel.GetComponent<Animator>().SetTrigger("Small");
        rolePanel.GetComponent<Animator>().ResetTrigger("Big");
        rolePanel.GetComponent<Animator>().SetTrigger("Small");
        personPanel.GetComponent<Animator>().ResetTrigger("Big");
        personPanel.GetComponent<Animator>().SetTrigger("Small");
        backGround.GetComponent<BackGroundScript>().isChildButtonShowing = false;
    }

    private void InitialPersonText() {
        // With no single-player games the ratio is not computed, and the text shows zeros.
        if (PlayerPrefs.GetInt("TotalPlayTimesSingle") == 0) {
            personPanel.transform.GetChild(0).gameObject.GetComponent<Text>().text = 
                "单人胜率: 0%" + "\n" + 
                "总局数: 0场" + "\n" +
                "胜场数: 0场";
        }
        else {
            // The ratio is shown as a percentage with two decimals; for example, 3 wins in 8 games
            // gives 37.50.
            string winPercentage = ((float)PlayerPrefs.GetInt("WinTimesSingle") / PlayerPrefs.GetInt("TotalPlayTimesSingle") * 100).ToString("f2");
            personPanel.transform.GetChild(0).gameObject.GetComponent<Text>().text = 
                "<color=green>单人模式胜率: </color>" + winPercentage + "%" + "\n" +
                "胜场数: " + PlayerPrefs.GetInt("WinTimesSingle") + "场" + "\n" +
                "总局数: " + PlayerPrefs.GetInt("TotalPlayTimesSingle") + "场";
        }
        // The two-player line is written in both branches, and PlayerPrefs.GetInt returns 0 when
        // the key is absent.
        personPanel.transform.GetChild(1).gameObject.GetComponent<Text>().text = 
            "<color=green>双人模式总局数: </color>" + PlayerPrefs.GetInt("TotalPlayTimesDouble") + "场";
    }

    private void InitialPersonLevel() {
        // With no single games this quotient is not a usable ratio, so it is replaced by 0 below,
        // which lands in tier 1.
        float winPercentageFloat = (float)PlayerPrefs.GetInt("WinTimesSingle") / PlayerPrefs.GetInt("TotalPlayTimesSingle");
        if (PlayerPrefs.GetInt("TotalPlayTimesSingle") == 0) {
            winPercentageFloat = 0;
        }
        string levelString;
        int levelInt;
        // Tiers by win ratio are below 0.25 for 1, below 0.5 for 2, below 0.75 for 3, and 4
        // otherwise; for example, 5 wins of 8 is 0.625, which gives tier 3.
        if (winPercentageFloat < 0.25f) {
            levelString = "<color=green>棋士</color>";
            levelInt = 1;
        }
        else if (winPercentageFloat >= 0.25 && winPercentageFloat < 0.5f) {
            levelString = "<color=blue>棋师</color>";
            levelInt = 2;
        }
        else if (winPercentageFloat >= 0.5f && winPercentageFloat < 0.75f) {
            levelString = "<color=purple>棋王</color>";
            levelInt = 3;
        }
        else {
            levelString = "<color=red>棋圣</color>";
            levelInt = 4;
        }
        levelText.GetComponent<Text>().text = levelString;
        Singleton.Instance.playerLevel = levelInt;
    }
}
