using UnityEngine;

public class XiQuScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Removes the whole object, not just this component, at the end of the frame.
    /// </summary>
    public void DestroySelf()
    {
        Destroy(gameObject);
    }
}
