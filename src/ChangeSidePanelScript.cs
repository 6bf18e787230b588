/*
 * Drives the change-side panel. Both ClickYESAnimate and ClickNO clear
 * Singleton.Instance.canChangeSide and play ChangeSideDown. YES also swaps playerSide between
 * Black and White, stops the DaoJiShi countdown, refreshes UICameraScript, adds one to
 * buttonArray[6]'s count and rotates LunPan. When the animator state carrying AfterChangeSide
 * exits, SecondStep starts the countdown for whichever side moves next.
 */
using UnityEngine;

public class ChangeSidePanelScript : MonoBehaviour {
	private AfterChangeSide afterChangeSide;

	GameObject uiCamera;
    public  bool canChangeSidePanelDown= false;
    

    private void Awake()
    {
        uiCamera = GameObject.Find("UICamera");
    }

    void Start ()
	{

		Animator animator = GetComponent<Animator> ();
		afterChangeSide=animator.GetBehaviour<AfterChangeSide>();
		// Hands this script to the animator behaviour so its OnStateExit can reach SecondStep; the
		// Animator must carry an AfterChangeSide behaviour.
		afterChangeSide.scr = this;
	}

	void Update ()
    {
   
    }

	public void ClickYES()

	{
    }

    public void ClickYESAnimate()
    {

        PanelRemove();

		// PanelRemove runs first, so the down animation is triggered before the side swap.
		AutoAIClickYesAnimate ();

    }

	public void AutoAIClickYesAnimate()
	{
		//先禁掉换座的滑动条
		Singleton.Instance.canChangeSide = false;
		//转换玩家方
		if (Singleton.Instance.playerSide.Equals("Black"))
		{
			Singleton.Instance.playerSide = "White";
		}
		else
		{
			Singleton.Instance.playerSide = "Black";
		}

		GameObject.Find ("DaoJiShiText").GetComponent<DaoJiShiTextScript> ().StopJiShi (null, false);

		uiCamera.GetComponent<UICameraScript> ().SetAllButtonDisable ();
		uiCamera.GetComponent<UICameraScript> ().ExchangeSlider ();
		uiCamera.GetComponent<UICameraScript> ().SetGameTurnText (uiCamera.GetComponent<UICameraScript> ().currentGameTurn); 
		// Its GameInfo count rises by one, and UpdateTextNumber(true) redraws the number.
		GameObject fanZhuanButton = (GameObject)uiCamera.GetComponent<UICameraScript> ().buttonArray [6];
		fanZhuanButton.GetComponent<GameInfo> ().currentCount += 1;
		fanZhuanButton.GetComponent<GameInfo> ().UpdateTextNumber (true);
		//旋转转盘

		if (Singleton.Instance.playerSide.Equals ("Black")) {
			GameObject.Find ("LunPan").GetComponent<Animator> ().SetTrigger ("180To360");
		} else {
			GameObject.Find ("LunPan").GetComponent<Animator> ().SetTrigger ("Current180");
		}
		uiCamera.GetComponent<UICameraScript> ().SetButton ();
		PlayRotateSound ();
	}

	void PlayRotateSound()
	{
		GameObject.Find("GameSoundObject").GetComponent<GameSoundObjectScript>().PlayRotate();
	}

	void RotateText()
	{
	}

	public void ClickNO()
	{

		Singleton.Instance.canChangeSide = false;
		PanelRemove();
	}

	void PanelRemove()
	{
        canChangeSidePanelDown = false;
        GetComponent<Animator> ().SetTrigger ("ChangeSideDown");
    }

	public void SecondStep()
	{
		if(GameObject.Find("TitleSoundObject2") != null)
		{
			Destroy(GameObject.Find("TitleSoundObject2"));
		}

	    Debug.Log("换座后： 玩家"+Singleton.Instance.playerSide);

		string side = null;

		// True when the side to move is not the player's. In Single mode with canChangeSide false,
		// the countdown runs for RenJi and AIStep starts after MakeAIThinkingTime; otherwise it
		// runs for Player2. On the player's own turn, it runs for Player.
		if ((Singleton.Instance.playerSide.Equals ("White") && uiCamera.GetComponent<UICameraScript> ().currentGameTurn == UICameraScript.gameTurn.BlackTurn) ||
			(Singleton.Instance.playerSide.Equals ("Black") && uiCamera.GetComponent<UICameraScript> ().currentGameTurn == UICameraScript.gameTurn.WhiteTurn)) {
				Debug.Log ("SecondStep");
			if (!Singleton.Instance.canChangeSide && Singleton.Instance.playMode.Equals ("Single")) 
			{
				side = "RenJi";
				uiCamera.GetComponent<UICameraScript>().daoJiShiText.GetComponent<DaoJiShiTextScript>().BeginJiShi(uiCamera.GetComponent<UICameraScript>().timeEveryTurn, side);
				StartCoroutine (uiCamera.GetComponent<UICameraScript> ().AIStep (uiCamera.GetComponent<UICameraScript> ().MakeAIThinkingTime ()));
			}  else 
			{
				side = "Player2";
				uiCamera.GetComponent<UICameraScript>().daoJiShiText.GetComponent<DaoJiShiTextScript>().BeginJiShi(uiCamera.GetComponent<UICameraScript>().timeEveryTurn, side );
			}
		} else 
		{
			side = "Player";
			Debug.Log("PlayerSecondStep");
			uiCamera.GetComponent<UICameraScript>().daoJiShiText.GetComponent<DaoJiShiTextScript>().BeginJiShi(uiCamera.GetComponent<UICameraScript>().timeEveryTurn,side);
		}
    }


    public void ChangeSidePanelUpped()
    {
        canChangeSidePanelDown = true;
    }



}
