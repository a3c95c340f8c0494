/*
 * Turns this object every frame so its forward axis faces the player transform.
 */
using UnityEngine;

public class lookAt : MonoBehaviour {
	public Transform player;	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(player);
	}
}
