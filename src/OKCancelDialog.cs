/*
 * Runs a reusable confirmation dialog. Show sets the message and button texts, stores the two
 * callbacks and slides the dialog from its resting position to the world origin, darkening an
 * optional backdrop. onYes and onCancel play a sound, run their stored callback if one is set,
 * then slide the dialog back and clear the backdrop. The tweens update independently of time
 * scale, so they still run when timeScale is zero. startPos is recorded in Start, so a Show before
 * Start uses the zero vector.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

public class OKCancelDialog : MonoBehaviour 
{
	public UILabel messageText;
	public UILabel okButtonLabel;
	public UILabel cancelButtonLabel;
	public string enterBinding;
	public string escapeBinding;
	public string releaseEnterBinding;
	public string releaseEscapeBinding;

	public UISprite BackFadeSprite;

	public Vector3 startPos;
	
	void Start()
	{
		// The resting position captured here is where doHide returns the dialog and where doShow
		// places it before sliding.
		startPos = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
	}
	
	void doHide()
	{
		HOTween.To (transform, 0.6f, new TweenParms ().Prop ("position", startPos).Ease (EaseType.EaseInOutSine).UpdateType (UpdateType.TimeScaleIndependentUpdate));
		if (BackFadeSprite != null) {
			HOTween.To (BackFadeSprite, 0.4f, new TweenParms ().Prop ("color", new Color (0, 0, 0, 0.0f)).Ease (EaseType.EaseInSine).UpdateType (UpdateType.TimeScaleIndependentUpdate));
		}

		SoundManager.PlaySFX ("whooshOut");
	}
	
	void doShow()
	{
		transform.position = startPos;

		HOTween.To (transform, 0.6f, new TweenParms ().Prop ("position", Vector3.zero).Ease (EaseType.EaseInOutSine).UpdateType (UpdateType.TimeScaleIndependentUpdate));

		if (BackFadeSprite != null) {
			// The backdrop starts fading 0.1 seconds after the slide begins and ends at
			// half-opaque black.
			HOTween.To (BackFadeSprite, 0.4f, new TweenParms ().Prop ("color", new Color (0, 0, 0, 0.5f)).Ease (EaseType.EaseInSine).Delay(0.10f).UpdateType (UpdateType.TimeScaleIndependentUpdate));
		}

		SoundManager.PlaySFX ("whooshIn");
	}
	
	public void Show(string message,string okText, string cancelText,Action yesCB, Action cancelCB = null)
	{
		messageText.text = message;
		if (okButtonLabel != null)
			okButtonLabel.text = okText;
		if (cancelButtonLabel != null)
			cancelButtonLabel.text = cancelText;
		// Each Show replaces the stored callbacks, so a second Show before an answer drops the
		// first pair.
		yes = yesCB;
		cancel = cancelCB;
		
		doShow ();
	}

	public void onYes()
	{
		SoundManager.PlaySFX ("undo");

		// The callback runs before the hide tween starts.
		if (yes != null)
			yes.Invoke ();

		doHide ();
	}

	public void onCancel()
	{
		SoundManager.PlaySFX ("undo");

		if(cancel != null)
			cancel.Invoke();

		doHide();
	}


	private Action yes;
	private Action cancel;
}
