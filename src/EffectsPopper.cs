/*
 * Plays sounds and fires UnityEvents at the start and end of a timed forward or reverse phase,
 * without changing anything visual itself. Each phase waits a delay that grows with the object's
 * sibling index, so siblings trigger in a stagger. It then plays the start clip and event, waits
 * the duration, and plays the end clip and event. Pop and Unpop stop any running sequence first,
 * so an interrupted phase never fires its end clip or event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class EffectsPopper : MonoBehaviour {

	[Header("References")]
	public AudioSource audioSource;

	[Header("Forward Settings")]

	public float fwDelay;
	public float fwChildDelay;
	public AudioClip fwPlayStart;
	public AudioClip fwPlayEnd;
	public UnityEvent fwEventStart;
	public UnityEvent fwEventEnd;
	public float fwDuration;
	public bool onAwake;
	public bool onEnable;
	public bool skipFirst;

	[Header("Reverse Settings")]

	public float rvDelay;
	public float rvChildDelay;
	public AudioClip rvPlayStart;
	public AudioClip rvPlayEnd;
	public UnityEvent rvEventStart;
	public UnityEvent rvEventEnd;
	public float rvDuration;

	[Header("State")]
	[ReadOnly]public float time;


	void Awake()
	{
		if (onAwake)
		{
			// skipFirst is consumed only when the matching flag is set.
			if (skipFirst) {
				skipFirst = false;
				return;
			}
			Pop();
		}
	}

	void OnEnable()
	{
		if (onEnable)
		{
			if (skipFirst) {
				skipFirst = false;
				return;
			}
			Pop();
		}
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

	void Play(AudioClip clip){
		if (clip == null)
			return;

		// An assigned local source has its clip replaced and restarted, cutting off whatever it
		// was playing; otherwise the clip goes to SFXManager.Play.
		if (audioSource) {
			audioSource.clip = clip;
			audioSource.Play ();
		} else {
			SFXManager.Play (clip);
		}
	}

	IEnumerator popSequence()
	{
		// Example: fwDelay 0.2, fwChildDelay 0.1 and sibling index 3 give a 0.5 s wait.
		float delay = fwDelay + transform.GetSiblingIndex() * fwChildDelay;
		yield return new WaitForSeconds(delay);
		Play (fwPlayStart);
		fwEventStart.Invoke ();
		yield return new WaitForSeconds(fwDuration);
		Play (fwPlayEnd);
		fwEventEnd.Invoke ();
	}

	IEnumerator unpopSequence()
	{
		float delay = rvDelay + transform.GetSiblingIndex() * rvChildDelay;
		yield return new WaitForSeconds(delay);
		Play (rvPlayStart);
		rvEventStart.Invoke ();
		yield return new WaitForSeconds(rvDuration);
		Play (rvPlayEnd);
		rvEventEnd.Invoke ();
	}
}
