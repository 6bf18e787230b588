/*
 * Shrinks this particle system's start size on screens narrower than the 720×1280 design aspect
 * and leaves it unchanged on wider ones.
 */
using UnityEngine;

public class ParticleScaler : MonoBehaviour {
    
    void Awake()
    {
        Scaler();
    }

	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	public void Update () {
		
	}

    /// <summary>
    /// 进行缩放，确保不挡住其他内容
    /// </summary>
    void Scaler()
    {
        float designWidth = 720;
        float scaleFactor;
        float designHeight = 1280;
        float designScreenScale = designWidth / designHeight;
        float screenScale = (float)Screen.width / Screen.height;
        if (screenScale < designScreenScale)
        {
            // Example: the design ratio is 0.5625; a 1080×2340 screen gives about 0.4615, so the
            // factor is about 0.82.
            scaleFactor = screenScale / designScreenScale;
        }
        else
        {
            scaleFactor = 1f;
        }

        ParticleSystem.MainModule main = GetComponent<ParticleSystem>().main;
        // Only the constant start size is read and rescaled.
        float tempStartSize = main.startSize.constant;

        main.startSize = tempStartSize * scaleFactor;
    }

}
