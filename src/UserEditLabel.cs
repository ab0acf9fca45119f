/*
 * Marks one entry in a user list. Clicks are passed to the EditUsers object found by name, and
 * UserChosen colours this entry yellow when its ID matches the chosen one, or back to normal
 * otherwise.
 */
using UnityEngine;

public class UserEditLabel : MonoBehaviour {
	private EditUsers userEditor;
	public int ourID;

	/// <summary>
	/// The colour tween is disabled in both cases so that it does not overwrite the colours set
	/// here. Only the normal path refreshes the label with UpdateNGUIText.
	/// </summary>
	private void UserChosen (int ID)
	{
		if (ID == ourID)
		{
			TweenColor col = GetComponent<TweenColor>();
			if (col)
			{
				col.enabled = false;
			}
			GetComponent<UIButton>().defaultColor = new Color32(220, 225, 0, 255);
			GetComponent<UIButton>().pressed = new Color32(220, 225, 0, 255);
			GetComponent<UIButton>().hover = new Color32(220, 225, 0, 255);
			GetComponent<UILabel>().color = new Color32(220, 225, 0, 255);
		}
		else
		{
			TweenColor col = GetComponent<TweenColor>();
			if (col)
			{
				col.enabled = false;
			}
			GetComponent<UIButton>().hover = new Color32(255, 200, 150, 255);
			GetComponent<UIButton>().pressed = new Color32(183, 163, 123, 255);
			GetComponent<UIButton>().defaultColor = new Color32(255, 255, 255, 255);
			GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);
			GetComponent<UILabel>().UpdateNGUIText();
		}
	}

	// when user is clicked - check if current user and then call the edit menu
	private void OnClick ()
	{
		// Passes its own GameObject, so EditUsers works out which user was clicked from the object
		// itself rather than from ourID.
		userEditor.UserClicked(gameObject);
	}

	private void Start ()
	{
		userEditor = GameObject.Find("EditUser").GetComponent<EditUsers>();
	}

	private void Update ()
	{
	}
}
