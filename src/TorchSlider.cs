/*
 * Draws a label and a horizontal slider every GUI pass that read and write the IntensityLight of
 * the Torchelight component on TorcheObj.
 */
using UnityEngine;

public class TorchSlider : MonoBehaviour 
{
    public GameObject TorcheObj;
    public GUISkin SkinSlider;
	
	void OnGUI () 
	{
	    GUI.Label(new Rect(25,25,150,30),"Light Intensity", SkinSlider.label);
		// The slider runs from zero to that component's MaxLightIntensity, and its value is
		// written back every pass, so dragging changes the light at once.
		TorcheObj.GetComponent<Torchelight>().IntensityLight = GUI.HorizontalSlider(new Rect(25, 50, 150, 30),
        TorcheObj.GetComponent<Torchelight>().IntensityLight, 0.0f, TorcheObj.GetComponent<Torchelight>().MaxLightIntensity,SkinSlider.horizontalSlider, SkinSlider.horizontalSliderThumb); 
	}
}
