// A dialog that slides in from where it was placed and, when its button closes it, slides back and calls onClose.
using System;
using UnityEngine;
using Holoville.HOTween;

public class LevelEndDialog : MonoBehaviour {
	private Vector3 startPos;
	private Action onClose;

	void Awake() {
		startPos = transform.position;
	}

	public void DoShow(Action onClose) {
		this.onClose = onClose;
		gameObject.SetActive(true);
		HOTween.To(transform, 0.6f, new TweenParms().Prop("position", Vector3.zero).Ease(EaseType.EaseInOutSine));
		SoundManager.PlaySFX("whooshIn");
	}

	// the dialog's button (Next / OK)
	public void OnClose() {
		SoundManager.PlaySFX("undo");
		SoundManager.PlaySFX("whooshOut");
		HOTween.To(transform, 0.6f, new TweenParms().Prop("position", startPos).Ease(EaseType.EaseInOutSine)
			.OnComplete(() => gameObject.SetActive(false)));
		onClose();
	}
}
