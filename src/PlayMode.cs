using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayMode : MonoBehaviour, IPointerDownHandler
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerDown(PointerEventData point)
    {
        // Pressing this clears the parent's settings panel; requires a SettingsPanelScript on the
        // parent.
        transform.parent.gameObject.GetComponent<SettingsPanelScript>().ClearUpPanel();
    }
}
