/*
 * Moves a dreidel through offscreen, onscreen, drop and spin-again states by tweening its
 * transform, and reports progress through static events. Setting state starts the tweens. When the
 * move in finishes, tweenedIn turns listening on, and a press on the dreidel's sphere while
 * listening raises DoDrop once. setFaces must run before state is set to DROP, because the drop
 * spin and DropFinished both read targetFace and colours.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class DreidelScript : MonoBehaviour {
	
	public enum STATE {OFFSCREEN, ONSCREEN, DROP, SPIN_AGAIN};
	
	public Camera targetCamera;
	public Renderer[] faces;
	public GameObject shin;
	public GameObject pe;
	public PositionAndRotation offscreen;
	public PositionAndRotation onscreen;
	public PositionAndRotation landed;
	
	public static event Action DoDrop;
	public static event Action<int, ColorOption> DropFinished;
	public static event Action OnTweenedIn;
	public static event Action OnTweenedInAgain;
	
	private STATE _state;
	private ColorOption[] colours;
	private int targetFace;
	private bool listening;
	private SphereCollider thisCollider;
	private RaycastHit mouseRaycastHit;
	
	void Awake() {
		mouseRaycastHit = new RaycastHit();
		thisCollider = GetComponent<SphereCollider>();
	}
	
	void Update() {
		// listening is switched off on the first hit, so one press raises DoDrop only once until
		// the next move in.
		if(listening && Input.GetMouseButtonDown(0)) {
			Ray rayCast = targetCamera.ScreenPointToRay(Input.mousePosition);
			if(thisCollider.Raycast(rayCast, out mouseRaycastHit, Mathf.Infinity)) {
				listening = false;
				if(DoDrop != null) {
					DoDrop();
				}
			}
		}
	}
	
	public STATE state {
		get {
			return _state;
		}
		set {
			_state = value;
			switch(_state) {
				case STATE.OFFSCREEN:
					listening = false;
					transform.DOKill();
					transform.position = offscreen.position;
					transform.eulerAngles = offscreen.rotation;
				break;
				case STATE.ONSCREEN:
				case STATE.SPIN_AGAIN:
					// Only the move's OnComplete reaches tweenedIn, which reads _state to raise
					// OnTweenedIn for ONSCREEN and OnTweenedInAgain otherwise.
					transform.DOMove(onscreen.position, 1f).OnComplete(tweenedIn);
					transform.DORotate(onscreen.rotation, 1f);
				break;
				case STATE.DROP:
					// face i sits at local angle 90*i, so turning back 90*i brings it where face 0 lands
					transform.DOMove(landed.position, 2f).OnComplete(dropFinished);
					// With targetFace 2 the extra y turn is 1080 − 180 = 900 degrees, three full
					// spins less a half turn, which FastBeyond360 keeps whole.
					transform.DORotate(landed.rotation + new Vector3(0, 360*3 - 90*targetFace, 0), 2f, RotateMode.FastBeyond360);
				break;
			}
		}
	}
	
	public void setFaces(ColorOption[] _colours, int _targetFace, bool inIsrael) {
		colours = _colours;
		targetFace = _targetFace;
		for(int i=0;i<faces.Length;i++) {
			// colours needs at least faces.Length entries; the colour goes on the renderer's
			// shared material.
			faces[i].sharedMaterial.color = colours[i].color;
		}
		shin.SetActive(!inIsrael);
		pe.SetActive(inIsrael);
	}
	
	void tweenedIn() {
		listening = true;
		if(_state == STATE.ONSCREEN) {
			if(OnTweenedIn != null) {
				OnTweenedIn();
			}
		} else if(OnTweenedInAgain != null) {
			OnTweenedInAgain();
		}
	}
	
	void dropFinished() {
		if(DropFinished != null) {
			DropFinished(targetFace, colours[targetFace]);
		}
	}
}
