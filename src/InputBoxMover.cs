/*
 * Slides this object horizontally between a shown position and hidePos, playing a whoosh sound
 * each way. Start captures the shown x position once, and TweenDialog reuses it.
 */
using UnityEngine;

public class InputBoxMover : MonoBehaviour {
	[SerializeField] private GameObject showPos;
	[SerializeField] private GameObject hidePos;
	[SerializeField] private SettingsMenu settingsDialog;
	[SerializeField] private string enterBinding;
	[SerializeField] private string escapeBinding;

	private Vector3 menuStartPos;

	private bool hasSet = false;
	private Holoville.HOTween.Tweener ourTweener;

	/// <summary>
	/// Kills any running tween first, so a quick show followed by a hide does not leave two tweens
	/// driving the position at once.
	/// </summary>
	public void TweenDialog (bool shouldTweenIn)
	{
		if (ourTweener != null)
		{
			ourTweener.Kill();
		}
		Vector3 toPos;
		if (shouldTweenIn)
		{
			SoundManager.PlaySFX("whooshIn");
			toPos = menuStartPos;
		}
		else
		{
			SoundManager.PlaySFX("whooshOut");
			toPos = hidePos.transform.position;
		}
		// Only x and z change; the box keeps its current height.
		toPos.y = transform.position.y;
		ourTweener = Holoville.HOTween.HOTween.To(transform, 0.6f, new Holoville.HOTween.TweenParms()
		 .Prop("position", toPos)
		 .Ease(Holoville.HOTween.EaseType.EaseInOutSine));
	}

	/// <summary>
	/// Public so other scripts can run it early. The hasSet guard makes later calls, including
	/// Unity's own call, keep the first captured position.
	/// </summary>
	public void Start ()
	{
		if (!hasSet)
		{
			menuStartPos = showPos.transform.position;
			hasSet = true;
		}
	}

	// Update is called once per frame

	private void Update ()
	{
	}
}
