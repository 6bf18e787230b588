/*
 * Opens the title panel once on a downward drag: UpToShowTitle checks for a negative y delta, and
 * ShowPanel then clears canShowPanel, stops this image from catching raycasts, and triggers
 * AlphaBG's "Add" animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleSceneScrollViewScript : MonoBehaviour {

    private GameObject settingsPanel;
    private GameObject alphaBG;

    public bool canShowPanel = true;

    void Awake() {
        settingsPanel = GameObject.Find("SettingsPanel");
        alphaBG = GameObject.Find("AlphaBG");
    }

    void Start () {
		
	}
	
	void Update () {
		
	}

    public void UpToShowTitle(Vector2 upDelta) {
        if (upDelta.y < 0 && canShowPanel) {
            ShowPanel();
        }
    }

    private void ShowPanel() {
        canShowPanel = false;
        GetComponent<Image>().raycastTarget = false;
        alphaBG.GetComponent<Animator>().SetTrigger("Add");
    }
}
