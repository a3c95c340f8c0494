using UnityEngine;

public class SpinnerSlicesHolder : MonoBehaviour {
	public Camera thisCamera;
	public float marginX;
	public float marginY;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		thisCamera.transform.localPosition = new Vector3(marginX * thisCamera.aspect, marginY);
	}
}
