/*
 * Lets the player choose one of eight locations on a wheel by dragging it round or tapping a
 * slice, and can also spin the wheel to a given location. Setting state moves the parent to one of
 * two poses and blocks input until the pose is reached. In SPINNNABLE state, Update tracks a press
 * on mainCollider and drag angles rotate the wheel. On release a drag reports the nearest angle in
 * rots, and a tap raycasts the slice colliders. Results reach OnChosen as a location from 1 to 8.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class SpinnerInteractiveWheel : MonoBehaviour {

	public Camera MainCamera;
	public SphereCollider mainCollider;

	public SphereCollider[] targetSphereColliders;	

	
	[HideInInspector]
	public Transform parentTransform;


	private bool touchable;
	private bool isTap = true;
		
	private float baseAngle;
	private float startTouchAngle;
	
	private bool isRotating;

	private RaycastHit mouseRaycastHit;
	private RaycastHit tapRaycastHit;
	private Vector3 screenPoint;
    private Vector3 mousePositionOnScreen = new Vector3();
	private int spinnerLocation;

	private STATE _state;
	
	public static event Action<int> OnChosen;
	public static event Action OnShowActive;
	
	/// <summary>
	/// Local y rotation for each location, indexed by location minus one; both the release snapping
	/// and gotoLocation read it.
	/// </summary>
	private float[] rots = new float[8]{
	333.97f,
	288.17f,
	242.5f,
	197f,
	152f,
	108.6f,
	62.8f,
	18.57f};                                   

	
	/// <summary>
	/// RESET is only a request: the setter applies the normal pose instantly and stores NONE.
	/// </summary>
	public enum STATE
	{
        SPINNNABLE,
        CHOICEABLE,
        NONE,
        RESET		
	}	
	
	private Vector3 normalPosition = new Vector3(0,0.973833f,-0.6743049f);
	private Vector3 normalRotation = new Vector3(90,180,0);
	private Vector3 choicePosition = new Vector3(0.1888886f,0.9838537f,-0.421956f);
	private Vector3 choiceRotation = new Vector3(90,224,0);
	
	void Awake ()
	{
		parentTransform = transform.parent.gameObject.transform;
		tapRaycastHit = new RaycastHit();
		mouseRaycastHit = new RaycastHit();
	}
	

	
	public STATE state {
		get
		{
			return _state;
		}
		set{
			// Input stays off until the pose is reached, either when the tween ends or right away.
			touchable = false;
			Vector3 position;
			Vector3 rotation;
			switch(value){
				case STATE.CHOICEABLE:
				  position = choicePosition;
				  rotation = choiceRotation;
				  break;
				default:
				  position = normalPosition;
				  rotation = normalRotation;
				  break;			  
			}
			// _state is never stored as RESET, so this reduces to value != RESET: only a RESET
			// request skips the two-second tween.
			if((_state == STATE.CHOICEABLE || _state == STATE.SPINNNABLE || _state == STATE.NONE) && value != STATE.RESET){
				parentTransform.DOMove(position, 2).OnComplete(MakeTouchable);
				parentTransform.DORotate(rotation,2);
			}
			else
			{
				parentTransform.position = position;
		        parentTransform.eulerAngles = rotation;
		        MakeTouchable();				
			}
			if(value == STATE.RESET){
				_state = STATE.NONE;
			}else{
				_state = value;
			}
		}
	}
	
	void MakeTouchable()
	{
		touchable = true;
	}
	
	void Update ()
	{
		if(touchable){
			if(_state == STATE.SPINNNABLE){
				if ((Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)) || Input.GetMouseButtonDown(0))
				{	
	
					updateMousePosition();

					if (isRotating)
                    {
						if (Input.GetMouseButton(0))
	                    {
		                    touchMoving();
	                    }
	                    else if (Input.GetMouseButtonUp(0))
	                    {
							// Input is disabled on release; touchFinished turns it back on only
							// for a tap that misses every slice.
							touchable = false;
							touchFinished();
		                    isRotating = false;

	                    }
                    }     
                    // If this object is clicked                                        
					else if (Input.GetMouseButtonDown(0))
					{            			
						Ray ray = MainCamera.ScreenPointToRay(Input.mousePosition);
						if (mainCollider.Raycast(ray, out mouseRaycastHit, Mathf.Infinity))
						{	
							touchStarted();
							isRotating = true;
						}
					}
					
				}
			}else if(_state == STATE.CHOICEABLE){
				if (Input.GetMouseButtonDown(0))
				{            			
					Ray ray = MainCamera.ScreenPointToRay(Input.mousePosition);
					if (mainCollider.Raycast(ray, out mouseRaycastHit, Mathf.Infinity))
					{	
						OnShowActive();
					}
				}
				
			}
		}
			
	}
	
	private void updateMousePosition()
	{
		screenPoint = MainCamera.WorldToScreenPoint(transform.position);	
		mousePositionOnScreen = MainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
	}
													
	private void touchStarted()
	{
		isTap = true;
		startTouchAngle = getMouseAngle();			
		// baseAngle folds in the current rotation so touchMoving starts at the present angle: y0
		// 30 and start 10 give baseAngle 40, and at angle 10 the rotation is -(10-40) = 30.
		baseAngle = startTouchAngle + transform.localEulerAngles.y;											
	}

	private void touchMoving()
	{
		float angle = getMouseAngle();		
		float relative = angle-baseAngle;
		transform.localEulerAngles = new Vector3(0, -relative, 0);
		
		// Any move of 5 degrees or more from the start turns the touch into a drag for the rest of
		// that touch.
		if(isTap && Mathf.Abs(angle - startTouchAngle) >= 5){
			isTap = false;
		}
	}
	
	private void touchFinished()
	{
	  float currentYRotation = transform.localEulerAngles.y;		
      int closest = 0;
      float closestDistance = float.MaxValue;
      float distance;
	  if(!isTap){
	    for(int i = 0; i < rots.Length; i++)
	    {
	    	distance = Math.Abs(rots[i] - currentYRotation);
	    	// Distance wraps around 360: current 350 against 18.57 gives 331.43, and the min with
	    	// 28.57 picks 28.57.
	    	distance = Math.Min(distance, 360 - distance);
	        if(closestDistance > distance){
	    	    closestDistance = distance;
	    	    closest = i;
	        }
	    }
	  spinnerLocation = closest + 1;
	  AnalyticsHelper.SendSpinnerChoose(AnalyticsHelper.SPINNERCHOOSE_DRAG, spinnerLocation);
	  OnChosen(spinnerLocation);
	  }else{
		Ray ray = MainCamera.ScreenPointToRay(Input.mousePosition);
		bool tappedOnSlice = false;
		for(int i = 0; i < targetSphereColliders.Length; i++){
			if(targetSphereColliders[i].Raycast(ray, out tapRaycastHit, Mathf.Infinity)){
				tappedOnSlice = true;
				spinnerLocation = i + 1;
				break;
			}
		}
					
		if(tappedOnSlice){
			AnalyticsHelper.SendSpinnerChoose(AnalyticsHelper.SPINNERCHOOSE_TAP, spinnerLocation);
		    // A tap rotates to the tapped slice over one second with no extra full turns; OnChosen
		    // fires when the tween completes.
		    gotoLocation(spinnerLocation, true, 0, 1);
		}else{
			MakeTouchable();
		}
	  }
	}
	
	private float getMouseAngle()
	{
		// Pointer angle in degrees around the wheel's screen position, from -180 to 180;
		// screenPoint must be fresh from updateMousePosition, which Update calls first.
		Vector3 vec = Input.mousePosition - screenPoint;
        return Mathf.Atan2(vec.y, vec.x) * 180 / Mathf.PI;
	}

	
	public void gotoLocation(int targetLocation, bool spin)
	{
		gotoLocation(targetLocation, spin, 3, 5);
	}
	
	public void gotoLocation(int targetLocation, bool spin, int numberOfSpins, float duration)
	{
		
		int numOfSpins = spin ? numberOfSpins : 0;
		// Each extra turn adds 360: location 2 with 3 spins targets 288.17 + 1080 = 1368.17, and
		// FastBeyond360 makes the tween travel those turns.
		Vector3 target = new Vector3(0, rots[targetLocation - 1] + (numOfSpins  * 360), 0);
		spinnerLocation = targetLocation; 
		if(spin){	    
			touchable = false;
	        transform.DOLocalRotate(target, duration, RotateMode.FastBeyond360).SetEase(Ease.OutQuad).OnComplete(finishedSpinning);
		}
		else{
            // Without spin the wheel jumps into place and OnChosen is not raised.
            transform.localEulerAngles = target;
		}
  	}
    
    private void finishedSpinning()
    {
    	OnChosen(spinnerLocation);
    }
}
