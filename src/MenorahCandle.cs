/*
 * Draws one candle in one of three modes: hidden, a ghost material with a scrolling texture, or
 * the regular material. While touchable is set, a mouse press on its capsule collider raises a
 * static event shared by all candles. Colour is remembered across mode changes.
 */
using UnityEngine;

public class MenorahCandle : MonoBehaviour
{

	public float scrollSpeed = 1f;

	public Material ghostMaterial;	
	public Material regularMaterial;	

	private Color currentColor = Color.black;
	public Camera targetCamera;
	public GameObject fire;
	public GameObject signaler;

	public float MainoffsetX;
	public float MainoffsetY;

	public CapsuleCollider thisCollider;
	private RaycastHit mouseRaycastHit;

	/// <summary>
	/// Holds REGULAR, the first enum value, until setMode is called.
	/// </summary>
	private MODE mode;

	[HideInInspector]
	public bool touchable;

	public static event System.Action OnTouched;

	public enum MODE {
		REGULAR,
		GHOST,
		NONE
	}

	void Start()
	{
	}

	void Update ()
	{
		if (mode == MODE.GHOST) {
			// The offset grows with time, e.g. at time 2 with speed 1 and MainoffsetX 0.5 the x
			// offset is 1.0.
			float offset = Time.time * scrollSpeed;
			renderer.sharedMaterial.SetTextureOffset ("_MainTex", new Vector2 (MainoffsetX * offset, MainoffsetY * offset));
		}

		if (touchable) {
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

	public void setMode(MODE targetMode)
	{
		setMode(targetMode, Color.black);
	}

	public void setMode(MODE targetMode, Color targetColor)
	{
		mode = targetMode;
		// Only NONE hides the fire and signaler. The other modes leave them as they are.
		if (mode == MODE.NONE) {
			renderer.enabled = false;
			fire.SetActive(false);
			signaler.SetActive(false);
		}
		else {
			if (mode == MODE.GHOST) {
				renderer.sharedMaterial = ghostMaterial;
			}
			else if (mode == MODE.REGULAR) {
				renderer.sharedMaterial = regularMaterial;
			}

			// Black means "keep the previous colour", so this method cannot set the tint to black.
			if (targetColor != Color.black) {
				currentColor = targetColor;
			}
			renderer.sharedMaterial.SetColor("_Color", currentColor);
			renderer.enabled = true;
		}
	}
}
