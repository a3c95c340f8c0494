/*
 * Raises a static event when the mouse is pressed on this object's sphere collider, as seen from
 * viewCamera.
 */
using UnityEngine;

public class SpinItButton : MonoBehaviour {

	public Camera viewCamera;

	private SphereCollider thisCollider;
	private RaycastHit mouseRaycastHit;

	public static event System.Action OnClicked;
	
	void Awake()
	{
		thisCollider = GetComponent<SphereCollider>();
		mouseRaycastHit = new RaycastHit();
	}

	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray rayCast = viewCamera.ScreenPointToRay(Input.mousePosition);
			if(thisCollider.Raycast(rayCast, out mouseRaycastHit, Mathf.Infinity)) {
				OnClicked();
			}
		}
	}
}
