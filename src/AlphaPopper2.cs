/*
 * Fades the alpha of one target along animation curves, choosing the first assigned of Image,
 * CanvasGroup or SpriteRenderer. Pop and Unpop each stop any running coroutine before starting
 * their own sequence, so the forward and reverse fades never overlap. The forward fade waits
 * fwDelay and then blends from a start alpha to fwEnd over fwDuration. The reverse fade blends
 * toward rvEnd and can deactivate the object at the end. The public time field shows the progress
 * of whichever sequence is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AlphaPopper2 : MonoBehaviour {

	[Header("Reference")]
	public Image image;
	public CanvasGroup canvasGroup;
	public SpriteRenderer spriteRenderer;

	[Header("Forward Settings")]

	public AnimationCurve fwScaleCurve;
	public float fwDelay;
	public bool fwCurrentAsStart;
	public float fwStart;
	public float fwEnd;
	public float fwDuration;
	public bool onAwake;
	public bool onEnable;
	public bool skipFirst;
	public bool enableMyself;

	[Header("Reverse Settings")]

	public AnimationCurve rvScaleCurve;
	public float rvDelay;
	public bool rvCurrentAsStart;
	public float rvStart;
	public float rvEnd;
	public float rvDuration;
	public bool disableMyself;

	[Header("State")]
	[ReadOnly]public float time;


	void Awake()
	{
		// skipFirst suppresses only the first pop of Awake or OnEnable; Awake uses it up only when
		// onAwake is set, so with onEnable alone the first enable is skipped.
		if (onAwake && skipFirst) {
			skipFirst = false;
			return;
		}

		if(onAwake)
			Pop();
	}

	void OnEnable()
	{
		// Unlike Awake, this consumes skipFirst even when onEnable is off, so the flag can be used
		// up by an enable that would not have popped anyway.
		if (skipFirst) {
			skipFirst = false;
			return;
		}

		if(onEnable)
			Pop();
	}

	public void Pop()
	{
		// Activation comes first because a coroutine cannot start on an inactive object; enabling
		// also runs OnEnable, which may start its own pop that the next two lines then replace.
		if (enableMyself)
			gameObject.SetActive(true);
		StopAllCoroutines();
		StartCoroutine(popSequence());
	}

	public void Unpop()
	{
		StopAllCoroutines();
		// On an inactive object Unpop only stops what is running, since no coroutine can start
		// there.
		if (gameObject.activeInHierarchy)
			StartCoroutine(unpopSequence());
	}



	void SetAlpha(float a){
		// Only the first non-null reference is written, in the same order GetAlpha reads; with
		// none assigned nothing changes.
		if (image != null) {
			image.color = image.color.seta (a);
		}else if (canvasGroup != null) {
			canvasGroup.alpha = a;
		}else if (spriteRenderer != null) {
			spriteRenderer.color = spriteRenderer.color.seta (a);
		}
	}

	float GetAlpha(){
		if (image != null) {
			return image.color.a;
		}
		else if (canvasGroup != null) {
			return canvasGroup.alpha;
		}
		else if (spriteRenderer != null) {
			return spriteRenderer.color.a;
		}
		// With no target assigned, 0 becomes the start value when fwCurrentAsStart or
		// rvCurrentAsStart is set.
		return 0;
	}


	IEnumerator popSequence()
	{
		float start = fwCurrentAsStart ? GetAlpha () : fwStart;

		SetAlpha(start);
		yield return new WaitForSeconds(fwDelay);
		time = 0;
		// The loop runs one frame past fwDuration, so the last percent slightly exceeds 1, e.g.
		// duration 0.5 and time 0.52 gives 1.04; with fwDuration 0.5 and time 0.25 the curve is
		// sampled at 0.5.
		while (time <= fwDuration) {
			time += Time.deltaTime;
			float percent = time / fwDuration;
			SetAlpha(start.lerp(fwEnd, fwScaleCurve.Evaluate(percent)));

			yield return null;
		}
	}

	IEnumerator unpopSequence()
	{
		// The start is read before the delay, and no alpha is written until the first frame after
		// it, so the target keeps its current alpha during rvDelay.
		float start = rvCurrentAsStart ? GetAlpha () : rvStart;
		yield return new WaitForSeconds(rvDelay);
		time = rvDuration;

		while (time >= 0) {
			time -= Time.deltaTime;
			// Time counts down, so percent rises: rvDuration 2 and time 1.5 gives 0.25, and the
			// last frame pushes it just past 1.
			float percent = (rvDuration-time) / rvDuration;
			SetAlpha(start.lerp(rvEnd, rvScaleCurve.Evaluate(percent)));

			yield return null;
		}
		if (disableMyself)
			gameObject.SetActive (false);
	}
}
