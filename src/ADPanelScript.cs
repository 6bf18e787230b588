/*
 * Shows an ad offer panel by scaling it to full size, and runs a seven-second countdown on the
 * cancel button, which stays locked until the count reaches zero. ClickYes asks the ADScript on
 * Singleton.Instance to play the TiLi ad, while ClickNo calls UpdateTiLiValue(12) on the TiLiText
 * object. Both end in RemovePanel, which stops the countdown, shrinks the panel to zero scale and
 * locks the cancel button again. Start has to run before ADPanelUp, because it is where
 * cancelButton is found.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ADPanelScript : MonoBehaviour
{
    public bool canUp;
    public bool canDown;
    /// <summary>
    /// Seconds left on the countdown. StartDaoJiShi resets it to 7, and the label adds a leading
    /// "0", so 7 shows as "07s".
    /// </summary>
    private int restTime = 7;
    public float speed;
    private float totalMove;

    public bool isShowing = false;


    private GameObject cancelButton;
    void Start()
    {
        isShowing = false;
        // Found by name once and kept. The button starts locked, so the panel can't be cancelled
        // before a countdown has finished.
        cancelButton = GameObject.Find("CancelButton1");
        cancelButton.GetComponent<Button>().interactable = false;
    }

    // Update is called once per frame
    void Update()
    {
    }


    private void StartDaoJiShi()
    {
        restTime = 7;
        cancelButton.transform.GetChild(0).gameObject.GetComponent<Text>().text = "0" + restTime + "s";
        StartCoroutine(DaoJiShi());
    }
    /// <summary>
    /// Each call waits one second, decrements and relabels, then starts a fresh copy of itself
    /// while time remains. Starting from 7 this shows 06s down to 01s; at 0 it clears the label,
    /// shows child 1 and unlocks the button, about seven seconds after ADPanelUp.
    /// </summary>
    private IEnumerator DaoJiShi()
    {
        yield return new WaitForSeconds(1f);
        restTime--;

        cancelButton.transform.GetChild(0).gameObject.GetComponent<Text>().text = "0" + restTime + "s";
        if (restTime > 0)
        {
            StartCoroutine(DaoJiShi());
        }
        else
        {
            cancelButton.transform.GetChild(0).gameObject.GetComponent<Text>().text = "";
            cancelButton.transform.GetChild(1).gameObject.SetActive(true);
            cancelButton.GetComponent<Button>().interactable = true;
        }
    }



    public void ClickYes()
    {

        Singleton.Instance.PlayButtonEffect();
        Singleton.Instance.GetComponent<ADScript>().PlayTiLiAD();

        RemovePanel();

    }


    public void ClickNo()
    {
        // Hides child 1 of child 1 before granting 12. RemovePanel does not show it again.
        transform.GetChild(1).GetChild(1).gameObject.SetActive(false);

        GameObject.Find("TiLiText").GetComponent<TiLiTextScript>().UpdateTiLiValue(12);
        Singleton.Instance.PlayButtonEffect();
        RemovePanel();
    }



    /// <summary>
    /// Stops the countdown and resets the cancel button as well as hiding the panel, so the next
    /// ADPanelUp starts with it locked and unlabelled.
    /// </summary>
    public void RemovePanel()
    {
        // Ends the DaoJiShi chain, so a pending tick can't unlock or relabel the button after the
        // panel is hidden.
        StopAllCoroutines();
        // Zero scale hides the panel without deactivating it, so ADPanelUp can bring it back by
        // scaling to one.
        GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 0f);
        cancelButton.GetComponent<Button>().interactable = false;
        cancelButton.transform.GetChild(1).gameObject.SetActive(false);
        cancelButton.transform.GetChild(0).gameObject.GetComponent<Text>().text = "";

    }

    public void ADPanelUp()
    {
        GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        // Each showing restarts the countdown from 7.
        StartDaoJiShi();    
  
    }

}
