using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(DestroySelf());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// 两秒之后销毁，避免过多占用资源
    /// </summary>
    IEnumerator DestroySelf()
    {
        // Removes the effect object two seconds after it starts.
        yield return new WaitForSeconds(2.0f);
        Destroy(this.gameObject);
    }
}
