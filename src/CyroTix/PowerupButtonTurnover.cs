/*
 * Shows the turn-to-face powerup button only when its unlock level is above zero.
 */
using UnityEngine;
namespace CyroTix
{
    public class PowerupButtonTurnover : MonoBehaviour
    {
        public void UpdateStatus()
        {
            gameObject.SetActive(HudPowerups.TurnToFaceUnlockLevel() > 0);
        }
    }
}
