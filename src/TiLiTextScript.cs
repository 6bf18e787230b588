/*
 * Tracks a stamina value kept in PlayerPrefs under "TiLi", shown as "n/72", with 72 as the normal
 * cap. One point is added every addTiLiEveryXMinutes: Awake credits the whole intervals that
 * passed since "LastRecordTime" while the app was closed, and Update shows a countdown and adds a
 * point each time it runs out. AddBreakingMaxTiLi can push the value above 72, and while it stays
 * above, refills leave it unchanged and only spending lowers it. canBreakMax and
 * Singleton.hasAddedBreakableTiLi track that over-cap grant across scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TiLiTextScript : MonoBehaviour {

    private DateTime nextAddTiLiTime;
    private GameObject daoJiShiText;
    public int addTiLiEveryXMinutes;
    private bool canBreakMax = false;

    void Awake() {
        daoJiShiText = transform.GetChild(0).gameObject;
        if (!PlayerPrefs.HasKey("TiLi")) {
            // A first run starts with full stamina.
            PlayerPrefs.SetInt("TiLi", 72);
        }
        if (Singleton.Instance.hasAddedBreakableTiLi) {
            canBreakMax = true;
        }
        // A stored value over 72 marks the over-cap grant in the shared singleton.
        if (PlayerPrefs.GetInt("TiLi") > 72) {
            Singleton.Instance.hasAddedBreakableTiLi = true;
        }
        string tiLiString = PlayerPrefs.GetInt("TiLi").ToString() + "/72";
        GetComponent<Text>().text = tiLiString;
        if (!PlayerPrefs.HasKey("LastRecordTime")) {
            PlayerPrefs.SetString("LastRecordTime", DateTime.Now.ToString());
        }
        // Needs addTiLiEveryXMinutes above zero, since a modulo by zero would throw.
        MakeFirstNextAddTime();
    }

    void Start () {
		
	}
	
	void Update () {
        // Only hours, minutes and seconds are shown, so any days in the span are dropped.
        TimeSpan timeSpan = nextAddTiLiTime - DateTime.Now;
        string nextAddTiLiTimeString = string.Format("{0:D2}:{1:D2}:{2:D2}",
            timeSpan.Hours,
            timeSpan.Minutes,
            timeSpan.Seconds);
        daoJiShiText.GetComponent<Text>().text = nextAddTiLiTimeString;
        // Once the target time passes, a point is added and a full interval restarts.
        if (DateTime.Compare(nextAddTiLiTime, DateTime.Now) < 0) {
            MakeNextAddTime();
        }
	}

    public void AddBreakingMaxTiLi(int value) {
        // Also resets the ADGamingTimes counter kept in PlayerPrefs.
        PlayerPrefs.SetInt("ADGamingTimes", 0);
        canBreakMax = true;
        int tiLiValue = PlayerPrefs.GetInt("TiLi");
        // There is no cap here: 70 plus 10 stores 80, shown as "80/72".
        PlayerPrefs.SetInt("TiLi", tiLiValue + value);
        string tiLiString = PlayerPrefs.GetInt("TiLi").ToString() + "/72";
        GetComponent<Text>().text = tiLiString;
    }

    public void UpdateTiLiValue(int value) {
        int tiLiValue = PlayerPrefs.GetInt("TiLi");
        int finalValue;

        // Over the cap: a refill leaves the value, spending lowers it.
        if (tiLiValue > 72) {
            finalValue = tiLiValue + Math.Min(value, 0);
        }
        else {
            // A refill made while at or below the cap ends the over-cap grant.
            if (canBreakMax && value > 0) {
                Singleton.Instance.hasAddedBreakableTiLi = false;
                canBreakMax = false;
            }
            finalValue = tiLiValue + value;
            // For example, 71 plus 5 is clamped to 72.
            if (finalValue > 72) {
                finalValue = 72;
            }
        }
        PlayerPrefs.SetInt("TiLi", finalValue);
        string tiLiString = PlayerPrefs.GetInt("TiLi").ToString() + "/72";
        GetComponent<Text>().text = tiLiString;
    }

    private void MakeFirstNextAddTime() {
        // Offline refill: only whole intervals count. E.g. with 10-minute intervals and 25 minutes
        // away, 1500/600 = 2.5 gives 2 points.
        TimeSpan lastAndNow = DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString("LastRecordTime"));
        // Seconds past the last whole interval, subtracted so the first countdown lines up; e.g.
        // 1505 s elapsed with 10-minute intervals gives 305 and a first wait of 295 s.
        int remainder = (int)lastAndNow.TotalSeconds % (addTiLiEveryXMinutes * 60);
        int addTimes = (int)(lastAndNow.TotalSeconds / addTiLiEveryXMinutes / 60);
        // Offline points go through MakeFirstTiLiValue, which, unlike UpdateTiLiValue, leaves the
        // grant flags untouched.
        MakeFirstTiLiValue(addTimes);
        // Moving the record time to now keeps the same elapsed time from being credited again on
        // the next launch.
        PlayerPrefs.SetString("LastRecordTime", DateTime.Now.ToString());
        nextAddTiLiTime = Convert.ToDateTime(PlayerPrefs.GetString("LastRecordTime")).AddSeconds(addTiLiEveryXMinutes * 60 - remainder);
    }

    private void MakeFirstTiLiValue(int value) {
        int tiLiValue = PlayerPrefs.GetInt("TiLi");
        int finalValue;

        if (tiLiValue > 72) {
            finalValue = tiLiValue;
        }
        else {
            finalValue = tiLiValue + value;
            if (finalValue > 72) {
                finalValue = 72;
            }
        }
        PlayerPrefs.SetInt("TiLi", finalValue);
        string tiLiString = PlayerPrefs.GetInt("TiLi").ToString() + "/72";
        GetComponent<Text>().text = tiLiString;
    }

    private void ResetTime() {
        MakeNextAddTime();
    }

    private void MakeNextAddTime() {
        nextAddTiLiTime = DateTime.Now.AddMinutes(addTiLiEveryXMinutes);
        // Stored so that time spent with the app closed is counted from this point.
        PlayerPrefs.SetString("LastRecordTime", DateTime.Now.ToString());
        UpdateTiLiValue(1);
    }
}
