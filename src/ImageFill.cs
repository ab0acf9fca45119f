/*
 * Sets a sprite's fillAmount either at once or with an ease-out tween. Fill and Empty are fixed
 * targets of 1 and 0, and emptying takes longer (1.5 s) than filling (0.8 s).
 */
using UnityEngine;

public class ImageFill : MonoBehaviour
{
	public UISprite targetFilledSprite;

	/// <summary>
	/// percent is written straight to fillAmount, so 0.5 means half filled, not 50.
	/// </summary>
	public void FillTo (float percent, bool instant)
	{
		if (instant)
		{
			targetFilledSprite.fillAmount = percent;
		}
		else
		{
			Holoville.HOTween.HOTween.To(targetFilledSprite, 0.8f, new Holoville.HOTween.TweenParms()
			 .Prop("fillAmount", percent)
			 .Ease(Holoville.HOTween.EaseType.EaseOutExpo));
		}
	}

	public void Fill(bool instant)
	{
		if (instant)
		{
			targetFilledSprite.fillAmount = 1;
		}
		else
		{
			Holoville.HOTween.HOTween.To(targetFilledSprite, 0.8f, new Holoville.HOTween.TweenParms()
			 .Prop("fillAmount", 1f)
			 .Ease(Holoville.HOTween.EaseType.EaseOutExpo));
		}
	}

	public void Empty(bool instant)
	{
		if (instant)
		{
			targetFilledSprite.fillAmount = 0;
		}
		else
		{
			Holoville.HOTween.HOTween.To(targetFilledSprite, 1.5f, new Holoville.HOTween.TweenParms()
			 .Prop("fillAmount", 0f)
			 .Ease(Holoville.HOTween.EaseType.EaseOutExpo));
		}
	}
}
