// Stand-in for the Credits roll component: a roll that lasts duration seconds and then tells its listeners.
using System;
using UnityEngine;

public class Credits : MonoBehaviour {

	public event Action<Credits> endListeners;

	// The roll length in seconds, set on the object.
	public float duration = 10f;

	bool rolling;
	float elapsed;

	public void beginCredits() {
		rolling = true;
		elapsed = 0;
	}

	public void endCredits() {
		rolling = false;
	}

	void Update() {
		if (!rolling) {
			return;
		}
		elapsed += Time.deltaTime;
		if (elapsed >= duration) {
			rolling = false;
			if (endListeners != null) {
				endListeners(this);
			}
		}
	}
}
