/*
 * Fades this object's Image from startAlpha to zero each time it is enabled, losing speed alpha
 * units per second. A start above 1 stays at or above full alpha for (startAlpha - 1) / speed
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fader: MonoBehaviour {
	Image fadingForeground;

	public float startAlpha = 1.2f;
	public float speed = 1.5f;
	float a;

	void Awake() {
		fadingForeground = GetComponent<Image> ();
	}

	void OnEnable () {
		a = startAlpha;
	}

	// Update is called once per frame
	void Update () {
		if (a < 0.0001f)
			return;
		a -= Time.deltaTime * speed;
		fadingForeground.color = fadingForeground.color.seta(a);
		if (a < 0.0001f) {
			a = 0;
			fadingForeground.color = fadingForeground.color.seta(a);
		}

	}
}
