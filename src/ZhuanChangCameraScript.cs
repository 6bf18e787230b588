using UnityEngine;

public class ZhuanChangCameraScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Keeps this camera alive across scene loads so the transition stays visible.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }



}
