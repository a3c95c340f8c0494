// Stand-in for the Google Analytics client: no network, each hit prints one line.
using UnityEngine;

public class Analytics {

	public static readonly Analytics gua = new Analytics();

	public void sendAppScreenHit(string screenName) {
		Debug.Log("Analytics screen: " + screenName);
	}

	public void sendEventHit(string category, string action, string label, int value) {
		Debug.Log("Analytics event: " + category + " " + action + " " + label + " " + value);
	}
}
