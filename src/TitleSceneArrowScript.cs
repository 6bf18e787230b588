/*
 * Fires the Animator's "Go" trigger every three seconds for as long as the object lives, with each
 * coroutine run waiting, triggering and then starting a fresh run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TitleSceneArrowScript : MonoBehaviour {
	
	void Start () {
        StartCoroutine(animationGo());
	}
	
	void Update () {
		
	}

    IEnumerator animationGo() {
        yield return new WaitForSeconds(3.0f);

        GetComponent<Animator>().SetTrigger("Go");

        StartCoroutine(animationGo());
    }

}
