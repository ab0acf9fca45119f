/*
 * Switches a card back between active, with its collider on and texture white, and inactive, with
 * its collider off and texture black.
 */
using UnityEngine;

public class CardBackToggle : MonoBehaviour {

    public BoxCollider collider;
    public UITexture texture;

    public void Activate()
    {
        collider.enabled = true;
        texture.color = new Color32(255, 255, 255, 255);
    }

    public void Deactivate()
    {
        collider.enabled = false;
        texture.color = new Color32(0, 0, 0, 255);
    }
}
