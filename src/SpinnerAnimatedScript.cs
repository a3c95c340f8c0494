/*
 * When its public methods are called, forwards zoom start and zoom end as static events.
 */
using UnityEngine;

public class SpinnerAnimatedScript : MonoBehaviour {

	public static event System.Action OnZoomComplete;
	public static event System.Action OnZoomStarted;

	private MainNav mainNav;

	public void finishedZoom()
	{
		if (OnZoomComplete != null) {
			OnZoomComplete();
		}
	}

	public void startedZoom()
	{
		if (OnZoomStarted != null) {
			OnZoomStarted();
		}
	}
}
