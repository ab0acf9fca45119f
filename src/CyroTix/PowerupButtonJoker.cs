/*
 * Shows the joker powerup button only when its unlock level is above zero.
 */
using UnityEngine;
namespace CyroTix
{
    public class PowerupButtonJoker : MonoBehaviour
    {
        public void UpdateStatus()
        {
            gameObject.SetActive(HudPowerups.JokerUnlockLevel() > 0);
        }
    }
}
