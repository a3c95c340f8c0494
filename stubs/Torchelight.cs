// Stand-in for the Torchelight torch component: keeps its Light's intensity at IntensityLight.
using UnityEngine;

public class Torchelight : MonoBehaviour {

	public float IntensityLight = 1f;
	public float MaxLightIntensity = 8f;

	void Update() {
		Light torchLight = GetComponent<Light>();
		if (torchLight != null) {
			torchLight.intensity = IntensityLight;
		}
	}
}
