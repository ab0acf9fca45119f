/*
 * Loops a logo animation forever from Start. A HOTween tween drops the card to local y -60, and
 * FinishCycle tweens it back after hangDelay. The coroutine spins it 720 degrees about y, starting
 * at 80% of the drop, and then waits spinDelay.
 */
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class LogoCardSpinner : MonoBehaviour
{
	private void Start()
	{
		originalPos = transform.localPosition;
		originalRot = transform.rotation.eulerAngles;
		StartCoroutine(Run());
	}

	private IEnumerator Run()
	{
		for (;;)
		{
			Vector3 target = transform.localPosition;
			target.y = -60f;
			HOTween.To(transform, verticalTimer, new TweenParms().Prop("localPosition", target).Ease(EaseType.EaseOutQuad).OnComplete(FinishCycle));
			// With the 0.6 s timer, the spin begins at 0.48 s and ends at 1.08 s, while the return
			// finishes at 1.4 s.
			yield return new WaitForSeconds(verticalTimer * 0.8f);
			bool bChangedYet = false;
			float timer = 0f;
			float targetYRot = (originalRot + new Vector3(0f, rotAnglePerCycle, 0f)).y;
			while (timer < verticalTimer)
			{
				timer += Time.deltaTime;
				// Clamping makes the last frame land exactly on targetYRot, so each cycle ends at
				// the starting orientation.
				timer = ((timer <= verticalTimer) ? timer : verticalTimer);
				float yRot = Mathf.Lerp(originalRot.y, targetYRot, timer / verticalTimer);
				Vector3 rot = transform.rotation.eulerAngles;
				rot.y = yRot;
				transform.rotation = Quaternion.Euler(rot);
				if (yRot >= targetYRot / 2f && !bChangedYet)
				{
					Debug.Log("Swap Card");
					bChangedYet = true;
				}
				yield return null;
			}
			yield return new WaitForSeconds(spinDelay);
		}
	}

	private void FinishCycle()
	{
		HOTween.To(transform, verticalTimer, new TweenParms().Prop("localPosition", originalPos).Ease(EaseType.EaseInQuad).Delay(hangDelay));
	}

	private bool active;

	private Vector3 originalPos;

	private Vector3 originalRot;

	private float spinDelay = 7f;

	private float verticalTimer = 0.6f;

	private float hangDelay = 0.2f;

	private float rotAnglePerCycle = 720f;
}
