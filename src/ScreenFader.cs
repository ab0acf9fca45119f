/*
 * Fades a background sprite between transparent and alphaLevel, and remembers which way it was
 * last faded.
 */
using UnityEngine;

public class ScreenFader : MonoBehaviour {
	/// <summary>
	/// alphaLevel is on a 0–255 scale and is divided by 255 when applied. The default of 155 gives
	/// about 0.61 alpha.
	/// </summary>
	public float alphaLevel = 155;
	public UISprite background;

	private bool isShowing = false;

	public bool DoFade (bool fadeIn)
	{
		// Returns false and does nothing when the fader is already in the requested state, so
		// repeated calls do not restart the tween.
		if (isShowing == fadeIn)
		{
			return false;
		}
		isShowing = fadeIn;
		float fadeTo = fadeIn ? alphaLevel : 0;
		TweenAlpha.Begin(background.gameObject, 0.25f, fadeTo / 255.0f);
		return true;
	}
}
