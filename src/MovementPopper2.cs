/*
 * Moves the object in local space along curves. Pop eases it from fwStart to fwEnd and Unpop from
 * rvStart to rvEnd, each after a delay staggered by sibling index. Both stop any running sequence
 * first, so a new call interrupts the previous move partway. The Copy, Load and Mirror methods
 * back inspector buttons that capture, preview or swap the endpoints. Disabling the object snaps
 * it back to fwStart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MovementPopper2 : MonoBehaviour {

	[Header("Forward Settings")]
	public AnimationCurve fwCurve;
	public float fwDelay;
	public float fwChildDelay;
	public Vector3 fwStart;
	public Vector3 fwEnd;
	public float fwDuration;
	public bool onAwake;
    public bool onEnable;
	public bool skipFirst;

	[Buttons("Copy to Start", "FWCopy2Start", "Copy to End", "FWCopy2End")]
	public Nothing fwButtonsCopy;
	[Buttons("Load Start", "FWLoadStart", "Load End", "FWLoadEnd")]
	public Nothing fwButtonsLoad;
	[Buttons("Mirror from Reverse", "MirrorFromReverse")]
	public Nothing fwButtonsMirror;

	[Header("Reverse Settings")]
	public AnimationCurve rvCurve;
	public float rvDelay;
	public float rvChildDelay;
	public Vector3 rvStart;
	public Vector3 rvEnd;
	public float rvDuration;

	[Buttons("Copy to Start", "RVCopy2Start", "Copy to End", "RVCopy2End")]
	public Nothing rvButtonsCopy;
	[Buttons("Load Start", "RVLoadStart", "Load End", "RVLoadEnd")]
	public Nothing rvButtonsLoad;
	[Buttons("Mirror from Forward", "MirrorFromForward")]
	public Nothing rvButtonsMirror;

	[Header("State")]
	[ReadOnly]public float time;


	public void FWCopy2Start()
	{
		fwStart = transform.localPosition;
	}
	public void FWCopy2End()
	{
		fwEnd = transform.localPosition;
	}

	public void RVCopy2Start()
	{
		rvStart = transform.localPosition;
	}
	public void RVCopy2End()
	{
		rvEnd = transform.localPosition;
	}

	public void FWLoadStart()
	{
		transform.localPosition = fwStart;
	}
	public void FWLoadEnd()
	{
		transform.localPosition = fwEnd;
	}

	public void RVLoadStart()
	{
		transform.localPosition = rvStart;
	}
	public void RVLoadEnd()
	{
		transform.localPosition = rvEnd;
	}

	public void MirrorFromReverse()
	{
		// The endpoints are swapped so the forward move retraces the reverse one: a reverse move
		// from A to B gives a forward move from B to A.
		fwEnd = rvStart;
		fwStart = rvEnd;
	}

	public void MirrorFromForward()
	{
		rvEnd = fwStart;
		rvStart = fwEnd;
	}


	void OnDisable(){
		// Because of this reset, an object disabled mid-move or after Unpop is at fwStart again
		// when next enabled, even if skipFirst suppresses the pop.
		transform.localPosition = fwStart;
	}

	void Awake()
	{
		if (onAwake && skipFirst) {
			skipFirst = false;
			return;
		}

		if(onAwake)
			Pop();
	}

	void OnEnable()
	{
		// As in Awake, but here skipFirst is consumed even when onEnable is off.
		if (skipFirst) {
			skipFirst = false;
			return;
		}

		if(onEnable)
			Pop();
	}

	public void Pop()
	{
		StopAllCoroutines();
		StartCoroutine(popSequence());
	}

	public void Unpop()
	{
		StopAllCoroutines();
		StartCoroutine(unpopSequence());
	}



	IEnumerator popSequence()
	{
		// The object jumps to fwStart at once and waits there through the delay; the reverse
		// sequence instead stays where it is until the first frame after its delay.
		transform.localPosition = fwStart;
		float delay = fwDelay + transform.GetSiblingIndex() * fwChildDelay;
		yield return new WaitForSeconds(delay);
		time = 0;
		while (time <= fwDuration) {
			time += Time.deltaTime;
			// Example: fwDuration 0.5 and time 0.25 give percent 0.5; the final frame pushes it
			// just past 1.
			float percent = time / fwDuration;
			transform.localPosition = fwStart.lerp(fwEnd, fwCurve.Evaluate(percent));
			yield return null;
		}
	}

	IEnumerator unpopSequence()
	{
		float delay = rvDelay + transform.GetSiblingIndex() * rvChildDelay;
		yield return new WaitForSeconds(delay);
		time = rvDuration;

		while (time >= 0) {
			time -= Time.deltaTime;
			// Time counts down, so percent climbs: rvDuration 1 and time 0.25 give 0.75.
			float percent = (rvDuration-time) / rvDuration;
			transform.localPosition = rvStart.lerp(rvEnd, rvCurve.Evaluate(percent));
			yield return null;
		}
	}
}
