/*
 * Two-step first-play guide. The first click on its child button calls
 * BackGroundScript.ClickButton and rewires the button to ClickRole. The second click calls
 * SettingsPanelScript.ClickRole and starts a fade-out.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstPlayGuideScript : MonoBehaviour {


	GameObject bg, button;

	int clickTime;

	bool canFadeOut;

	public float fadeSpeed;

	void Awake() {
		
	}
	// Use this for initialization
	void Start () {
		bg = GameObject.Find ("BackGround");
		button = transform.GetChild (0).gameObject;
		button.GetComponent<Button> ().onClick.AddListener (ClickArrow);
	}
	
	// Update is called once per frame
	void Update () {
		if(canFadeOut){
			Image image = GetComponent<Image>();
			// Alpha falls by fadeSpeed per second; when it reaches zero the guide's parent object
			// is destroyed.
			image.color -= new Color(0, 0, 0, Time.deltaTime*fadeSpeed);
		
			if(GetComponent<Image> ().color.a <= 0){
				Destroy (transform.parent.gameObject);
			}
		}
	}



	public void ClickArrow() {
		
		bg.GetComponent<BackGroundScript> ().ClickButton ();
		button.GetComponent<Button> ().onClick.RemoveListener (ClickArrow);
		button.GetComponent<Button> ().onClick.AddListener (ClickRole);

	}


	public void ClickRole(){
		GameObject.Find ("SettingsPanel").GetComponent<SettingsPanelScript> ().ClickRole ();

		canFadeOut = true;
	}

}
