/*
 * Edits the list of users. On enable it gets the player manager, builds one label per stored user
 * name under the scroll panel and selects the current user; on disable it destroys all labels.
 * Clicking a label broadcasts its index, switches the active user and refreshes the bottom bar.
 * Delete asks for confirmation and then calls DoDelete, which removes the user and label, restacks
 * the rest and reselects the current user. Done closes only when at least one user exists;
 * otherwise it opens the add-user dialog with a message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EditUsers : MonoBehaviour
{
    #region Member Variables

    [SerializeField] InputBoxMover editMenu;


    [SerializeField] GameObject instantiateUser;
    [SerializeField] GameObject scrollPanel;
    [SerializeField] LabelNameSet bottomBar;
    [SerializeField] AddNewUser NewUserDialog;

    [SerializeField] OKCancelDialog confirmationDialog;


    /// <summary>
    /// Holds the clicked label; its UILabel text is the user name passed to the player manager.
    /// </summary>
    GameObject currentSelectedUser;
    /// <summary>
    /// Labels in display order; each label's list index matches its ourID and its vertical slot.
    /// </summary>
    List<GameObject> totalUsers = new List<GameObject>();

    private PlayerManager m_PlayerManager;

    #endregion
    #region Public Functions

    //When a user is pressed
    public void UserClicked(GameObject selectedObj)
    {
        currentSelectedUser = selectedObj;
        // DontRequireReceiver keeps objects without a UserChosen handler from raising an error.
        BroadcastMessage("UserChosen", selectedObj.GetComponent<UserEditLabel>().ourID, SendMessageOptions.DontRequireReceiver);

        if (currentSelectedUser)
        {
            //Play sound from audio manager
            SoundManager.PlaySFX("undo");

            m_PlayerManager.SwitchToUser(currentSelectedUser.GetComponent<UILabel>().text);
            bottomBar.ChangeUserName();
        }
    }

    IEnumerator StartHide()
    {
        editMenu.TweenDialog(false);

        // The half-second wait lets the close tween play before deactivation, and deactivation
        // runs OnDisable, which destroys the labels.
        yield return new WaitForSeconds(0.5f);

        gameObject.SetActive(false);

        yield return null;
    }

    public void HideDialog()
    {
        StartCoroutine("StartHide");
    }

    public GameObject AddUser(string userName)
    {
        GameObject userLabel = (GameObject)Instantiate(instantiateUser);
        userLabel.transform.parent = scrollPanel.transform;
        userLabel.transform.localScale = new Vector3(1, 1, 1);
        // Labels stack downward by their own height; with height 40 and two labels already
        // present, the third sits at y = -80.
        userLabel.transform.localPosition = new Vector3(0, -userLabel.GetComponent<UILabel>().height * totalUsers.Count, 0);
        userLabel.GetComponent<UILabel>().text = userName;

        // The ID is read before Add, so it equals the new label's index in totalUsers.
        userLabel.GetComponent<UserEditLabel>().ourID = totalUsers.Count;

        totalUsers.Add(userLabel);

        return userLabel;
    }

    public void AddButtonPressed()
    {
        //Play sound from audio manager
        SoundManager.PlaySFX("undo");

        NewUserDialog.gameObject.SetActive(true);
    }

    public void SwitchButtonPressed()
    {
        if (currentSelectedUser)
        {
            m_PlayerManager.SwitchToUser(currentSelectedUser.GetComponent<UILabel>().text);
            bottomBar.ChangeUserName();
        }
    }

    public void DeleteButtonPressed()
    {
        if (m_PlayerManager.CurrentUser != null)
        {
            //Play sound from audio manager
            SoundManager.PlaySFX("undo");

           // The OK callback finds the object named "EditUser" and calls DoDelete on its EditUsers
           // component, not on this instance.
           confirmationDialog.Show("Are you sure you want to delete this profile?", "OK", "Cancel",
                delegate
                {
                    GameObject editObj = GameObject.Find("EditUser");
                    editObj.GetComponent<EditUsers>().DoDelete();
                }
                ,null);
        }
    }

    public void DoneButtonPressed()
    {
        //Play sound from audio manager
        SoundManager.PlaySFX("undo");

        // When no users are left, the list stays open and the add-user dialog is shown with a
        // message instead.
        if (m_PlayerManager.GetUserCount() > 0)
        {
            if (NewUserDialog.gameObject.activeSelf)
                NewUserDialog.gameObject.SetActive(false);
            ScreenFader sf = NGUITools.FindInParents<ScreenFader>(gameObject);
            sf.DoFade(false);
            HideDialog();
        }
        else
        {
            AddButtonPressed();
            NewUserDialog.SetUserMessage("You must have at least one user.");
        }
    }

    public void DoDelete()
    {
	if(currentSelectedUser)
	{
		// The label is removed only when DeleteUser returns true; the selection is cleared and the
		// list restacked either way.
		if (m_PlayerManager.DeleteUser(currentSelectedUser.GetComponent<UILabel>().text))
		{
			bottomBar.ChangeUserName();
			totalUsers.Remove(currentSelectedUser);
			Destroy(currentSelectedUser);
		}		
		currentSelectedUser = null;
		RearrangeList();
	}
    }
    #endregion
    #region Private Functions
    private void RearrangeList()
    {
        int currentPosition = 0;
        foreach (GameObject g in totalUsers)
        {
            string currentName = m_PlayerManager.CurrentUser.Name;
            // Each label tweens to its slot over 0.3 seconds, closing the gap left by a deleted
            // label, and IDs are renumbered to match.
            TweenPosition.Begin(g, 0.3f, new Vector3(0, -g.GetComponent<UILabel>().height * (currentPosition), 0));
            g.GetComponent<UserEditLabel>().ourID = currentPosition;
            currentPosition++;
            if (g.GetComponent<UILabel>().text == currentName)
            {
                // Reselecting the current user's label broadcasts UserChosen again and plays the
                // click sound.
                UserClicked(g);
            }
        }
    }
    #endregion
    #region Unity Functions
    private void OnDisable()
    {
        // Removing from the front until empty destroys every label, so OnEnable can rebuild the
        // list without duplicates.
        while (totalUsers.Count > 0)
        {
            Destroy(totalUsers[0]);
            totalUsers.RemoveAt(0);
        }
    }

    private void OnEnable()
    {
        m_PlayerManager = GameObject.Find("Databases").GetComponent<Databases>().playerManager;

        List<string> userNames = m_PlayerManager.GetUserNames();

        foreach (string uname in userNames)
        {
            GameObject newUser = AddUser(uname);
            if (uname == m_PlayerManager.CurrentUser.Name)
                UserClicked(newUser);
        }

    }
    #endregion
}
