/*
 * Logs a message once the main camera's Credits roll reports it has ended.
 */
using UnityEngine;

public class CreditsExampleScript : MonoBehaviour {

	void Start () {

		Camera.main.GetComponent<Credits>().endListeners += creditsEnded;

	}

	private void creditsEnded(Credits c){

		Debug.Log("Credit roll finished!");

	}
}
