/*
 * Slides the credits panel between its starting position and the world origin, and once the
 * slide-in finishes, scrolls the list upward at constant speed over creditsScrollTime seconds.
 * startPos, captured in Start, is both the hide target and the reset point for a new show.
 */
using UnityEngine;
using Holoville.HOTween;

public class Credits : MonoBehaviour {
	public Vector3 startPos;
	[SerializeField] private GameObject list;
	[SerializeField] private float creditsScrollTime = 60.0f;
	private Tweener scroll;
	// Use this for initialization
	void Start () {
		startPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
	}
	
	public void doHide()
	{
		SoundManager.PlaySFX("undo");

		SoundManager.PlaySFX ("whooshOut");
		HOTween.To (this.transform, 0.6f,
			new TweenParms ().Prop ("position", this.startPos)
			.Ease (EaseType.EaseInOutSine).UpdateType (UpdateType.TimeScaleIndependentUpdate));
	}
	
	public void doShow()
	{
		// Stops a scroll left running by an earlier show and resets the list, so each show
		// restarts the credits from the bottom with only one tween driving it.
		if (scroll != null) scroll.Kill();
		list.transform.localPosition = new Vector3(0, -340, 0);
		transform.position = startPos;
		HOTween.To (this.transform, 0.6f,
			new TweenParms ().Prop ("position", new Vector3 (0,0,0))
			.Ease (EaseType.EaseInOutSine).UpdateType (UpdateType.TimeScaleIndependentUpdate).
			OnComplete( delegate{
				StartCreditsScroll();
		}));
	}

	void StartCreditsScroll()
	{
		scroll = HOTween.To(list.transform, creditsScrollTime, new TweenParms()
		          .Prop("localPosition", new Vector3(0,1094.423f,0))
		          .Ease (EaseType.Linear).UpdateType(UpdateType.TimeScaleIndependentUpdate));
	}
}
