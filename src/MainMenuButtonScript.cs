/*
 * Acts as a menu button that reports a mouse press on its own sphere collider by broadcasting its
 * id through a static event that all buttons share. Unless marked constant, it stores its editor
 * position as the open position and collapses to a close position when it wakes. open and close
 * then tween between the two positions while fading the material. Because Unity calls Update only
 * on active objects, a closed button sends nothing.
 */
using UnityEngine;
using DG.Tweening;

public class MainMenuButtonScript : MonoBehaviour {

	public string id;

	public Camera targetCamera;
	public bool isHorizontal;
	public bool isConstant;

	private SphereCollider thisCollider;
	private RaycastHit mouseRaycastHit;
	private Vector3 openPosition;
	private Vector3 closePosition;

	public static event System.Action<string> OnTouched;
	
	
	void Awake()
	{
		mouseRaycastHit = new RaycastHit();
		thisCollider = GetComponent<SphereCollider>();
		if (!isConstant) {
			openPosition = transform.localPosition;
			if (isHorizontal) {
				// For an open position of (2,3,1), a horizontal button closes to (0,3,1) and a
				// vertical one closes to (0,0,1).
				closePosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
			}
			else {
				closePosition = new Vector3(0, 0, transform.localPosition.z);
			}
			transform.localPosition = closePosition;
		}
	}
	
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			Ray rayCast = targetCamera.ScreenPointToRay(Input.mousePosition);
			if(thisCollider.Raycast(rayCast, out mouseRaycastHit, Mathf.Infinity)) {
				if (OnTouched != null) {
					OnTouched(id);
				}
			}
		}
	}

	public void open()
	{
		open(false);
	}

	public void open(bool immediately)
	{
		// Killing the transform's tweens first prevents a pending close from calling finishedClose
		// and hiding the button after it has been reopened.
		transform.DOKill();
		if (!isConstant) {
			gameObject.SetActive(true);
			if (immediately) {
				transform.localPosition = openPosition;
			}
			else {
				transform.DOLocalMove(openPosition, 1);
				renderer.sharedMaterial.DOFade(1, 1);
			}
		}
	}

	public void close() {
		close(false);
	}

	public void close(bool immediately)
	{
		// Constant buttons ignore both open and close.
		transform.DOKill();
		if (!isConstant) {
			if (immediately) {
				transform.localPosition = closePosition;
				// An immediate close deactivates the button at once. An animated close deactivates
				// it only when the move ends.
				finishedClose();
			}
			else {
				transform.DOLocalMove(closePosition, 1).OnComplete(finishedClose);
				renderer.sharedMaterial.DOFade(0, 1);
			}
		}
	}

	private void finishedClose()
	{
		gameObject.SetActive(false);
	}
}
