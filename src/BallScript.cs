/*
 * Moves a ball in a circle around LunPan and steps it through a list of target objects as it
 * touches them. StartRotate sets the starting angle from a position and starts the orbit; callers
 * fill operatingArray. Each trigger contact whose tag matches the next target calls IncreaseCount
 * on that target and shrinks the ball. The last target instead gets IncreaseCount with true and
 * StopRotate, which sets the stop angle and resets the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BallScript : MonoBehaviour {

	/// <summary>
	/// Orbit radius, taken in Initial as the distance of White6Button's anchored position from
	/// zero.
	/// </summary>
	float r ;
	public float speed = 1;
	/// <summary>
	/// Orbit angle in radians. x uses sin and y uses cos, so 0 is straight above LunPan and growing
	/// w moves clockwise.
	/// </summary>
	public float w = 0.3f;

	public ArrayList operatingArray;

	int currentOperatingCount;

	bool canRotate;

	/// <summary>
	/// Update stops the orbit once w reaches this; it holds 1000 whenever no stop is pending.
	/// </summary>
	float stopW;

	public string decreaseTag;


	string playerSide;

	Vector3 lunPanPosition;
	Vector2 lunPanAnchoredPosition;

	void Awake () {
		operatingArray = new ArrayList ();
		stopW = 1000f;
        //球运动半径也是需要自适应布局的
        Initial();

    }

	void Start ()
	{
	}

    void Initial()
    {
        GameObject lunPan = GameObject.Find("LunPan");
        lunPanAnchoredPosition = lunPan.GetComponent<RectTransform>().anchoredPosition;


        Vector2 posOne = GameObject.Find("White6Button").GetComponent<RectTransform>().anchoredPosition;
        r = Vector2.Distance(Vector2.zero, posOne);

    }
	void Update ()
	{
		if (canRotate)
        {

			GetComponent<RectTransform>().anchoredPosition = new Vector2(lunPanAnchoredPosition.x + Mathf.Sin(w) * r, lunPanAnchoredPosition.y + Mathf.Cos(w) * r);
			w += speed * Time.deltaTime;
		}

		// Checked even when not rotating. If the stop angle from StopRotate is already below w,
		// the ball halts on the next frame.
		if (w >= stopW)
        {
			canRotate = false;
			stopW = 1000f;
		}
	}



	public void OnTriggerEnter2D(Collider2D other)
    {
		// Contacts are ignored when the list is empty, after every target is handled, for Untagged
		// colliders, and for any tag other than the current target's.
		if (operatingArray.Count > 0)
        {
            if(currentOperatingCount >= operatingArray.Count)
            {
                return;
            }
            if(other.CompareTag("Untagged"))
            {
                return;
            }
            GameObject targetOb = (GameObject)operatingArray[currentOperatingCount];
			if (!other.CompareTag(targetOb.tag))
            {
                return;
            }
            if(! other.CompareTag(decreaseTag) || other.CompareTag(targetOb.tag))
            {
                if (currentOperatingCount == 0)
                {
                    // On the first target, the ball snaps to that collider's world position.
                    GetComponent<RectTransform>().position = other.GetComponent<RectTransform>().position;
                }
                NextOperate();
            }
        }
	}

	void NextOperate ()
	{
		if (currentOperatingCount < operatingArray.Count)
        {
			if (currentOperatingCount == operatingArray.Count - 1)
            {
				LastOperate ();
                GetComponent<RectTransform>().localScale = new Vector3(0f,0f,0f);
			}else
            {
				GameObject targetOb = (GameObject)operatingArray [currentOperatingCount];
				targetOb.GetComponent<GameInfo> ().IncreaseCount (targetOb,false);

				// Scale falls with each step. With 4 targets, counts 0, 1 and 2 give 3/4, 2/4 and
				// 1/4, and the last target then sets 0.
				GetComponent<RectTransform> ().localScale = new Vector3 ((float)(operatingArray.Count-currentOperatingCount-1)/operatingArray.Count,
					(float)(operatingArray.Count-currentOperatingCount-1)/operatingArray.Count,(float)(operatingArray.Count-currentOperatingCount-1)/operatingArray.Count);
				currentOperatingCount++;
			}
		}

	}


	void LastOperate()
	{
		GameObject targetOb = (GameObject)operatingArray [operatingArray.Count - 1];
		targetOb.GetComponent<GameInfo> ().IncreaseCount (targetOb,true);
		StopRotate (targetOb.GetComponent<RectTransform>().anchoredPosition);
	}

	public void StartRotate (Vector2 position , string side, int QiZiCount)
	{
		GetComponent <RectTransform>().localScale = new Vector3(1f,1f,1f);
		playerSide = side;
		w = MakeBallW (position);

        canRotate = true;
    }


    /// <summary>
    /// Places the ball at position relative to LunPan, mirrored through LunPan when Singleton's
    /// side is White, and returns the matching angle. Acos of y/r gives 0 to π, so y must lie
    /// within ±r, and x decides the sign: for Black with x &lt; 0 it is negated; for White, π is
    /// added when x &gt; 0, otherwise the angle becomes π minus acos. For Black, (-r, 0) gives π/2
    /// negated to -π/2, the left side.
    /// </summary>
    float MakeBallW(Vector2 position)
    {
        if (Singleton.Instance.playerSide.Equals("White"))
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector2(-position.x+ lunPanAnchoredPosition.x, -position.y + lunPanAnchoredPosition.y);
        }
        else
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector2(position.x + lunPanAnchoredPosition.x, position.y + lunPanAnchoredPosition.y);
        }
        float temW = Mathf.Acos(position.y / r);
        if (Singleton.Instance.playerSide.Equals("Black") && position.x < 0)
        {
            temW = -temW;
        }
        else if (Singleton.Instance.playerSide.Equals("White"))
        {
            if (position.x > 0)
            {
                temW += Mathf.PI;
            }
            else
            {
                temW = -temW + Mathf.PI;
            }
        }

        return temW;
    }

	public void StopRotate(Vector2 position)
	{
		if (playerSide == null) {
			playerSide = gameObject.tag;
		} 
		// The stop angle is the last target's spot. MakeBallW also moves the ball there, but the
		// orbit overwrites that position while it runs. Clearing the counter and list readies the
		// ball for the next StartRotate.
		stopW = MakeBallW(position);
		currentOperatingCount = 0;
		operatingArray.Clear ();
		decreaseTag = null;
		playerSide = null;


	}
	


}
