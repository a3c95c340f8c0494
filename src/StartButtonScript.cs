/*
 * Raises a static touch event and then the start-game audio cue when the mouse is pressed on this
 * object's sphere collider. Each event fires only if it has subscribers.
 */
using UnityEngine;

public class StartButtonScript : MonoBehaviour
{
	
	public Camera targetCamera;
	public static event System.Action OnTouched;
	public static event System.Action<string> OnAudioEvent;
	
	private SphereCollider thisCollider;
	private RaycastHit mouseRaycastHit;

	void Awake()
	{
		mouseRaycastHit = new RaycastHit();
		thisCollider = GetComponent<SphereCollider>();
	}

	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray rayCast = targetCamera.ScreenPointToRay(Input.mousePosition);
			if(thisCollider.Raycast(rayCast, out mouseRaycastHit, Mathf.Infinity)) {
				if (OnTouched != null) {
					OnTouched();
				}
				if (OnAudioEvent != null) {
					OnAudioEvent(AudioEffectNames.START_GAME);
				}
			}
		}
	}
}
