/*
 * Tweens this object horizontally to showPos or hidePos over 0.6 s.
 */
using UnityEngine;

public class MenuMover : MonoBehaviour {
	[SerializeField] private GameObject showPos;
	[SerializeField] private GameObject hidePos;

	public void TweenDialog (bool shouldTweenIn)
	{
		Vector3 toPos;
		if (shouldTweenIn)
		{
			toPos = showPos.transform.position;
		}
		else
		{
			toPos = hidePos.transform.position;
		}
		// Only the target's x and z are used; the current height is kept, so the menu moves
		// sideways only.
		toPos.y = transform.position.y;
		Holoville.HOTween.HOTween.To(transform, 0.6f, new Holoville.HOTween.TweenParms()
		 .Prop("position", toPos)
		 .Ease(Holoville.HOTween.EaseType.EaseInOutSine));
	}
}
