/*
 * On each mouse press, casts a ray from targetCamera against this box's own BoxCollider and raises
 * the static OnTouched with itself; every box checks on its own.
 */
using UnityEngine;

public class GiftBoxScript : MonoBehaviour {
	
	public GameObject present;
	public Camera targetCamera;
	
	private BoxCollider thisCollider;
	private RaycastHit mouseRaycastHit;
	
	public static event System.Action<GiftBoxScript> OnTouched;
	
	void Awake() {
		thisCollider = (BoxCollider)this.GetComponent(typeof(BoxCollider));
	}
	
	void Update() {
		if(Input.GetMouseButtonDown(0)) {
			Ray mouseRay = targetCamera.ScreenPointToRay(Input.mousePosition);
			if(thisCollider.Raycast(mouseRay, out mouseRaycastHit, Mathf.Infinity)) {
				if(OnTouched != null) {
					OnTouched(this);
				}
			}
		}
	}
}
