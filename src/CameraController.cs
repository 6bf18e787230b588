/*
 * Letterboxes the camera to a 720:1280 portrait ratio at Start. Screens wider than that ratio get
 * a centred viewport of matching width with bars on both sides; narrower ones keep the full
 * screen.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    //设置游戏视口的显示范围和常规设备屏幕操作位置
    //大于该值的屏幕尺寸将会在视口之外显示内容

	float ScaleWithWidth = 720f;
	float ScaleWithHeight = 1280f;
	Camera MAIN_CAMERA;
	float rectHeight;
	float rectwidth;

    float widthShouldSize;
    float heightShouldSize;
    void Start()
    {
        ScreenResolution();

    }

    private void ScreenResolution()
    {
        MAIN_CAMERA = GetComponent<Camera>();
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
		float ratio = screenWidth / screenHeight;
		float point = ScaleWithWidth / ScaleWithHeight;
        float width;
        float height;
        // With a 1920x1080 screen, the ratio 1.78 exceeds 0.5625. The width becomes 1080*0.5625 =
        // 607.5, the viewport spans 0.316 of the screen width starting at x = 0.342, and
        // orthographicSize is 1080/256 = 4.22.
        if (ratio > point)
        {
            height = screenHeight;
            width = height*(point);

            MAIN_CAMERA.orthographicSize = height / 256f;
        }
        else
        {
            width = screenWidth;
            height = screenWidth / ratio;

			Debug.Log ("width" + width+"height"+height+"screenHeight"+screenHeight);
			MAIN_CAMERA.orthographicSize = height / 256f;
        }

        MAIN_CAMERA.rect = new Rect(new Vector2((1-width/screenWidth)/2,0), new Vector2(width/screenWidth,1));


    }


}
