/*
 * Shows the clear-top-cards powerup button only when its unlock level is above zero.
 */
using UnityEngine;
namespace CyroTix
{
    public class PowerupButtonClearTop : MonoBehaviour
    {
        public void UpdateStatus()
        {
            gameObject.SetActive(HudPowerups.ClearTopCardsUnlockLevel() > 0);
        }
    }
}
