/*
 * Applies the saved audio volumes and screen mode when the boot scene starts. On its first Update
 * it loads the publisher's splash scene. The publisher name defaults to "GARNOREN" when none is
 * set in the Inspector.
 */
using UnityEngine;

public class BootSceneScript : MonoBehaviour
{
    public bool ranLoad = false;
    public string Publisher = string.Empty;

    private void DoFullScreenChange(bool _fullScreen)
    {
        int width = Screen.currentResolution.width;
        int height = Screen.currentResolution.height;

        if (_fullScreen)
        {
            Screen.SetResolution(width, height, _fullScreen);
        }
        else
        {
            // Windowed mode picks 1024x768 when the desktop is at least 768 pixels tall, and
            // 800x600 otherwise.
            if (height >= 768)//PC user, as if you'd be running on the "lower" res
                Screen.SetResolution(1024, 768, _fullScreen);
            else
                Screen.SetResolution(800, 600, _fullScreen);
        }
    }

    private void Start()
    {
        SettingsDatabase settings = GetComponent<Databases>().Settings;
        SoundManager.SetVolumeMusic(settings.Settings.MusicVolume);
        SoundManager.SetVolumeSFX(settings.Settings.SoundVolume);

        if (Screen.fullScreen != settings.Settings.FullScreen)
        {
            DoFullScreenChange(settings.Settings.FullScreen);
        }
        else
        {
            DoFullScreenChange(settings.Settings.FullScreen);
        }
    }

    private void Update()
    {
        // ranLoad makes the splash load run only once, even if Update keeps being called before
        // the scene changes.
        if (!ranLoad)
        {
            ranLoad = true;
            Publisher = string.IsNullOrEmpty(Publisher) ? "GARNOREN" : Publisher;
            // The scene name is built from the publisher, so the default publisher loads
            // "GARNOREN_Splash".
            Application.LoadLevel(Publisher + "_Splash");
        }
    }
}
