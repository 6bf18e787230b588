/*
 * Drives one hole of a 14-hole sowing board, indexed by the object's tag: 0–5 are White's holes, 6
 * White's store, 7–12 Black's holes and 13 Black's store, as held in UICameraScript.buttonArray.
 * ClickQiZi stops the countdown and lists the holes that each receive one piece, skipping the
 * opponent's store. CountDecrease then launches a ball carrying that list. IncreaseCount adds one
 * piece and, on the last one, checks for a win, an empty side, an extra turn, a capture or a turn
 * change. After a side empties, the other side's holes orbit into their store and ScoreCompare
 * decides. A long press previews the path.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using UnityEngine.EventSystems;

public class GameInfo : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler,IPointerDownHandler,IPointerUpHandler
{

	public int currentCount;

	/// <summary>
	/// Angle at which Update ends the final orbit and disables this component.
	/// </summary>
	float stopW = 1000f;

	/// <summary>
	/// Orbit radius, set in Start from the distance of White6Button to the board centre.
	/// </summary>
	public float r;

	Vector2 lunPanPosition;

	Vector2 lunPanAnchoredPosition;

	/// <summary>
	/// Angular speed of the final orbit, in radians per second.
	/// </summary>
	public float speed;

	GameObject uiCamera;

	/// <summary>
	/// Pieces taken by the current click; set in ClickQiZi and subtracted in CountDecrease.
	/// </summary>
	int takeCount;

	/// <summary>
	/// Offset gathered from skipped stores while building a path; reset after each path.
	/// </summary>
	int addedCount;

	int timeEveryTurn;

	public GameObject bonusTextpre;


	public GameObject blackBallPre;
	public GameObject whiteBallPre;

	/// <summary>
	/// Holes playing the "Alpha" preview, kept so ButtonQuitAlpha can revert them.
	/// </summary>
	ArrayList alphaIngButtonArray;

	int onEnterAddedCount;

	GameObject gameSoundObj;

	public bool isStopingWaterSound;

	AudioSource ads;

	public float waterSoundVolumeMax;

	void Awake ()
	{
		uiCamera = GameObject.Find ("UICamera");

		// Stores start empty; every other hole reads its starting count from its first child's
		// text, which must parse as an integer.
		if (!this.tag.Equals ("6") && !this.tag.Equals ("13")) {
			currentCount = int.Parse (this.gameObject.transform.GetChild (0).GetComponent<Text> ().text);
			

		} else {
			currentCount = 0;
		}

		alphaIngButtonArray = new ArrayList ();

		// Empty playing holes start in the transparent animator state.
		if (currentCount == 0 && int.Parse(this.tag)!=6 && int.Parse(this.tag)!=13) {
			GetComponent<Animator>().SetBool ("OrignTouMing", true);
		}


		stopW = 1000f;

		timeEveryTurn = uiCamera.GetComponent<UICameraScript> ().timeEveryTurn;
		gameSoundObj = GameObject.Find ("GameSoundObject");

		ads = GetComponent<AudioSource> ();

	}


	void Start ()
	{
		GameObject lunPan = GameObject.Find ("LunPan");
		lunPanPosition = lunPan.GetComponent<RectTransform> ().position;

		lunPanAnchoredPosition = lunPan.GetComponent<RectTransform> ().anchoredPosition;


		GameObject white6 = GameObject.Find ("White6Button");
		Vector2 white6Pos = white6.GetComponent<RectTransform> ().anchoredPosition;



		r = Vector2.Distance (Vector2.zero, white6Pos);



	}

	void ShowInteractable ()
	{
		if (int.Parse (this.tag) != 6 && int.Parse (this.tag) != 13) {
			this.gameObject.transform.GetChild (1).gameObject.SetActive (true);
			this.gameObject.transform.GetChild (1).GetComponent<Text> ().text = this.gameObject.GetComponent<Button> ().interactable.ToString ();
		}

	}


	void Update ()
	{
		if(canFinalRotate){
			// The position is (sin w, cos w) * r, so w = 0 is the top and a growing w moves
			// clockwise.
			this.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Mathf.Sin (w) * r, Mathf.Cos (w) * r);
			w +=speed* Time.deltaTime;
		}
		// Reaching stopW disables the component, which also stops the long-press timer below.
		if (w >= stopW) {
			Debug.Log("stop?");

			canFinalRotate = false;
			stopW = 1000f;
			this.enabled = false;

		}

		if(isTouching){
			touchTime += Time.deltaTime;
			// A press held longer than 0.28 s shows the preview once; the reset stops it
			// repeating.
			if(touchTime>0.28f){
				isTouching = false;
				touchTime = 0;
				ShowButtonDialog ();


			}
		}
	}

	float touchTime;

	bool isTouching;

	bool isShowingDialog;


	public void ClickQiZi ()
	{

		if (currentCount==0) {
			return;
		}

		SetAllButtonDisable ();

		// On a normal click the countdown stops without a timeout; on a timeout StopJiShi has
		// already run and reached here via RandomStep.
		if (!uiCamera.GetComponent<UICameraScript> ().isTimeOutStop) {
			GameObject.Find ("DaoJiShiText").GetComponent<DaoJiShiTextScript> ().StopJiShi (null,false);
			uiCamera.GetComponent<UICameraScript>().isTimeOutStop = false;
		}

		if (GameObject.Find ("ChangeSidePanel").GetComponent<ChangeSidePanelScript> ().canChangeSidePanelDown == true) {
			GameObject.Find ("ChangeSidePanel").GetComponent<ChangeSidePanelScript> ().ClickNO ();
		}

		TiLiDecrease ();


		if (currentCount > 0) {

			ArrayList tmpButtonArray = new ArrayList ();
			int index = int.Parse (this.gameObject.tag);

			// The whole hole is taken, and the loop yields one target per piece.
			takeCount = currentCount;

			// White's turn from tag 4 with 10 pieces: i runs 5 to 14. At i = 13, Black's store is
			// skipped to 14 (addedCount 1), which wraps to 0, and i = 14 gives 15, which wraps to
			// 1. Path: 5, 6, 7 … 12, 0, 1.
			for (int i = index + 1; i < index + takeCount + 1; i++) {

				int n = i + addedCount;

				if (n > 13) {
					n = n % 14;
				}

				// Black skips 6 and White skips 13; addedCount then pushes every later target one
				// hole further.
				if (uiCamera.GetComponent<UICameraScript> ().currentGameTurn == UICameraScript.gameTurn.BlackTurn) {
					if (n == 6) {
						n++;
						addedCount++;
					}
				} else if (uiCamera.GetComponent<UICameraScript> ().currentGameTurn == UICameraScript.gameTurn.WhiteTurn) {

					if (n == 13) {
						n++;
						addedCount++;
					}
				}

				//如果addedCount超过了老家，也要取模
				if(n>13){
					n = n % 14;
					Debug.Log("n = "+n);

				}





				//然后扔到array里运送

				GameObject currentOperateButton = uiCamera.GetComponent<UICameraScript> ().buttonArray [n] as GameObject;

				tmpButtonArray.Add (currentOperateButton);

				// The water sound plays once, keyed by the final target's tag.
				if (i == index + takeCount) {
					gameSoundObj.GetComponent<GameSoundObjectScript> ().PlayWaterSound(currentOperateButton.tag);
				}

			}

			// Reset so the next click starts without an offset.
			addedCount = 0;

			StartCoroutine (CountDecrease (0f, this.gameObject, currentCount, tmpButtonArray));

		}
	}


	public IEnumerator CountDecrease (float delay, GameObject target, int QiZiCount, ArrayList buttonArray)
	{
		yield return new WaitForSeconds (delay);


		target.GetComponent<Animator> ().SetBool ("OrignTouMing", true);
	
		if (uiCamera.GetComponent<UICameraScript> ().currentGameTurn == UICameraScript.gameTurn.BlackTurn) {
			// The ball is parented three levels up and placed at the hole's position plus LunPan's
			// offset, then given the path and source tag before StartRotate.
			GameObject blackBall = GameObject.Instantiate (blackBallPre,transform.parent.parent.parent);
			blackBall.GetComponent<RectTransform> ().anchoredPosition = target.GetComponent<RectTransform> ().anchoredPosition+GameObject.Find("LunPan").GetComponent<RectTransform>().anchoredPosition;

			blackBall.GetComponent<BallScript>().operatingArray = buttonArray;

			blackBall.GetComponent<BallScript>().decreaseTag = target.tag;

			blackBall.GetComponent<BallScript>().StartRotate (target.GetComponent<RectTransform> ().anchoredPosition,"Black",QiZiCount);

		} else {
			GameObject whiteBall = GameObject.Instantiate (whiteBallPre,transform.parent.parent.parent);
			whiteBall.GetComponent<RectTransform> ().anchoredPosition = target.GetComponent<RectTransform> ().anchoredPosition+GameObject.Find("LunPan").GetComponent<RectTransform>().anchoredPosition;

			whiteBall.GetComponent<BallScript>().operatingArray = buttonArray;

			whiteBall.GetComponent<BallScript>().decreaseTag = target.tag;

			whiteBall.GetComponent<BallScript>().StartRotate (target.GetComponent<RectTransform> ().anchoredPosition,"Black",QiZiCount);
		}


		// takeCount equals the full count taken, so the source hole ends at zero before takeCount
		// is cleared.
		target.GetComponent<GameInfo> ().currentCount-= takeCount;

		target.GetComponent<GameInfo> ().UpdateTextNumber (false);
		takeCount = 0;

	}

	void Bonus (GameObject bonusGameobj)
	{
		uiCamera.GetComponent<UICameraScript> ().MakeBonus (bonusGameobj);
	}


	void SetAllButtonDisable ()
	{
		// Disables holes 0–12 except White's store 6; index 13 lies outside the loop.
		for (int i = 0; i < 13; i++) {
			if (i != 6) {
				((GameObject)uiCamera.GetComponent<UICameraScript> ().buttonArray [i]).GetComponent<Button> ().interactable = false;
			}
		}
	}



	void AnotherTurn ()
	{


		GameObject tmp = GameObject.Instantiate (bonusTextpre, GameObject.Find ("Canvas").transform);
		tmp.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, -330);
		tmp.GetComponent<Text> ().text = "流转如意";

		// Label passed to BeginJiShi; it stays "Player" unless the side to move differs from the
		// local side.
		String side = "Player";


		// && binds tighter than ||, so this is true when the side to move is not
		// Singleton.Instance.playerSide.
		if(Singleton.Instance.playerSide.Equals("White") && uiCamera.GetComponent<UICameraScript>().currentGameTurn == UICameraScript.gameTurn.BlackTurn || Singleton.Instance.playerSide.Equals("Black") && uiCamera.GetComponent<UICameraScript>().currentGameTurn == UICameraScript.gameTurn.WhiteTurn){
			Debug.Log("人机");

			// In single play, when side change is off or this is the first step, the AI moves
			// after its thinking time and "RenJi" makes BeginJiShi time the AI.
			if((!Singleton.Instance.canChangeSide || uiCamera.GetComponent<UICameraScript>().theFirstStep) && Singleton.Instance.playMode.Equals("Single")){
				side = "RenJi";

				StartCoroutine(uiCamera.GetComponent<UICameraScript>().AIStep(uiCamera.GetComponent<UICameraScript>().MakeAIThinkingTime()));

			}
			else if(Singleton.Instance.playMode.Equals("Double")){
				
				side = "Player2";
			}

		}

		uiCamera.GetComponent<UICameraScript>().daoJiShiText.GetComponent<DaoJiShiTextScript>().BeginJiShi(timeEveryTurn, side);
		// Buttons are refreshed 0.35 s later by setButtonDelay.
		StartCoroutine(setButtonDelay());

		Debug.Log("AnotherTurn");
	}


	IEnumerator setButtonDelay(){
		yield return new WaitForSeconds (0.35f);

		uiCamera.GetComponent<UICameraScript> ().SetButton ();
	}

	public void UpdateTextNumber (bool isXiQu)
	{
		// Stores show their count on the slider paired in sliderPairDic and play particles unless
		// isXiQu; other holes write the count into their first child's text.
		if (this.CompareTag ("6") || this.CompareTag ("13")) {
			
			GameObject slider = uiCamera.GetComponent<UICameraScript> ().sliderPairDic [this.gameObject];
			uiCamera.GetComponent<UICameraScript> ().ScoreSliderIncrease (slider, this.currentCount);

			if (!isXiQu) {
				this.transform.GetChild (1).GetChild (0).GetComponent<ParticleSystem> ().Play ();
			}


		} else {
			transform.GetChild (0).GetComponent<Text> ().text = currentCount.ToString ();
		}
	}

	void WhiteWin ()
	{
		Debug.Log ("WhiteWin");
		uiCamera.GetComponent<UICameraScript> ().WhoWin ("White");

	}

	void BlackWin ()
	{
		Debug.Log ("BlackWin");
		uiCamera.GetComponent<UICameraScript> ().WhoWin ("Black");
	}


	void RestoreGameScore ()
	{
		uiCamera.GetComponent<UICameraScript> ().WinScore = 0f;

	}

	public bool NoCoinJudgment ()
	{
		bool WhiteIsBlank = true;
		bool BlackIsBlank = true;

		WhiteIsBlank = CheckWhiteIsBlank ();

		BlackIsBlank = CheckBlackIsBlank ();

		// If both sides are empty, only the White-empty branch runs.
		if (WhiteIsBlank || BlackIsBlank) {
			
			SetAllButtonDisable ();
			if (WhiteIsBlank) {

				// White's holes are empty, so Black's holes 7–12 orbit into store 13; an empty
				// Black side sends 0–5 into store 6.
				for (int i = 7; i < 13; i++) {
					((GameObject)uiCamera.GetComponent<UICameraScript> ().buttonArray [i]).GetComponent<GameInfo> ().StartFinalRotate (13, 12);
				}
					
			} else if (BlackIsBlank) {
				for (int i = 0; i < 6; i++) {
					((GameObject)uiCamera.GetComponent<UICameraScript> ().buttonArray [i]).GetComponent<GameInfo> ().StartFinalRotate (6, 5);
				}
			}

			return true;
		} else {

			return false;
		}
	}


	bool CheckWhiteIsBlank ()
	{
		for (int i = 0; i < 6; i++) {
			if (((GameObject)uiCamera.GetComponent<UICameraScript> ().buttonArray [i]).GetComponent<GameInfo> ().currentCount>0) {
				return false;
			}
		}
		return true;
	}

	bool CheckBlackIsBlank ()
	{
		for (int i = 7; i < 13; i++) {
			if (((GameObject)uiCamera.GetComponent<UICameraScript> ().buttonArray [i]).GetComponent<GameInfo> ().currentCount>0) {
				return false;
			}
		}
		return true;
	}

	public bool TotalScoreJudgment ()
	{
		GameObject leftGameObject = (GameObject)uiCamera.GetComponent<UICameraScript> ().buttonArray [6];
		GameObject rightGameObject = (GameObject)uiCamera.GetComponent<UICameraScript> ().buttonArray [13];
		// Strictly greater, so a store equal to WinScore does not win; White's store is checked
		// first.
		if (leftGameObject.GetComponent<GameInfo> ().currentCount > uiCamera.GetComponent<UICameraScript> ().WinScore) {
			uiCamera.GetComponent<UICameraScript> ().WhoWin ("White");
			return true;
		}
		if (rightGameObject.GetComponent<GameInfo> ().currentCount > uiCamera.GetComponent<UICameraScript> ().WinScore) {
			uiCamera.GetComponent<UICameraScript> ().WhoWin ("Black");
			return true;
		}

		return false;
	}

	void ScoreCompare ()
	{
		GameObject whiteGameObject = (GameObject)uiCamera.GetComponent<UICameraScript> ().buttonArray [6];
		GameObject blackGameObject = (GameObject)uiCamera.GetComponent<UICameraScript> ().buttonArray [13];
		// Equal store counts end in PingJu.
		if (whiteGameObject.GetComponent<GameInfo> ().currentCount > blackGameObject.GetComponent<GameInfo> ().currentCount) {
			uiCamera.GetComponent<UICameraScript> ().WhoWin ("White");
		} else if (whiteGameObject.GetComponent<GameInfo> ().currentCount < blackGameObject.GetComponent<GameInfo> ().currentCount) {
			uiCamera.GetComponent<UICameraScript> ().WhoWin ("Black");
		} else {
			Debug.Log ("平局??");
			uiCamera.GetComponent<UICameraScript> ().PingJu ();
		}
	}

	static public void ClearConsole ()
	{
	}


	public void IncreaseCount (GameObject target, bool lastOne)
	{
		target.GetComponent<GameInfo> ().currentCount++;
		target.GetComponent<Animator> ().SetBool ("OrignTouMing", false);

		// The first piece in an empty playing hole triggers "Appear", later pieces "Scale"; stores
		// get neither.
		if (target.GetComponent<GameInfo> ().currentCount == 1 && int.Parse (target.tag) != 6 && int.Parse (target.tag) != 13) {
			target.GetComponent<Animator> ().SetTrigger ("Appear");
		} else if (int.Parse (target.tag) != 6 && int.Parse (target.tag) != 13) {
			target.GetComponent<Animator> ().SetTrigger ("Scale");
		}

		target.GetComponent<GameInfo> ().UpdateTextNumber (false);

		// Only the last piece of a sowing runs the end-of-move checks.
		if (lastOne) {
			gameSoundObj.GetComponent<GameSoundObjectScript> ().StopWaterSound (target.tag);

			GameObject whiteGameObject = (GameObject)uiCamera.GetComponent<UICameraScript> ().buttonArray [6];
			GameObject blackGameObject = (GameObject)uiCamera.GetComponent<UICameraScript> ().buttonArray [13];

			if (whiteGameObject.GetComponent<GameInfo> ().currentCount > uiCamera.GetComponent<UICameraScript> ().WinScore) {
				WhiteWin ();
				return;
			}
			if (blackGameObject.GetComponent<GameInfo> ().currentCount > uiCamera.GetComponent<UICameraScript> ().WinScore) {
				BlackWin ();
				return;
			}

			// Short-circuit: TotalScoreJudgment runs only when neither side is empty.
			if (NoCoinJudgment () || TotalScoreJudgment ()) {
				Debug.Log ("Gameover");
				return;
			}

			// The last piece in a store grants another turn. In a hole that now holds 1, with
			// pieces in its buttonPairDic partner, it calls Bonus; otherwise the turn passes.
			if (int.Parse (target.tag) == 6 || int.Parse (target.tag) == 13) {
				AnotherTurn ();
			} else if (target.GetComponent<GameInfo> ().currentCount == 1 && uiCamera.GetComponent<UICameraScript> ().buttonPairDic [target].GetComponent<GameInfo> ().currentCount > 0) {
				Bonus (target);
			} else if (target.GetComponent<GameInfo> ().currentCount == 1 && uiCamera.GetComponent<UICameraScript> ().buttonPairDic [target].GetComponent<GameInfo> ().currentCount == 0) {
				Debug.Log ("没子");
				uiCamera.GetComponent<UICameraScript> ().ChangeTurn ();
			} else {
				uiCamera.GetComponent<UICameraScript> ().ChangeTurn ();
			}
		}
	}


	public void OnTriggerEnter2D(Collider2D other){

		// Ball colliders are tagged "Black" or "White"; any other collider's tag must parse as a
		// hole index.
		if(other.tag.Equals("Black")||other.tag.Equals("White")){
			return;
		}

		// During the final orbit a hole stops when it reaches the collider tagged with its
		// destination store.
		if(this.canFinalRotate == true && int.Parse(other.tag) == finalHoleIndex){
			StopFinalRotate ();
	
		}
	}

	public void OnTriggerStay2D(Collider2D other){
	}



	public bool canFinalRotate;

	void StopFinalRotate(){

		GameObject finalHoleButton = GameObject.FindGameObjectWithTag (finalHoleIndex + "");

		if (currentCount > 0) {
			// Pours this hole's pieces into the store, then empties and hides the hole.
			finalHoleButton.GetComponent<GameInfo> ().currentCount += this.currentCount;

			finalHoleButton.GetComponent<GameInfo> ().UpdateTextNumber (false);
		}
		this.currentCount = 0;



		this.gameObject.SetActive (false);
		// finalHoleIndex - 6 is the first hole on that side (7 for store 13, 0 for store 6); when
		// it arrives, the orbit target is reset and ScoreCompare decides.
		if (int.Parse(this.tag) == finalHoleIndex-6) {
			
			finalHoleIndex = -1;
			ScoreCompare ();
		}
	}

	void ShowButtonDialog(){
		isShowingDialog = true;

		alphaIngButtonArray.Clear ();

		// Stores show no preview; playing holes show one only while interactable.
		if(this.CompareTag("6")||this.CompareTag("13")){
			return;
		}
		if(this.gameObject.GetComponent<Button>().interactable == true){
			int index = int.Parse(this.gameObject.tag);

			// Same path rule as ClickQiZi, with onEnterAddedCount as the offset; each target plays
			// "Alpha".
			for (int i = index + 1; i < index + currentCount + 1; i++) {

				int  n = i + onEnterAddedCount;

				if (n > 13) {
					n = n % 14;
				} 

				if (uiCamera.GetComponent<UICameraScript> ().currentGameTurn == UICameraScript.gameTurn.BlackTurn) {
					if (n == 6) {
						n++;
						onEnterAddedCount++;
					}
				} else if (uiCamera.GetComponent<UICameraScript> ().currentGameTurn == UICameraScript.gameTurn.WhiteTurn) {

					if (n == 13) {
						n++;
						onEnterAddedCount++;
					}
				}

				//如果addedCount超过了老家，也要取模
				if(n>13){
					n = n % 14;
				}

				GameObject bt = (GameObject)uiCamera.GetComponent<UICameraScript> ().buttonArray [n];

				bt.GetComponent<Animator>().SetTrigger("Alpha");

				alphaIngButtonArray.Add (bt);


	



			}

			onEnterAddedCount = 0;
		}

	}


	public void OnPointerEnter(PointerEventData data){		
	}

	/// <summary>
	/// Leaving resets the press timer and reverts any preview; releasing also reverts it.
	/// </summary>
	public void OnPointerExit(PointerEventData data){
		isTouching = false;
		touchTime = 0;
		if(isShowingDialog == true){
			ButtonQuitAlpha ();

		}
	}
	public void OnPointerDown(PointerEventData data){
		isTouching = true;
	}
	public void OnPointerUp(PointerEventData data){
		if(isShowingDialog == true){
			ButtonQuitAlpha ();
		}
	}

	void ButtonQuitAlpha(){
		
		if (alphaIngButtonArray.Count > 0) {
			
			for(int i = 0;i<alphaIngButtonArray.Count;i++){
				((GameObject)alphaIngButtonArray [i]).GetComponent<Animator> ().SetTrigger ("QuitAlpha");
			}
			alphaIngButtonArray.Clear ();
		}
	}

	void TiLiDecrease(){
		// Applies only when the side to move is the local player's side.
		if (uiCamera.GetComponent<UICameraScript> ().currentGameTurn == UICameraScript.gameTurn.BlackTurn && Singleton.Instance.playerSide.Equals("Black") || uiCamera.GetComponent<UICameraScript> ().currentGameTurn == UICameraScript.gameTurn.WhiteTurn&& Singleton.Instance.playerSide.Equals("White")) {
			//要将本地的毛毛虫减少
			int preCaterpillarNum = PlayerPrefs.GetInt ("TiLi");
			// PlayerPrefs.GetInt returns 0 for a missing key, so the first decrement stores -1.
			PlayerPrefs.SetInt ("TiLi",preCaterpillarNum - 1);

		}
	}

	public void BeginFirstStep(){
		// The Singleton flag lets FirstStep run only while canFirstStep is true.
		if(Singleton.Instance.canFirstStep){
			Singleton.Instance.canFirstStep = false;
			uiCamera.GetComponent<UICameraScript>().FirstStep();
		}
	}

	public void ShowPlaySide(){
		uiCamera.GetComponent<UICameraScript> ().SetGameTurnText (UICameraScript.gameTurn.BlackTurn);

		BeginFirstStep ();

	}




	/// <summary>
	/// Current orbit angle in radians; Update moves the hole to (sin w, cos w) * r.
	/// </summary>
	public float w=0.3f;
	/// <summary>
	/// Tag of the store this hole orbits into; -1 when no orbit is pending.
	/// </summary>
	int finalHoleIndex=-1;


	public void StartFinalRotate(int holeIndex,int finalIndex){
		finalHoleIndex = holeIndex;
		canFinalRotate = true;
		Vector2 anchoredPosi = this.GetComponent<RectTransform> ().anchoredPosition;
		// acos(y / r) gives 0 to π, which covers only x ≥ 0 under Update's sin for x, so left-side
		// holes are negated; e.g. (-r, 0) gives π/2, flipped to -π/2, and sin(-π/2) * r = -r.
		w = Mathf.Acos (anchoredPosi.y / r);
		// Black flips for x < 0 and White for x ≤ 0, so a hole exactly at x = 0 differs by side.
		if (Singleton.Instance.playerSide.Equals("Black") && anchoredPosi.x < 0) {
			w = -w;

		} else if (Singleton.Instance.playerSide.Equals("White") && !(anchoredPosi.x > 0)) {
			w = -w;
		}
	}
}
