/*
 * Holds an inspector reference to a Credits component, with no behaviour.
 */
using UnityEngine;

public class CreditsHolder : MonoBehaviour
{
    public Credits creditsScript;


	void Awake () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
