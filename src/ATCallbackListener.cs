/*
 * Receives AnyThink rewarded-video events, and most of them are only logged. On close, it reloads
 * the same placement so it is ready for the next showing, and a rewarded close of the playTimes
 * placement triggers the GouYu animation through ADScript. onReward forwards every other placement
 * to ADScript.ADRewarded, so the TiLi reward is paid when the reward event arrives, not when the
 * ad closes.
 */
using UnityEngine;
using AnyThinkAds.Api;

public class ATCallbackListener:ATRewardedVideoListener {
    /// <summary>
    /// Has to hold the same value as ADScript's playTimes ID. If the two differ, onReward forwards
    /// the playTimes placement to ADRewarded, where it matches neither branch.
    /// </summary>
    private readonly string playTimesADID = "YOUR_PLAYTIMES_PLACEMENT_ID";
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void onRewardedVideoAdLoaded(string placementId){
		Debug.Log("Developer onRewardedVideoAdLoaded------");
	}

	public void onRewardedVideoAdLoadFail(string placementId, string code, string message){
		Debug.Log("Developer onRewardedVideoAdLoadFail------:code"+code+"--message:"+message);
	}

	public void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo){
		Debug.Log("Developer onRewardedVideoAdPlayStart------");
	}


	public void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo){
		Debug.Log("Developer onRewardedVideoAdPlayEnd------");

	}

	public void onRewardedVideoAdPlayFail(string placementId, string code, string message){
		Debug.Log("Developer onRewardedVideoAdPlayFail------code:"+code+"---message:"+message);

	}

	/// <summary>
	/// The placement is loaded again for its next showing. The playTimes placement is rewarded here
	/// on close, and only when isReward is true.
	/// </summary>
	public void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo){
		Debug.Log("Developer onRewardedVideoAdPlayClosed------isReward:"+isReward);
		ATRewardedVideo.Instance.loadVideoAd(placementId, null);

        if (isReward && placementId.Equals(playTimesADID))
        {
            Singleton.Instance.GetComponent<ADScript>().GouYuAnimationGo();
        }

	}

	public void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo){
		Debug.Log("Developer onRewardVideoAdPlayClicked------");
	}

	public void onReward(string placementId, ATCallbackInfo callbackInfo){
		Debug.Log("Developer onReward------");
		// Every other placement, TiLi included, is routed by its id through ADRewarded.
		if(!placementId.Equals(playTimesADID))
		{
			Singleton.Instance.GetComponent<ADScript>().ADRewarded(placementId);
		}
	}
}
