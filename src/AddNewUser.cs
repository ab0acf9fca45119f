/*
 * Runs the dialog for adding a new user. On enable it gets the player manager from the "Databases"
 * object and focuses the input box. On submit it plays a sound, and if the name is already known
 * it shows a message and replays the input box's color tween. Otherwise a non-empty name is added
 * and switched to, the bottom bar and user list are updated, both dialogs close and the screen
 * fades back. Disabling clears the input and hides the notification.
 */
using UnityEngine;

public class AddNewUser : MonoBehaviour
{
    #region Member Variables

    [SerializeField]
    private UILabel descriptionText;

    [SerializeField]
    private UIInput inputBox;

    [SerializeField] EditUsers userList;

    [SerializeField] LabelNameSet bottomBar;

    [SerializeField] UILabel notification;

    [SerializeField] OKCancelDialog relaxedOrTimed;

    private PlayerManager m_PlayerManager;



    #endregion
    #region Public Functions

    public void SetUserMessage(string message)
    {
        // The one-second alpha tween is needed because OnDisable sets the notification alpha to 0,
        // so a message set after reopening would otherwise stay invisible.
        TweenAlpha.Begin(notification.gameObject, 1.0f, 1.0f);
        notification.text = message;
    }

    public void SubmitPressed()
    {
        //Play sound from audio manager
        SoundManager.PlaySFX("undo");

        //If the user's name exists
        string userName = inputBox.value;
        // An empty string passes the null check and is looked up in UserExists before the
        // empty-name branch below is reached.
        if (userName!=null && m_PlayerManager.UserExists(userName))
        {
            //Display error.
            SetUserMessage("Username already exists");
            // Resetting and then re-enabling the tween makes the color flash play from its start
            // on every failed submit.
            inputBox.GetComponent<TweenColor>().ResetToBeginning();
            inputBox.GetComponent<TweenColor>().enabled = true;
        }
        
        //If the user entered a name
        else if (!string.IsNullOrEmpty(userName))
        {
            m_PlayerManager.AddNewUser(userName);
            m_PlayerManager.SwitchToUser(userName);
            bottomBar.ChangeUserName();
            // Deactivating runs OnDisable, which clears the input box, but the name is already
            // held in the userName local, so the calls below still get it.
            gameObject.SetActive(false);
            userList.AddUser(userName);
            userList.HideDialog();
            ScreenFader sf = NGUITools.FindInParents<ScreenFader>(gameObject);
            // IsTimed is set on whatever CurrentUser is after SwitchToUser, so the switch must
            // come first for the flag to reach the new user.
            m_PlayerManager.CurrentUser.IsTimed = false;
            sf.DoFade(false);
        }
        else
        {
            TweenColor inputTween = inputBox.GetComponent<TweenColor>();
            if (inputTween != null)
            {
                inputTween.ResetToBeginning();
                inputTween.enabled = true;
            }
        }
    }

    public void CancelPressed()
    {
        //Play sound from audio manager
        SoundManager.PlaySFX("undo");

        gameObject.SetActive(false);
        
    }

    private void OnEnable()
    {
        // find player manager in the databases object
        m_PlayerManager = GameObject.Find("Databases").GetComponent<Databases>().playerManager;
        
        inputBox.isSelected = true;
    }

    private void OnDisable()
    {
        // Clearing on disable means every reopen of the dialog starts with an empty box and a
        // hidden notification.
        inputBox.value = string.Empty;
        notification.alpha = 0;
    }
    #endregion
}
