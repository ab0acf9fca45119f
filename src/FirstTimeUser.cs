/*
 * Handles the first-run name entry and the switch from it to the welcome screen. Start looks up
 * the player manager and opens the name dialog only when no users exist; otherwise it just starts
 * the welcome label. Submitting a new name adds the user and asks for a relaxed or timed mode.
 * Either answer fades the screen back, stores IsTimed and runs ShowGame to slide the name box
 * away.
 */
using UnityEngine;
using System.Collections;

public class FirstTimeUser : MonoBehaviour {
	[SerializeField] private UIInput inputText;
	[SerializeField] private GameObject nameBoxContainer;
	[SerializeField] private GameObject nameBar;
	[SerializeField] private GameObject WelcomeLabel;
	[SerializeField] private GameObject firstUserDialog;
	[SerializeField] private GameObject editUserDialog;
	[SerializeField] private GameObject hidePos;
	[SerializeField] private InputBoxMover inputBox;
	[SerializeField] private GameObject confirmDelete;
	[SerializeField] private OKCancelDialog relaxedOrTimed;
	private Vector3 menuStartPos;
	private Vector3 newNameStartPos;
	private PlayerManager m_PlayerManager;

	/// <summary>
	/// Slides the name box toward hidePos horizontally while keeping its starting height. Then it
	/// waits the same 0.3 s as the tween before showing the name bar and the delete confirmation.
	/// </summary>
	IEnumerator ShowGame ()
	{
		Vector3 toPos = hidePos.transform.position;
		toPos.y = newNameStartPos.y;
		Holoville.HOTween.HOTween.To(nameBoxContainer.transform, 0.3f, new Holoville.HOTween.TweenParms()
		 .Prop("position", toPos)
		 .Ease(Holoville.HOTween.EaseType.EaseInSine));
		WelcomeLabel.GetComponent<LabelNameSet>().Begin(true);
		yield return new WaitForSeconds(0.3f);
		nameBar.SetActive(true);
		confirmDelete.SetActive(true);
	}

	/// <summary>
	/// An empty name replays the input's colour tween as feedback. A duplicate name writes a
	/// message into the input's label and does not add a user.
	/// </summary>
	public void SubmitButtonPressed ()
	{
		if (!string.IsNullOrEmpty(inputText.value))
		{
			if (!m_PlayerManager.UserExists(inputText.value))
			{
				m_PlayerManager.AddNewUser(inputText.value);
				ScreenFader faderComponent = NGUITools.FindInParents<ScreenFader>(gameObject);
				// The first callback sets IsTimed to false and the second sets it to true. Both
				// fade the screen out and start ShowGame by name.
				relaxedOrTimed.Show("Enjoy the game !", string.Empty, string.Empty, delegate ()
				{
					faderComponent.DoFade(false);
					m_PlayerManager.CurrentUser.IsTimed = false;
					StartCoroutine("ShowGame");
				}, delegate ()
				{
					faderComponent.DoFade(false);
					m_PlayerManager.CurrentUser.IsTimed = true;
					StartCoroutine("ShowGame");
				});
			}
			else
			{
				inputText.GetComponentInChildren<UILabel>().text = "Name already exists...";
			}
		}
		else
		{
			inputText.GetComponent<TweenColor>().ResetToBeginning();
			inputText.GetComponent<TweenColor>().enabled = true;
		}
	}

	private void HideUI ()
	{
	}

	private void BeginFirstUser ()
	{
		// Calls InputBoxMover.Start directly so its shown position is captured before TweenDialog
		// uses it below. Its hasSet guard keeps Unity's own later Start call from changing that
		// position.
		inputBox.GetComponent<InputBoxMover>().Start();
		NGUITools.FindInParents<ScreenFader>(gameObject).DoFade(true);
		HideUI();
		firstUserDialog.SetActive(true);
		editUserDialog.SetActive(false);

		//Show name box
		confirmDelete.SetActive(false);
		inputBox.GetComponent<InputBoxMover>().TweenDialog(true);

		inputText.isSelected = true;
	}

	private void Start ()
	{
		m_PlayerManager = GameObject.Find("Databases").GetComponent<Databases>().playerManager;
		firstUserDialog.SetActive(false);
		editUserDialog.SetActive(false);
		newNameStartPos = nameBoxContainer.transform.position;
		// newNameStartPos must be read here, before any tween moves the box, because ShowGame uses
		// its y value.
		if (m_PlayerManager.GetUserCount() == 0)
		{
			BeginFirstUser();
		}
		else
		{
			WelcomeLabel.GetComponent<LabelNameSet>().Begin(true);
		}
	}

	// Update is called once per frame
	private void Update ()
	{
	}
}
