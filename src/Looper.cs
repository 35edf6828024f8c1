/*
 * BaseLooper runs a repeating 0 to 1 cycle and reports it to subclasses. OnStart is called when a
 * cycle begins, OnUpdate receives the fraction reached each frame, and OnEnd is called when
 * playback stops. Time keeps rising across cycles while playIndex marks the whole number where the
 * current cycle began, so the fraction is time minus playIndex. At each boundary the looper starts
 * another cycle, or, when loop is off or Stop was requested, calls FullStop and then OnEnd.
 * EventLooper forwards start and end to UnityEvents; the other subclasses map the fraction through
 * a curve onto local position, Euler rotation, scale or audio volume.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public abstract class BaseLooper : MonoBehaviour {

	public bool onEnable;
	public bool loop;
    [Header("Loop Settings")]
    public float speed = 1;

	[Buttons("Play", "Play", "Request Stop", "Stop", "Full Stop", "FullStop")]
	public Nothing debugLooping;

	bool playing;
	bool stopRequested;

	float time;
	int playIndex;

	abstract public void OnUpdate(float time);
	abstract public void OnStart();
	abstract public void OnEnd();


	void OnEnable()
	{
		if (onEnable)
			Play ();
	}

	public void Play(bool loop){
		this.loop = loop;
		playing = true;
        // Time is snapped to playIndex, so the new cycle starts at fraction 0 whatever fraction
        // was reached before.
        playIndex = time.floorInt();
        time = playIndex;
		OnStart ();
		OnUpdate (0);
	}
	public void Play(){
		Play (loop);
	}

    /// <summary>
    /// At the end of the loop cycle, the play will stop
    /// instead of loop. No force stuff.
    /// </summary>
    public void Stop(){
		stopRequested = true;
	}

	public void FullStop(){
		// Clearing stopRequested and snapping time back to playIndex leaves a stopped looper
		// showing fraction 0.
		stopRequested = false;
		playing = false;
        playIndex = time.floorInt();
        time = playIndex;
		OnUpdate (0);
	}

	void Update(){
        // The frame that carries time past playIndex + 1 still sends that frame's fraction, e.g.
        // 1.02, to OnUpdate before the boundary check below.
        if (playing && time >= playIndex && time < playIndex + 1) {
			time += Time.deltaTime*speed;
			OnUpdate (time-playIndex);
		}
        if (time >= playIndex + 1) {
            if (!loop || stopRequested) {
                FullStop(); 
                OnEnd();
            } else {
                OnStart();
            }
            // Moving playIndex to the new whole part keeps the overshoot, so time 1.02 continues
            // the next cycle at fraction 0.02; a long frame that jumps several cycles gets only
            // one OnStart.
            playIndex = time.floorInt();
        }
    }
}

public class EventLooper : BaseLooper {
	[Header("Event")]
	public UnityEvent onStart;
	public UnityEvent onEnd;

	public override void OnUpdate (float time)  {
		
	}
	public override void OnStart ()  {
		onStart.Invoke ();
	}
	public override void OnEnd ()  {
		onEnd.Invoke ();
	}
}

public class PositionLooper : BaseLooper {
	[Header("Position")]
	public Vector3 positionStart;
	public Vector3 positionEnd;
	public AnimationCurve movementCurve;

	[Buttons("Write Start", "WriteStart", "Write End", "WriteEnd")]
	public Nothing positionSetBtns;

	[Buttons("Load Start", "LoadStart", "Load End", "LoadEnd")]
	public Nothing positionGetBtns;

	/// <summary>
	/// Write stores the current local value as an endpoint and Load applies an endpoint, both used
	/// by the inspector buttons.
	/// </summary>
	public void WriteStart(){
		positionStart = transform.localPosition;
	}
	public void WriteEnd(){
		positionEnd = transform.localPosition;
	}

	public void LoadStart(){
		transform.localPosition = positionStart;
	}
	public void LoadEnd(){
		transform.localPosition = positionEnd;
	}

	public override void OnUpdate (float time)  {
		// A curve value of 0 gives positionStart and 1 gives positionEnd; values outside 0 to 1
		// extend past them along the same line.
		transform.localPosition = positionStart + (positionEnd - positionStart) * movementCurve.Evaluate(time);
	}
	public override void OnStart ()  {
	}
	public override void OnEnd ()  {
	}
}

public class RotationLooper : BaseLooper {
	[Header("Rotation")]
	public Vector3 rotationStart;
	public Vector3 rotationEnd;
	public AnimationCurve rotationCurve;

	[Buttons("Write Start", "WriteStart", "Write End", "WriteEnd")]
	public Nothing rotationSetBtns;

	[Buttons("Load Start", "LoadStart", "Load End", "LoadEnd")]
	public Nothing rotationGetBtns;

	public void WriteStart(){
		rotationStart = transform.localEulerAngles;
	}
	public void WriteEnd(){
		rotationEnd = transform.localEulerAngles;
	}

	public void LoadStart(){
		transform.localEulerAngles = rotationStart;
	}
	public void LoadEnd(){
		transform.localEulerAngles = rotationEnd;
	}

	public override void OnUpdate (float time)  {
		// Euler angles blend per component with no wrapping, so going from 350 to 10 turns the
		// long way, through 180.
		transform.localEulerAngles = rotationStart + (rotationEnd - rotationStart) * rotationCurve.Evaluate(time);
	}
	public override void OnStart ()  {
	}
	public override void OnEnd ()  {
	}
}

public class ScaleLooper : BaseLooper {
	[Header("Scale")]
	public Vector3 scaleStart;
	public Vector3 scaleEnd;
	public AnimationCurve scaleCurve;

	[Buttons("Write Start", "WriteStart", "Write End", "WriteEnd")]
	public Nothing scaleSetBtns;

	[Buttons("Load Start", "LoadStart", "Load End", "LoadEnd")]
	public Nothing scaleGetBtns;

	public void WriteStart(){
		scaleStart = transform.localScale;
	}
	public void WriteEnd(){
		scaleEnd = transform.localScale;
	}

	public void LoadStart(){
		transform.localScale = scaleStart;
	}
	public void LoadEnd(){
		transform.localScale = scaleEnd;
	}

	public override void OnUpdate (float time)  {
		transform.localScale = scaleStart + (scaleEnd - scaleStart) * scaleCurve.Evaluate(time);
	}
	public override void OnStart ()  {
	}
	public override void OnEnd ()  {
	}
}

public class VolumeLooper : BaseLooper {
	public float volumeStart;
	public float volumeEnd;
	public AnimationCurve volumeCurve;

	[Header("Reference")]
	public AudioSource audioSource;

	[Header("Volume")]
	public float modifier = 1;

	public override void OnUpdate (float time)  {
		// modifier scales the blended volume, e.g. start 0, end 1, curve 0.5 and modifier 0.8 give
		// 0.4.
		audioSource.volume = modifier * (volumeStart + (volumeEnd - volumeStart) * volumeCurve.Evaluate(time));
	}
	public override void OnStart ()  {
	}
	public override void OnEnd ()  {
	}
}
