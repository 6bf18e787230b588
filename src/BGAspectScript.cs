/*
 * Sizes this background rect once at Start, in edit mode too, so the 720 by 1280 texture keeps its
 * aspect inside the parent canvas.
 */
using UnityEngine;

[ExecuteInEditMode]

public class BGAspectScript : MonoBehaviour {

	public Vector2 textureOriginSize = new Vector2(720,1280);
	void Start () {

		Scaler();
	}

	private void Scaler()
	{
		Vector2 screenSize = gameObject.GetComponentInParent<Canvas> ().GetComponent<RectTransform> ().sizeDelta;

		var screenAspect = screenSize.y / screenSize.x;
		var textureAspect = textureOriginSize.y / textureOriginSize.x;

		RectTransform rect_trans = (RectTransform)transform;

		// Canvases up to 720 wide always fit to width. Wider ones fit to height when a width fit
		// would be taller than the canvas: a 1080x1600 canvas gives 1080*1280/720 = 1920 > 1600,
		// so the size becomes 1600/(1280/720) = 900 by 1600.
		if (screenSize.x > textureOriginSize.x) 
		{
			if (screenSize.x * textureAspect > screenSize.y) {//背景占位不允许有无
				rect_trans.sizeDelta = new Vector2 (screenSize.y / textureAspect, screenSize.y);
			} else {
				rect_trans.sizeDelta = new Vector2 (screenSize.x, screenSize.x * textureOriginSize.y / textureOriginSize.x);
			}
		} else {
			rect_trans.sizeDelta = new Vector2 (screenSize.x, screenSize.x * textureOriginSize.y / textureOriginSize.x);
		}

		GetComponent <RectTransform>().sizeDelta = rect_trans.sizeDelta;

	}

	public void Update()
	{
	}

}
