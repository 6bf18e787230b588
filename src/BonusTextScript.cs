using UnityEngine;

public class BonusTextScript : MonoBehaviour {
	public float disappearSpeed;
	// Use this for initialization
	void Start () {
		
	}
	
    
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Destroys the whole GameObject, not only this component.
	/// </summary>
	public void GoDestroy(){
        Destroy(gameObject);
	}


}
