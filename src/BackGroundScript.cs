/*
 * Slides the background up to reveal SettingsPanel and back down again. ClickButton on the Arrow
 * starts a slide, and Update moves it frame by frame. goUp and goDown pick the direction,
 * totalMove counts the distance so far, and hasUped records which end the background rests at. The
 * arrow is locked during a slide and unlocked when the slide ends. While isChildButtonShowing is
 * true, Update does nothing and clicks on the background call ClearUpPanel instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BackGroundScript : MonoBehaviour , IPointerClickHandler,IEventSystemHandler{

	private enum SlideVector
	{
		nullVector,up,down,left,right
	};

	private Vector2 touchFirst = Vector2.zero;
	private Vector2 touchSecond = Vector2.zero;

	private SlideVector currentVector;
	private float timer = 0f;
	public float offsetTime = 0.1f;
	public float SlidingDistance  = 20f;
	
	public bool goUp = false;
	public bool goDown = false;
	public bool hasUped = false;
	public bool isChildButtonShowing;
	public float moveSpeed = 800;
	private float totalMove = 0;

	GameObject settingsPanel;
	Vector3 originPosition;
	float settingPanelHeight;
	public GameObject imagePanel;
	GameObject arrowButton;
	void Awake()
	{
		settingsPanel = GameObject.Find("SettingsPanel");
		arrowButton = GameObject.Find("Arrow");

	}



	void Start ()
	{

        Vector2 textureOriginSize = new Vector2(720f,1280f);
        Vector2 screenSize = gameObject.GetComponentInParent<Canvas> ().GetComponent<RectTransform> ().sizeDelta;
		
        //算出背景图片等比拉伸的高度，设置背景的位置偏移到屏幕的底部
		float texture_to_screen = screenSize.x * textureOriginSize.y/ textureOriginSize.x/2;
		// Offsets the width-scaled background downward: with a 720x1500 canvas the scaled height
		// is 1280, so y = 640 - 750 = -110.
		GetComponent <RectTransform>().anchoredPosition = new Vector2 (0,texture_to_screen - screenSize.y/2);


		originPosition = GetComponent<RectTransform>().anchoredPosition;
		// Slide distance is the settings panel height minus 10; the up slide ends this far above
		// originPosition.
		settingPanelHeight = settingsPanel.GetComponent<RectTransform> ().sizeDelta.y - 10;
		EffectScaleInitial (screenSize);

	}

    /// <summary>
    /// Scales each child of BGEffect's first child by the smaller of 720/width and 1280/height. A
    /// 1080x2400 canvas gives 0.667 and 0.533, so 0.533 is used.
    /// </summary>
    void EffectScaleInitial(Vector2 canvasSize)
    {
        GameObject BGEffect = GameObject.Find("BGEffect");

        float originXScale = 720f / canvasSize.x;
        float originYScale = 1280f / canvasSize.y;
        float fitScale;
        if (originXScale >= originYScale)
        {
            fitScale = originYScale;
        }
        else
        {
            fitScale = originXScale;
        }

        foreach (Transform child in BGEffect.transform.GetChild(0))
        {
            child.localScale = new Vector3(fitScale, fitScale, 1);
        }
    }


	public void ClickButton()
	{
        
		// A slide starts only when goUp is false: up from rest, or down when already up. Going
		// down first clears any open child panel.
		if (!goUp && !hasUped)
        {
            goUp = true;     
        }
		else if(!goUp && hasUped)
		{
			goDown = true;
            if(isChildButtonShowing)
            {
                settingsPanel.GetComponent<SettingsPanelScript>().ClearUpPanel();
            }
		}
        // Locked in every case. Update unlocks it when a slide finishes, so a click while goUp is
        // set leaves it locked until that slide ends.
        arrowButton.GetComponent<Button>().interactable = false;


	}

	void Update ()
	{

        if(isChildButtonShowing)
        {
            return;
        }
        if (goUp)
        {
            // The last frame can overshoot, so arrival snaps to the exact end position and resets
            // totalMove for the next slide.
            if (totalMove >= settingPanelHeight)
            {
                goUp = false;
                totalMove = 0;
                GetComponent<RectTransform>().anchoredPosition = new Vector2(originPosition.x, originPosition.y + settingPanelHeight);
                hasUped = true;
                arrowButton.GetComponent<Button>().interactable = true;
            }
            else
            {
                GetComponent<RectTransform>().anchoredPosition += new Vector2(0, moveSpeed * Time.deltaTime);
                totalMove += moveSpeed * Time.deltaTime;
            }
        }
        else if (goDown)
        {
            if (totalMove >= settingPanelHeight)
            {
                goDown = false;
                totalMove = 0;
                GetComponent<RectTransform>().anchoredPosition = originPosition;
                hasUped = false;
                arrowButton.GetComponent<Button>().interactable = true;
            }
            else
            {
                GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, moveSpeed * Time.deltaTime);
                totalMove += moveSpeed * Time.deltaTime;
            }
        }
        // imagePanel follows the background each frame, except while a child panel is open.
        imagePanel.GetComponent<RectTransform>().anchoredPosition = GetComponent<RectTransform>().anchoredPosition;
	}

	void LateUpdate ()
	{

	}



	void OnGUI(){

	}


    /// <summary>
    /// Clicks on the background only close an open child panel; they never start a slide.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if(isChildButtonShowing)
        {
            settingsPanel.GetComponent<SettingsPanelScript>().ClearUpPanel();
        }
    }


}
