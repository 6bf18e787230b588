/*
 * Runs the same orbit as BallScript around LunPan, but with no targets. r comes from
 * White6Button's anchored position, and rotation starts as soon as Start runs.
 */
using UnityEngine;
using System.Collections;

public class BallTest : MonoBehaviour {

	float r ;
	public float speed = 1;
	public float w = 0.3f;

	public ArrayList operatingArray;

	int currentOperatingCount;

	bool canRotate;

	float stopW;

	public string decreaseTag;


	string playerSide;

	Vector3 lunPanPosition;
	Vector2 lunPanAnchoredPosition;

	void Start ()
	{
		operatingArray = new ArrayList ();




		stopW =1000f;

		GameObject lunPan = GameObject.Find ("LunPan");
		this.lunPanPosition = lunPan.GetComponent<RectTransform>().position;
		lunPanAnchoredPosition = lunPan.GetComponent<RectTransform>().anchoredPosition;


		Vector2 posOne = GameObject.Find ("White6Button").GetComponent<RectTransform>().anchoredPosition;
		r =  Vector2.Distance (Vector2.zero, posOne);

		canRotate = true;
	}

	void Update ()
	{
		if (canRotate) 
		{
			// w = 0 is directly above LunPan, and w grows clockwise by speed per second.
			GetComponent<RectTransform>().anchoredPosition = new Vector2 (lunPanAnchoredPosition.x+ Mathf.Sin (w) * r, lunPanAnchoredPosition.y+ Mathf.Cos (w) * r);
			w += speed * Time.deltaTime;
			w %= 360f;
		} 

		if (w >= stopW) 
		{
			canRotate = false;
			stopW =1000f;
		}
	}




}
