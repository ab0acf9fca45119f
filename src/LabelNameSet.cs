/*
 * Shows a "Welcome <name>" label for the current user and slides its box to the local origin or
 * back. Begin looks up the player manager and starts TweenBox. TweenBox runs the name change,
 * waits 0.3 s, records the box's resting position once, and tweens it.
 */
using UnityEngine;
using System.Collections;

public class LabelNameSet : MonoBehaviour {
	[SerializeField] private UILabel welcomeLabel;
	/// <summary>
	/// Captured on the first TweenBox, after its 0.3 s wait, and used as the position to return to
	/// when hiding.
	/// </summary>
	private Vector3? startPos = null;
	private PlayerManager m_PlayerManager;
	private string currentName = string.Empty;
	public GameObject Lapland;
	public GameObject Solitaire;

	/// <summary>
	/// Fades out and rewrites the text only when the user's name differs from the one last shown,
	/// or when there is no user. It always fades back in.
	/// </summary>
	IEnumerator ChangeName ()
	{
		if (m_PlayerManager.CurrentUser != null)
		{
			if (currentName != m_PlayerManager.CurrentUser.Name)
			{
				TweenAlpha.Begin(welcomeLabel.gameObject, 0.3f, 0);
				yield return new WaitForSeconds(0.3f);
				welcomeLabel.text = "Welcome " + m_PlayerManager.CurrentUser.Name;
			}
		}
		else
		{
			TweenAlpha.Begin(welcomeLabel.gameObject, 0.3f, 0);
			yield return new WaitForSeconds(0.3f);
			welcomeLabel.text = "Please create a new user";
		}
		TweenAlpha.Begin(welcomeLabel.gameObject, 0.3f, 1);
		// Remembered so that the next call for the same user skips the fade-out and rewrite.
		currentName = m_PlayerManager.CurrentUser != null ? m_PlayerManager.CurrentUser.Name : string.Empty;
		yield return null;
	}

	public void ChangeUserName ()
	{
		StartCoroutine(ChangeName());
	}

	private IEnumerator TweenBox (bool shouldTweenIn)
	{
		ChangeUserName();

		yield return new WaitForSeconds(0.3f);
		if (!startPos.HasValue)
		{
			startPos = transform.localPosition;
		}
		Vector3 targetPos = (shouldTweenIn || !startPos.HasValue) ? Vector3.zero : startPos.Value;
		Holoville.HOTween.HOTween.To(transform, 0.3f, new Holoville.HOTween.TweenParms()
		 .Prop("localPosition", targetPos)
		 .Ease(Holoville.HOTween.EaseType.EaseOutSine));
	}

	/// <summary>
	/// The player manager is looked up here, not in Start. Begin must therefore run before
	/// ChangeUserName, because ChangeName reads m_PlayerManager.
	/// </summary>
	public void Begin (bool shouldTweenIn)
	{
		Lapland.SetActive(true);
		Solitaire.SetActive(true);
		if (m_PlayerManager == null)
		{
			m_PlayerManager = GameObject.Find("Databases").GetComponent<Databases>().playerManager;
		}
		StartCoroutine(TweenBox(shouldTweenIn));
	}
}
