using UnityEngine;

public class CameraController : MonoBehaviour {

    //设置游戏视口的显示范围和常规设备屏幕操作位置
    //大于该值的屏幕尺寸将会在视口之外显示内容

	float ScaleWithWidth = 720f;
	float ScaleWithHight = 1280f;
	Camera MAIN_CAMERA;
	float rectHight;
	float rectwidth;

    float widthShoudSize;
    float heightShoudSize;
    void Start()
    {
        ScreeneResolution();

    }

    /// <summary>
    /// 0.5625 is 720/1280. A 1440x1920 screen has ratio 0.75, so the width is capped at 1080 and
    /// the viewport x offset is 0.125. orthographicSize is 1920/256 = 7.5.
    /// </summary>
    private void ScreeneResolution()
    {
        MAIN_CAMERA = GetComponent<Camera>();
        float h = Screen.width;
        float s = Screen.height;
		float ratio = h / s;
		float point = 0.5625f;
        float width;
        float height;
        if (ratio > point)
        {
            height = s;
            width = height*(point);

            MAIN_CAMERA.orthographicSize = height / 256f;
        }
        else
        {
            width = h;
            height = h / ratio;;

			Debug.Log ("width" + width+"height"+height+"screenHeight"+s);
			MAIN_CAMERA.orthographicSize = height / 256f;
        }

        MAIN_CAMERA.rect = new Rect(new Vector2((1-width/h)/2,0), new Vector2(width/h,1));


    }


}
