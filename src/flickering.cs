/*
 * Makes a light flicker by oscillating its intensity around its starting value, with a random
 * speed per instance so several lights drift out of step.
 */
using UnityEngine;

public class flickering : MonoBehaviour {

	// How bright is our light at 100% intensity
	float intensity;
    float t = 0.0f;
    float randomizer = 0.0f;
	
	// Initialization
	void Start () {
		intensity = light.intensity;
        // Elapsed time is scaled by a factor between 0.75 and 1.25, so lights using this script do
        // not pulse together.
        randomizer = Random.Range(0.75f, 1.25f);
	}
	
	// Update is called once per frame
	void Update () {
		// The sine term is at most one, scaled by a fifth of the start value, so an intensity of 2
		// stays within 1.6 to 2.4.
		t += Time.deltaTime*randomizer;
		// Here we calculate the light intensity while making sure it will oscillate around our intensity value
		light.intensity = intensity + Mathf.Sin(t * (1 - Mathf.Sin(t * 25)) * 5) * intensity / 5.0f;
	}
}
