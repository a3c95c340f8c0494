/*
 * Lets the shamash be dragged with the mouse and keeps the grab offset so it does not jump to the
 * cursor. While it is dragged, its centre is projected through a second camera onto the target
 * candle's collider. Each frame that hits, OnCorrectPlacement is raised, so handlers must tolerate
 * repeats. Enabling the object puts it back where it started.
 */
using UnityEngine;

public class ShamashInteractiveScript : MonoBehaviour
{

	[HideInInspector]
	public MenorahCandle targetCandle;
	public GameObject fire;

	public Camera thisCamera;
	public Camera targetCamera;

	private STATE _state;

	public enum STATE {
		START,
		FOLLOWING,
		NONE
	}

	private Vector3 startPosition;
	private Vector3 offset;

	private RaycastHit mouseRaycastHit;
	private Vector3 screenPoint;
	private Vector3 mousePositionOnScreen;

	public static event System.Action OnCorrectPlacement;
	public static event System.Action OnWrongPlacement;

	private CapsuleCollider thisCollider;
	private Ray ray;

	void Awake()
	{
		_state = STATE.NONE;
		startPosition = transform.position;
		mouseRaycastHit = new RaycastHit();
		mousePositionOnScreen = new Vector3();
		thisCollider = GetComponent<CapsuleCollider>();
	}

	public STATE state {
		get {
			return _state;
		}
		set {
			// Setting START starts a drag from the current mouse position without a click on the
			// collider, and the state becomes FOLLOWING.
			if (value == STATE.START) {
				updateMousePosition();
				touchStarted();
				_state = STATE.FOLLOWING;
			}
			else {
				_state = value;	
			}
		}
	}

	void OnEnable()
	{
		transform.position = startPosition;
	}

	void Update ()
	{
		bool didMouseUp = Input.GetMouseButtonUp(0);
		bool didMouseDown =  Input.GetMouseButtonDown(0);
		bool didMouseHold = Input.GetMouseButton(0);	

		// The mouse position is refreshed on press, hold and release, before the state is checked.
		if (didMouseHold || didMouseUp || didMouseDown) {
			updateMousePosition();
			if (_state == STATE.FOLLOWING) {
				if (didMouseUp) {
					touchReleased();
					state = STATE.NONE;
				}
				else if (didMouseHold) {
					touchMoving();	
				}
			}
			else {
				if (didMouseDown) {
					Ray rayCast = thisCamera.ScreenPointToRay(Input.mousePosition);
					if (thisCollider.Raycast(rayCast, out mouseRaycastHit, Mathf.Infinity)) {
						touchStarted();
						state = STATE.FOLLOWING;
					}	
				}
			}		
		}
	}

	private void updateMousePosition()
	{
		screenPoint = thisCamera.WorldToScreenPoint(transform.position);
		// Keeps the object's own screen depth, so dragging moves it across the view without
		// changing its distance from the camera.
		mousePositionOnScreen = thisCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
	}

	private void touchStarted()
	{
		offset = transform.position - mousePositionOnScreen;
	}

	private void touchMoving()
	{
		transform.position = mousePositionOnScreen + offset;
		detectPlacement();
	}
	
	private void touchReleased()
	{
	}

	private void detectPlacement()
	{
		if (targetCandle != null) {
			// Converts the shamash's screen position from this camera into a ray from the candle's
			// camera.
			Vector2 targetOnScreen = thisCamera.WorldToScreenPoint(transform.renderer.bounds.center);
			ray = targetCamera.ScreenPointToRay(targetOnScreen);
			RaycastHit hit;
			if (targetCandle.thisCollider.Raycast(ray, out hit, Mathf.Infinity)) {
				if (OnCorrectPlacement != null) {
					OnCorrectPlacement();
				}
			}
		}
	}
}
