using UnityEngine;

public class TourArrow1OffsetScript : MonoBehaviour {
    /// <summary>
    /// Added every LateUpdate, so the arrow climbs 150 units each frame unless something resets its
    /// position first.
    /// </summary>
    Vector3 offset = new Vector3(0, 150, 0);
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void LateUpdate()
	{
		transform.localPosition += offset;

	}
}
