/*
 * Opens the settings menu when this button is clicked. It plays two sounds, fades the background
 * in and calls the settings menu's DoShow.
 */
using UnityEngine;
using System.Collections;

public class OptionsButton : MonoBehaviour {
	[SerializeField] private SettingsMenu ourSettings;

	IEnumerator SwitchToOptions ()
	{
		SoundManager.PlaySFX("undo");
		SoundManager.PlaySFX("whooshIn");
		NGUITools.FindInParents<ScreenFader>(gameObject).DoFade(true);
		ourSettings.DoShow();
		yield return null;
	}

	/// <summary>
	/// The coroutine is started by its string name, so renaming SwitchToOptions would break this
	/// call without a compile error.
	/// </summary>
	private void OnClick ()
	{
		StartCoroutine("SwitchToOptions");
	}

	// Use this for initialization

	private void Start ()
	{
	}

	// Update is called once per frame

	private void Update ()
	{
	}
}
