using UnityEngine;

public class TourArrow2OffsetScript : MonoBehaviour {
    /// <summary>
    /// Subtracted every LateUpdate, moving the arrow down 250 units per frame unless its position
    /// is reset each frame.
    /// </summary>
    Vector3 offset = new Vector3(0, 250, 0);
    void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void LateUpdate()
	{
		transform.localPosition -= offset;
	}
}
