/*
 * Raises a static event when the mouse is pressed on the shamash's capsule collider, and starts
 * with its fire and haze objects hidden.
 */
using UnityEngine;

public class MenorahShamashScript : MonoBehaviour
{
	public Camera targetCamera;
	public CapsuleCollider thisCollider;
	private RaycastHit mouseRaycastHit;
	public GameObject fire;
	public GameObject hazer;

	public static event System.Action OnTouched;

	void Awake()
	{
		mouseRaycastHit = new RaycastHit();
		fire.SetActive(false);
		hazer.SetActive(false);
	}

	void Update ()
	{
		if (Input.GetMouseButtonDown(0)) {
			Ray rayCast = targetCamera.ScreenPointToRay(Input.mousePosition);
			if (thisCollider.Raycast(rayCast, out mouseRaycastHit, Mathf.Infinity)) {
				if (OnTouched != null) {
					OnTouched();
				}
			}
		}	
	}
}
