using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Collapses the settings panel when pressed, by clearing the Big flag on the SettingsButton's
/// first child. It also turns off this image's raycast target, so later clicks pass through until
/// SettingsButtonScript turns it on again.
/// </summary>
public class SettingsButtonMaskScript : MonoBehaviour, IPointerDownHandler
{

    GameObject settingsButton;

    // Use this for initialization
    void Start()
    {
        settingsButton = GameObject.Find("SettingsButton");
    }

    // Update is called once per frame
    void Update()
    {

    }

    //点击按钮时，收起设置面板，关闭自身的反射
    public void OnPointerDown(PointerEventData eventData)
    {
        settingsButton.transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("Big", false);
        this.gameObject.GetComponent<Image>().raycastTarget = false;
    }
}
