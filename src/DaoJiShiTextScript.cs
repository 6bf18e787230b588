/*
 * Runs a per-turn countdown in a Text component and keeps three separate extra-time pools: first
 * player, second player and AI. BeginJiShi records which side is timing and sets a deadline.
 * FixedUpdate redraws the remaining seconds and, once the deadline passes, AddExtraTime either
 * grants one extra-time period from that side's pool or ends the turn. StopJiShi halts the
 * countdown and deducts any extra time spent. On a timeout it also disables the board buttons and
 * makes a random move through RandomStep. The three timing flags and isUsingExtraTime are shared
 * by all of these calls.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class DaoJiShiTextScript : MonoBehaviour {
	/// <summary>
	/// Gate for FixedUpdate; set by BeginJiShi, cleared by StopJiShi.
	/// </summary>
	private bool canTiming;

	/// <summary>
	/// Deadline of the current main or extra-time period.
	/// </summary>
	private DateTime targetTime = new DateTime();

	/// <summary>
	/// Remaining extra-time seconds for the first player: seeded in Start, rounded in AddExtraTime,
	/// reduced in StopJiShi.
	/// </summary>
	public float playerExtraTime;

	/// <summary>
	/// True while an extra-time period runs; a second expiry while it is set ends the turn as a
	/// timeout.
	/// </summary>
	private bool isUsingExtraTime;

	private DateTime tmpnow = new DateTime();

	/// <summary>
	/// Start of the current extra-time period, used for the deduction in StopJiShi.
	/// </summary>
	private DateTime lastUseExtraTimeDate = new DateTime();

	public float textDisappearTime;


	private GameObject uicamera;

	private ArrayList buttonArray;

	private float player2ExtraTime;

	private float aiExtraTime;

	private bool isPlayerTiming;
	private bool isPlayer2Timing;
	private bool isAITiming;

	public GameObject bonusTextPref;


	// Use this for initialization
	void Start () {

		uicamera = GameObject.Find ("UICamera");
		// Each pool starts half a second above the configured total, e.g. 30 becomes 30.5;
		// AddExtraTime floors it back to 30 and adds 0.9.
		playerExtraTime = uicamera.GetComponent<UICameraScript> ().totalExtraTime + 0.5f;
		player2ExtraTime = uicamera.GetComponent<UICameraScript> ().totalExtraTime + 0.5f;
		aiExtraTime = uicamera.GetComponent<UICameraScript> ().totalExtraTime + 0.5f;
		buttonArray = uicamera.GetComponent<UICameraScript> ().buttonArray;

	}
	
	// Update is called once per frame
	void Update () {





	}

	void FixedUpdate(){



		if (canTiming == true) {
			if (targetTime.CompareTo (DateTime.Now) >= 0) {



				TimeSpan ts = targetTime - DateTime.Now;
		
				// Only the seconds component of the span is shown, padded to two digits, e.g. 7.4
				// s left shows "07".
				GetComponent<Text> ().text = string.Format ("{0:D2}", ts.Seconds);

			} else {
				// Runs on every fixed step after the deadline until a new deadline is set or
				// StopJiShi clears canTiming.
				AddExtraTime ();

			}
		}
	}


	public void BeginJiShi(int time,string mode){



		// A null mode returns before any state changes, so no countdown starts.
		if (mode == null) {
			return;
		}
		// Cleared so that a click during this turn makes GameInfo.ClickQiZi stop the countdown as
		// a normal move.
		uicamera.GetComponent<UICameraScript>().isTimeOutStop = false;

		if (mode.Equals ("Player")) {
			SwitchTimingBool ("Player");

			// The extra 0.99 s shows the full value first: with time 15 the deadline is 15.99 s
			// away, so "15" shows for almost a second and "00" only in the last second.
			targetTime = DateTime.Now.AddSeconds (time + 0.99);
			canTiming = true;
		}else if(mode.Equals("Player2")){
			SwitchTimingBool ("Player2");

			targetTime = DateTime.Now.AddSeconds (time + 0.99);
			canTiming = true;
		}else {
			// Any other mode, such as "RenJi" from GameInfo.AnotherTurn, times the AI.
			SwitchTimingBool ("AI");


			canTiming = true;
			targetTime = DateTime.Now.AddSeconds (time + 0.99);
				
		}


	}


	void AddExtraTime(){

		if (this.playerExtraTime > 0 && isPlayerTiming) {



			// The main period expired earlier and this extra period has now expired too, so the
			// turn ends as a timeout.
			if (this.isUsingExtraTime == true) {
				this.StopJiShi ("时不我待",true);
				return;
			}
			this.isUsingExtraTime = true;
			this.lastUseExtraTimeDate = DateTime.Now;
			// Floor plus 0.9 starts the display on a whole number, e.g. 20.5 becomes 20.9 s and
			// shows "20".
			this.playerExtraTime = (float)Math.Floor(playerExtraTime)+0.9f;

			this.targetTime = DateTime.Now.AddSeconds (this.playerExtraTime);

		} else if (this.player2ExtraTime > 0 && isPlayer2Timing) {

			if (this.isUsingExtraTime == true) {
				this.StopJiShi ("时不我待",true);
				return;
			}
			this.isUsingExtraTime = true;
			this.lastUseExtraTimeDate = DateTime.Now;
			this.player2ExtraTime = (float)Math.Floor(player2ExtraTime)+0.9f;

			this.targetTime = DateTime.Now.AddSeconds (this.player2ExtraTime);


		} else if (this.aiExtraTime > 0 && isAITiming) {

			if (this.isUsingExtraTime == true) {
				this.StopJiShi ("时不我待",true);
				return;
			}
			this.isUsingExtraTime = true;
			this.lastUseExtraTimeDate = DateTime.Now;
			this.aiExtraTime = (float)Math.Floor(aiExtraTime)+0.9f;

			this.targetTime = DateTime.Now.AddSeconds (this.aiExtraTime);

		} else {
			
			this.StopJiShi ("时不我待",true);

		}

	}



	public void StopJiShi(string stopString,bool isTimeOut){

		if (isTimeOut) {

			// Read by GameInfo.ClickQiZi, so the random move made below does not call StopJiShi
			// again.
			uicamera.GetComponent<UICameraScript> ().isTimeOutStop = true;
		}
		this.canTiming = false;

		GameObject tmp = GameObject.Instantiate (bonusTextPref,GameObject.Find("Canvas").transform);
		tmp.GetComponent<RectTransform>().localPosition = new Vector2(0,-330);
		tmp.GetComponent<Text> ().text = stopString;

		this.targetTime = DateTime.Now.AddDays (-1);

		if (this.isUsingExtraTime == true) {
			this.isUsingExtraTime = false;
			// Only the whole-second component of the elapsed time is deducted, and the side's
			// timing flag is cleared only on this path.
			TimeSpan tsUseExtraTime = DateTime.Now - this.lastUseExtraTimeDate;
			if (isPlayerTiming) {
				this.playerExtraTime = this.playerExtraTime - tsUseExtraTime.Seconds;
				isPlayerTiming = false;
			} else if (isAITiming) {
				this.aiExtraTime = this.aiExtraTime - tsUseExtraTime.Seconds;
				isAITiming = false;
			} else {
				this.player2ExtraTime = this.player2ExtraTime - tsUseExtraTime.Seconds;
				isPlayer2Timing = false;
			}
		}

		if (isTimeOut) {
			uicamera.GetComponent<UICameraScript> ().SetAllButtonDisable ();
			RandomStep ();
		}
	}


	/// <summary>
	/// Picks a random non-empty hole on the side to move (7–12 for Black, 0–5 for White) and clicks
	/// it. The integer Random.Range excludes its upper bound, so n indexes the candidate list.
	/// </summary>
	void RandomStep(){
		if (uicamera.GetComponent<UICameraScript> ().currentGameTurn == UICameraScript.gameTurn.BlackTurn) {
			ArrayList currentCountArray = new ArrayList ();
			for (int i = 7; i < 13; i++) {
				GameObject bt = (GameObject)(buttonArray [i]);
				int tmpCount = bt.GetComponent<GameInfo> ().currentCount;
				if (tmpCount > 0) {
					currentCountArray.Add (bt);
				}
			}
			int n = UnityEngine.Random.Range (0, currentCountArray.Count);

			((GameObject)currentCountArray [n]).GetComponent<GameInfo> ().ClickQiZi ();
		} else if (uicamera.GetComponent<UICameraScript> ().currentGameTurn == UICameraScript.gameTurn.WhiteTurn) {
			ArrayList currentCountArray = new ArrayList ();
			for (int i = 0; i < 6; i++) {
				GameObject bt = (GameObject)(buttonArray [i]);
				int tmpCount = bt.GetComponent<GameInfo> ().currentCount;
				if (tmpCount > 0) {
					currentCountArray.Add (bt);
				}
			}
			int n = UnityEngine.Random.Range (0, currentCountArray.Count);

			((GameObject)currentCountArray [n]).GetComponent<GameInfo> ().ClickQiZi ();
		}
	}





	/// <summary>
	/// Leaves exactly one flag set; any name other than "Player" or "AI" selects the second player.
	/// </summary>
	void SwitchTimingBool(string timingHuman){

		if (timingHuman.Equals ("Player")) {
			isPlayerTiming = true;
			isPlayer2Timing = false;
			isAITiming = false;
		} else if (timingHuman.Equals ("AI")) {
			isPlayerTiming = false;
			isPlayer2Timing = false;
			isAITiming = true;
		} else {
			isPlayerTiming = false;
			isPlayer2Timing = true;
			isAITiming = false;
		}
	}
}
