/*
 * Draws a button that toggles the scene between two looks by swapping the skybox material and
 * setting the intensity of the object named sun; the button label holds the current mode.
 */
using UnityEngine;

public class gui : MonoBehaviour {
	public Material mat;
	public Material mat1;
	string name = "DAY";
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI () {
		// Make a button. We pass in a rect defining where the button is
		// located on the screen and the content of the button.
		if (GUI.Button(new Rect(10,10,150,100), name)) {
			// This code is executed when the Button is clicked
			if(name == "DAY"){
				RenderSettings.skybox = mat; // change skybox
				name = "NIGHT";
				GameObject.Find("sun").light.intensity = 0.1f;
				} else{
				RenderSettings.skybox = mat1;
				name = "DAY";
				GameObject.Find("sun").light.intensity = 0.0f;
			}
			print(mat);
		} 
	}
}
