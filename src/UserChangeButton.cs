/*
 * Opens the edit-user dialog when clicked. It fades the background in, hides the first-user dialog
 * and slides the shared input box in.
 */
using UnityEngine;

public class UserChangeButton : MonoBehaviour {
	[SerializeField] private GameObject ourBar;
	[SerializeField] private InputBoxMover editBox;
	[SerializeField] private GameObject firstUserDialog;
	[SerializeField] private GameObject editUserDialog;

	/// <summary>
	/// The first-user dialog is hidden before the box slides in, so only the edit dialog is shown
	/// inside it.
	/// </summary>
	private void OnClick ()
	{
		SoundManager.PlaySFX("undo");
		NGUITools.FindInParents<ScreenFader>(gameObject).DoFade(true);
		firstUserDialog.SetActive(false);
		editBox.TweenDialog(true);
		editUserDialog.SetActive(true);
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
