/*
 * Sets up the AnyThink rewarded-video SDK on Start, registers an ATCallbackListener and preloads
 * two placements, one for TiLi and one for play times. The Play methods show a placement only when
 * the SDK reports it ready. The listener calls back into ADRewarded, which adds 72 through
 * TiLiTextScript for the TiLi placement, and into GouYuAnimationGo, which fires GouYuTrigger on
 * the GouYuAnimationalImage animator.
 */
using UnityEngine;
using AnyThinkAds.Api;

public class ADScript : MonoBehaviour
{
	/// <summary>
	/// The playTimes ID must equal the copy held in ATCallbackListener, because the listener routes
	/// rewards by comparing against its own value.
	/// </summary>
	private readonly string tiliADID = "YOUR_TILI_PLACEMENT_ID";
	private readonly string playTimesADID = "YOUR_PLAYTIMES_PLACEMENT_ID";
	private readonly string appID = "YOUR_APP_ID";
	private readonly string appKey = "YOUR_APP_KEY";                                                   

	private GameObject tiliObject;

	void Awake()
	{
	}

	void Start()
	{
		ATSDKAPI.initSDK(appID,appKey);    
        ATSDKAPI.setLogDebug(true);

		ATCallbackListener listener = new ATCallbackListener();
		ATRewardedVideo.Instance.setListener(listener);                                               
		ATRewardedVideo.Instance.loadVideoAd(tiliADID, null);                                      
        ATRewardedVideo.Instance.loadVideoAd(playTimesADID, null);                                 

		tiliObject = GameObject.Find ("TiLiText");

	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// args is a placement id. The playTimes branch is empty because the listener grants that
	/// reward on close instead.
	/// </summary>
	public void ADRewarded(string args)
	{
		if (args.Equals(tiliADID))
		{
			GameObject.Find("TiLiText").GetComponent<TiLiTextScript>().UpdateTiLiValue(72);
		}
		else if (args.Equals(playTimesADID)){

		}
	}

	public void GouYuAnimationGo()
	{
		GameObject.Find("GouYuAnimationalImage").GetComponent<Animator>().SetTrigger("GouYuTrigger");
	}

	/// <summary>
	/// Does nothing when no ad is loaded. The listener loads a placement again once its ad is closed.
	/// </summary>
	public void PlayTiLiAD()
	{
        if (ATRewardedVideo.Instance.hasAdReady(tiliADID))
        {
            ATRewardedVideo.Instance.showAd(tiliADID);
        }
	}

	public void PlayPlayTimesAD()
	{
        if (ATRewardedVideo.Instance.hasAdReady(playTimesADID))
        {
            ATRewardedVideo.Instance.showAd(playTimesADID);
        }

	}
}
