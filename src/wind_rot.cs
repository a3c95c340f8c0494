/*
 * Spins this object by 0.05 degrees about its own up axis every frame.
 */
using UnityEngine;

public class wind_rot : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(Vector3.up,0.05f);
	}
}
