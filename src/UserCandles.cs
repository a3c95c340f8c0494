/*
 * Makes a colored candle draggable in the HUD camera's view and judges where it is dropped;
 * initCandle must run first to set the color, the target menorah candle and the shared NavInfo. A
 * press on the candle's collider starts a drag that follows the pointer at a fixed offset. On
 * release, a short move counts as a tap and raises OnTappedColor. A longer one is projected into
 * the scene camera and raises OnCorrectPlacement only if it hits the target collider with the
 * expected color id, otherwise OnWrongPlacement.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class UserCandles : MonoBehaviour
{
	
	[field: HideInInspector]
	public static event Action OnCorrectPlacement;
	public static event Action<ColorOption> OnWrongPlacement;
	public static event Action<ColorOption> OnTappedColor;
	
	public Camera thisCamera;
	public Camera sceneCamera;
	
	private Vector3 startPosition;
	private Tween tween;
	private MenorahCandle targetCandle;
	
	private Ray ray;
	private bool hasRay;
	
	private CapsuleCollider thisCollider;
	private ColorOption thisColor;
	
	private NavInfo navInfo;
	
	private Vector3 startDragPosition;
	private Vector3 offset;
	
	private RaycastHit mouseRaycastHit;
	private Vector3 screenPoint;
    private Vector3 mousePositionOnScreen;
    
    
    private bool debug = false;
    private bool isDragging;
    
	
	void Awake()
	{
		mouseRaycastHit = new RaycastHit();
		mousePositionOnScreen = new Vector3();
		// Captured once, so initCandle and every rejected drop return the candle to this position.
		startPosition = this.transform.position;
		thisCollider = this.GetComponent<CapsuleCollider>();
		
		
	}
	
	public void initCandle(NavInfo _navInfo, ColorOption _thisColor, MenorahCandle _targetCandle)
	{
		this.transform.position = startPosition;
		// The option's alpha is replaced by 0.859375, and because the material is shared every
		// object using it gets this color.
		this.renderer.sharedMaterial.SetColor("_Color",new Color(_thisColor.color.r,_thisColor.color.g,_thisColor.color.b, 0.859375f));
		thisColor = _thisColor;
		
		targetCandle = _targetCandle;
		navInfo = _navInfo;
		
		isDragging = false;
		this.renderer.enabled = true;
	}
	
	void Update ()
	{
		
		
		if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0) || Input.GetMouseButtonDown(0))
		{	
	
			updateMousePosition();

			if (isDragging)
            {
				if (Input.GetMouseButton(0))
			    {		
				   touchMoving();			    			    	
				   
				   
				}
			    else if (Input.GetMouseButtonUp(0))
			    {
					touchReleased();
					isDragging = false;
		            
			    }

            }
            
            // If this object is clicked
			else if (Input.GetMouseButtonDown(0))
			{            			
				Ray ray = thisCamera.ScreenPointToRay(Input.mousePosition);
				if (thisCollider.Raycast(ray, out mouseRaycastHit, Mathf.Infinity))
				{	
					touchStarted();
					isDragging = true;
				}
			}
			
		}
          if(hasRay && debug)
          Debug.DrawRay (ray.origin, ray.direction * 100, Color.green);
	}
	
	private void updateMousePosition()
	{
		screenPoint = thisCamera.WorldToScreenPoint(transform.position);	
		mousePositionOnScreen = thisCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
	}
													
	private void touchStarted()
	{
		startDragPosition = this.transform.position;
		// The offset keeps the candle from jumping so that its center sits under the pointer.
		offset = this.transform.position - mousePositionOnScreen;											
	}
	

	private void touchMoving()
	{
		this.transform.position = mousePositionOnScreen + offset;
	}
	
	private void touchReleased()
	{		
		float distance = Vector3.Distance(startDragPosition, this.transform.position);		
		Debug.Log(distance);		
		// Less than 0.1 world units of movement counts as a tap, e.g. a 0.05 nudge snaps back and
		// shakes.
		if(distance < .1f){
				tween = transform.DOMove(startPosition, 1);
				transform.DOShakeScale(1,1,10,90);
				OnTappedColor(thisColor);
		}else{
			Vector2 position = thisCamera.WorldToScreenPoint(this.transform.renderer.bounds.center);
	        // The candle's screen position in the HUD view is reused as a screen point for the
	        // scene camera, so the drop test depends on the two cameras' views lining up.
	        ray = sceneCamera.ScreenPointToRay(position);
	        hasRay = true;
		
			RaycastHit hit;
			bool isCorrectPlacement = false;
			if( targetCandle.thisCollider.Raycast( ray, out hit, Mathf.Infinity )){
							
					if (thisColor.id == navInfo.currentColorToPlace.id)
					{	
						isCorrectPlacement = true;				
					}
					else
					{
						Debug.Log ("RIGHT PLACE BUT WRONG COLOR! THIS: " + thisColor + " TARGET: " + navInfo.currentColorToPlace);
					}
			}else{
				Debug.Log ("IN WRONG PLACE! ");
			
			}
			
			// With debug on, the drop is only logged and drawn and raises no event, and the candle
			// stays where it was dropped.
			if(!debug){
				if (isCorrectPlacement)
				{
					OnCorrectPlacement();
				}
				else
				{
					tween = transform.DOMove(startPosition, 1);
					
					OnWrongPlacement(thisColor);
				}
			}
		}
		
		
		
	}
	
	
	
}
