using UnityEngine;

/// <summary>
/// Moves the local position along a curve from positionStart (t 0) to positionEnd (t 1), restarting
/// the timeline on every enable.
/// </summary>
public class Interpolator : MonoBehaviour {
    public AnimationCurve positionCurve;
    public Vector3 positionStart;
    public Vector3 positionEnd;
    public float speed = 1;
    float startTime;

    private void OnEnable()
    {
        startTime = Time.time;
        Update(); // To remove lag at boot
    }

    // Update is called once per frame
    void Update () {
		// The curve is sampled by elapsed seconds times speed, so at speed 2 a curve spanning 0 to
		// 1 finishes in 0.5 s; past its last key it holds the end value.
		var t = positionCurve.Evaluate((Time.time - startTime) * speed);
        transform.localPosition = positionStart * (1 - t) + positionEnd * t;
	}
}
