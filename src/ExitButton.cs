/*
 * On click, plays a sound, fades the screen and asks through the parent Dialogs' OK/Cancel dialog
 * whether to quit. Yes sets the curtain text and quits after the curtain fade ends; No fades the
 * screen back.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour
{
    #region Public Functions
    void OnClick()
    {
        //Play sound from audio manager
        SoundManager.PlaySFX("undo");
        
        ScreenFader sf = NGUITools.FindInParents<ScreenFader>(gameObject);
        sf.DoFade(true);

        Dialogs db = NGUITools.FindInParents<Dialogs>(gameObject);
        db.okCancel.Show("Are you sure you want to quit?", "Yes", "No",
            delegate
            {
                Curtains.SetText("Seasons Greatings!");
                Curtains.FadeThen(delegate
                {
                    Application.Quit();
                });
            },
            delegate
            {
                sf.DoFade(false);
            });
    }
    #endregion
}
