/*
 * On the first run, tracked by "HasGuided" in PlayerPrefs, places the guide prefab under the third
 * child, and Start then begins the title music through Singleton.
 */
using UnityEngine;

public class TitleUICamera : MonoBehaviour {

    public GameObject playGuidePre;

    void Awake() {
        if (!PlayerPrefs.HasKey("HasGuided") || PlayerPrefs.GetInt("HasGuided") != 1) {
            // The flag is saved before the guide appears, so the guide shows only once.
            PlayerPrefs.SetInt("HasGuided", 1);
            Instantiate(playGuidePre, transform.GetChild(2));
        }
    }

    void Start () {
        PlayFirstMusic();
    }
	
	void Update () {
		
	}

    void PlayFirstMusic() {
        Singleton.Instance.PlayFirstMusic();
    }

}
