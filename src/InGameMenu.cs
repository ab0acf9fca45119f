/*
 * Forwards show and hide requests to the IngameMenuDialog on the same object; the settings,
 * restart and quit handlers do nothing.
 */
using UnityEngine;

using Holoville.HOTween;

public class InGameMenu : MonoBehaviour
{
   public void OnSettingsPressed()
   {
      
   }

   public void OnRestartPressed()
   {
      
   }

   public void OnQuitPressed()
   {
      
   }

   public void DoShow()
   {
      GetComponent<IngameMenuDialog>().DoShow();
   }

   public void DoHide()
   {
      GetComponent<IngameMenuDialog>().DoHide();
   }
}
