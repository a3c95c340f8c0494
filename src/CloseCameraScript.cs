using UnityEngine;


/// <summary>
/// Each frame, keeps the camera's local position at marginX scaled by aspect and at marginY, with z
/// forced to 0.
/// </summary>
public class CloseCameraScript : MonoBehaviour {

	private Camera thisCamera;

	public float marginX;
	public float marginY;

	// Use this for initialization
	void Start () {
		thisCamera = GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
		// For example, aspect 16/9 with marginX 2 gives x ≈ 3.56, so wider screens push the camera
		// further sideways.
		thisCamera.transform.localPosition = new Vector3(marginX*thisCamera.aspect, marginY);
	}
}
