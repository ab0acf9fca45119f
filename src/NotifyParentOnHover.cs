/*
 * Passes a hover event up to the parent object as an OnHover message.
 */
using UnityEngine;

public class NotifyParentOnHover : MonoBehaviour {

    void OnHover(bool isOver)
    {
        transform.parent.SendMessage("OnHover", isOver, SendMessageOptions.DontRequireReceiver);
    }
}
