using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class XuanWoScript : MonoBehaviour
{
    public float destroyTime;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DestroySelf());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private IEnumerator DestroySelf()
    {
        // destroyTime counts scaled seconds, so a zero timeScale postpones removal indefinitely.
        yield return new WaitForSeconds(destroyTime);
        Destroy(this.gameObject);
    }
}
