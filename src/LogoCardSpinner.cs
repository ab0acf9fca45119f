using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class LogoCardSpinner : MonoBehaviour
{
	private void Start()
	{
		this.originalPos = base.transform.localPosition;
		this.originalRot = base.transform.rotation.eulerAngles;
		base.StartCoroutine(this.Run());
	}

	private IEnumerator Run()
	{
		for (;;)
		{
			Vector3 target = base.transform.localPosition;
			target.y = -60f;
			HOTween.To(base.transform, this.verticalTimer, new TweenParms().Prop("localPosition", target).Ease(EaseType.EaseOutQuad).OnComplete(new TweenDelegate.TweenCallback(this.FinishCycle)));
			yield return new WaitForSeconds(this.verticalTimer * 0.8f);
			bool bChangedYet = false;
			float timer = 0f;
			float targetYRot = (this.originalRot + new Vector3(0f, this.rotAnglePerCycle, 0f)).y;
			while (timer < this.verticalTimer)
			{
				timer += Time.deltaTime;
				timer = ((timer <= this.verticalTimer) ? timer : this.verticalTimer);
				float yRot = Mathf.Lerp(this.originalRot.y, targetYRot, timer / this.verticalTimer);
				Vector3 rot = base.transform.rotation.eulerAngles;
				rot.y = yRot;
				base.transform.rotation = Quaternion.Euler(rot);
				if (yRot >= targetYRot / 2f && !bChangedYet)
				{
					Debug.Log("Swap Card");
					bChangedYet = true;
				}
				yield return null;
			}
			yield return new WaitForSeconds(this.spinDelay);
		}
	}

	private void FinishCycle()
	{
		Vector3 halfRot = this.originalRot + new Vector3(0f, this.rotAnglePerCycle * -0.5f, 0f);
		HOTween.To(base.transform, this.verticalTimer, new TweenParms().Prop("localPosition", this.originalPos).Ease(EaseType.EaseInQuad).Delay(this.hangDelay));
	}

	private bool active;

	private Vector3 originalPos;

	private Vector3 originalRot;

	private float spinDelay = 7f;

	private float verticalTimer = 0.6f;

	private float hangDelay = 0.2f;

	private float rotAnglePerCycle = 720f;
}
