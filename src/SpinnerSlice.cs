/*
 * Shows the texture for the current spinner slice and, when that slice is clicked, plays its voice
 * clip on the aux channel.
 */
using UnityEngine;

public class SpinnerSlice : MonoBehaviour {
	
	public Texture[] slices; 
	
		
	public Camera targetCamera;	
	private BoxCollider thisCollider;
	private RaycastHit mouseRaycastHit;
	public AudioManager audioManager;
	
	private int currentSlice;
	
	void Awake()
	{
		thisCollider = this.GetComponent<BoxCollider>();
		mouseRaycastHit = new RaycastHit();
	}
	
	
	public void changeTexture(int targetSlice)
	{
		currentSlice = targetSlice;
		// targetSlice is 1-based, so slices[0] is slice 1; the material is shared, so every
		// renderer using it changes too.
		this.renderer.sharedMaterial.SetTexture("_MainTex", slices[currentSlice -1]);
	}
	
	
	void Update ()
	{
			if (Input.GetMouseButtonDown(0))
			{            			
				if(currentSlice != 0){
					Ray ray = targetCamera.ScreenPointToRay(Input.mousePosition);
					if (thisCollider.Raycast(ray, out mouseRaycastHit, Mathf.Infinity))
					{	
				        // Slice 3 plays clip "43" from scene 11's folder.
				        audioManager.PlaySequence(new string[]{(40 + currentSlice).ToString()}, 11, AudioManager.CHANNEL_AUX);
					}
				}						
			}
	}							
}
