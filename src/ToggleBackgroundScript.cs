/*
 * A MonoBehaviour whose Start and OnGUI callbacks contain no code.
 */
using UnityEngine;

public class ToggleBackgroundScript : MonoBehaviour {

    void Start () 
	{
		
	
	}
	
	void OnGUI () 
	{
	}
}
