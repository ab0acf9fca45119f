/*
 * Slides the calendar panel between its starting position and the world origin with HOTween.
 * lockCounter refuses any show or hide while a tween started by the panel or its doors is still
 * running. DoShow broadcasts CheckStars at once, and DoHide slides back and then calls the
 * callback DoShow stored.
 */
using UnityEngine;
using Holoville.HOTween;

public class AdventCalendarPanel : MonoBehaviour {

	public OKCancelDialog mDialog;
	public GameController gController;
	Vector3 m_StartPosition;
	
	System.Action onCloseDialog;
	
	public int lockCounter = 0;
	
	public void DoShow(System.Action _onCloseDialog) {
		
		if (lockCounter > 0) { return; }
		
		onCloseDialog = _onCloseDialog;
		
		lockCounter = 1;
		HOTween.To (gameObject.transform, 0.4f, new TweenParms ().Prop ("position", Vector3.zero).Ease (EaseType.EaseOutSine)
		            .UpdateType (UpdateType.TimeScaleIndependentUpdate)
		            .OnComplete (delegate(TweenEvent ip_callbackData) { 
			// Doors raise lockCounter inside this broadcast before the decrement below, so the
			// panel stays locked until every door's fade ends.
			BroadcastMessage("DoOpenSequence", this);
			lockCounter --; 
		} ));
		
		SoundManager.PlaySFX("whooshIn");
		
		BroadcastMessage("CheckStars", SendMessageOptions.DontRequireReceiver);
	}
	
	public void DoHide() {
		if(lockCounter > 0) { return; }
		
		lockCounter = 1;
		HOTween.To (gameObject.transform, 0.4f, new TweenParms ().Prop ("position", m_StartPosition).Ease (EaseType.EaseInSine)
		            .UpdateType (UpdateType.TimeScaleIndependentUpdate)
		            .OnComplete (delegate(TweenEvent ip_callbackData) { 
			if(onCloseDialog != null) {
				onCloseDialog();
			}
			lockCounter = 0; 
		} ));
		
		SoundManager.PlaySFX("undo");
		SoundManager.PlaySFX("whooshOut");
	}
	
	// Use this for initialization
	void Start () {
		m_StartPosition = transform.position;
	}
	
}
