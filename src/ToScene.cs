/*
 * When clicked, plays a sound, clears NGUI's current touch and starts a transition to the scene
 * named in sceneName.
 */
using UnityEngine;

public class ToScene : MonoBehaviour {
	public string sceneName;

	private void OnClick ()
	{
		SoundManager.PlaySFX("undo");
		UICamera.currentTouch = null;
		Curtains.TransitionTo(sceneName);
	}
}
