/*
 * Runs a scene transition. Start subscribes LoadSceneDone to scene loads; when the animation ends,
 * the scene named in Singleton.Instance.nextSceneName loads asynchronously but activates only once
 * loading reaches 0.9. After any scene loads, the fade-out animation is triggered and the name is
 * cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZhuanChangScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

         
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += LoadSceneDone;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnAnimationEnded()
    {

        if (Singleton.Instance.nextSceneName != null)
        {
            UnityEngine.AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(Singleton.Instance.nextSceneName);
            async.allowSceneActivation = false;
            StartCoroutine(WillLoadScene(async));
        }
    }

    IEnumerator WillLoadScene(UnityEngine.AsyncOperation loading)
    {
        while (loading.progress < 0.9f) yield return null;
        // With activation held, progress stops at 0.9, so the loop above ends there.
        loading.allowSceneActivation = true;
    }

    public void LoadSceneDone(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode sceneType)
    {
        GetComponent<Animator>().SetTrigger("ZhuanChangFadeOut");
        // Clearing the name makes later OnAnimationEnded calls do nothing until a new name is set.
        Singleton.Instance.nextSceneName = null;

    }


}
