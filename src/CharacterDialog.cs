/*
 * Shows and hides a single on-screen dialog: a character and a text label tween to local zero
 * while a backdrop fades to translucent black, and on hide they tween back out to fixed offsets. A
 * static instance set in Awake lets any code call Show, DelayShow or Hide without holding a
 * reference. The callback handed to Show is stored and runs only when the hide fade completes, so
 * the caller's next step waits until the dialog is dismissed. All tweens use
 * time-scale-independent updates, so they keep moving whatever Time.timeScale is.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class CharacterDialog : MonoBehaviour
{
    public Transform Character;
    public UISprite BackFadeSprite;
    public Transform LabelMover;
    public UILabel DialogLabel;
    System.Action onCloseDialog;
    /// <summary>
    /// Set in Awake; Show does nothing until it is set, while DelayShow and Hide dereference it
    /// directly.
    /// </summary>
    static CharacterDialog cDialog;

    IEnumerator delayShowCharacterDialog(float delay, string text, System.Action success)
    {
        Debug.Log("Waiting to show the dialog");
        // WaitForSeconds counts scaled game time, unlike the tweens started in DoShow.
        yield return new WaitForSeconds(delay);
        DoShow(success, text);
        yield return null;
    }

    public static void DelayShow(float delay, string text, System.Action _onCloseDialog)
    {
        cDialog.StartCoroutine(cDialog.delayShowCharacterDialog(delay, text, _onCloseDialog));
    }

    public static void Show(string text, System.Action _onCloseDialog = null)
    {
        if (cDialog)
        {
            cDialog.DoShow(_onCloseDialog, text);
        }
    }

	void Awake(){
		cDialog = this;
	}

    public void DoShow(System.Action _onCloseDialog, string text)
    {
        // Replaces any earlier callback, so if Show is called twice before Hide, only the latest
        // callback runs when the dialog closes.
        onCloseDialog = _onCloseDialog;
        HOTween.To(Character.transform, 0.4f,
            new TweenParms().Prop("localPosition", Vector3.zero)
            .Ease(EaseType.EaseOutSine).Delay(0.1f).UpdateType(UpdateType.TimeScaleIndependentUpdate));

        HOTween.To(LabelMover.transform, 0.4f,
            new TweenParms().Prop("localPosition", Vector3.zero)
            .Ease(EaseType.EaseOutSine).Delay(0.1f).UpdateType(UpdateType.TimeScaleIndependentUpdate));

        HOTween.To(BackFadeSprite, 0.4f,
            new TweenParms().Prop("color", new Color(0f, 0f, 0f, 0.4f))
        .Ease(EaseType.EaseInSine).Delay(0.1f).UpdateType(UpdateType.TimeScaleIndependentUpdate));

        DialogLabel.text = text;
        SoundManager.PlaySFX("whooshIn");
    }

    public static void Hide()
    {
        Debug.Log("ello");
        cDialog.DoHide();
    }

    public void DoHide()
    {
        // Unlike DoShow, the hide tweens start with no delay.
        HOTween.To(Character.transform, 0.4f,
            new TweenParms().Prop("localPosition", new Vector3(1024, 0, 0))
            .Ease(EaseType.EaseInSine).UpdateType(UpdateType.TimeScaleIndependentUpdate));

        HOTween.To(LabelMover.transform, 0.4f,
            new TweenParms().Prop("localPosition", new Vector3(0, 728, 0))
            .Ease(EaseType.EaseInSine).UpdateType(UpdateType.TimeScaleIndependentUpdate));

        HOTween.To(BackFadeSprite, 0.4f,
            new TweenParms().Prop("color", new Color(0f, 0f, 0f, 0f))
            .Ease(EaseType.EaseInSine).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(delegate
        {
            if (onCloseDialog != null) onCloseDialog();
        }));
        SoundManager.PlaySFX("whooshOut");
    }

    public void TestShow()
    {
        Show("Hello World, welcome to Lapland!", null);
    }
}
