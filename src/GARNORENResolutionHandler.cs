/*
 * Keeps the window in one of two fixed sizes. Fullscreen uses the desktop resolution found in
 * Awake, and windowed uses 1024x768 or 800x600. Awake applies the saved fullscreen setting, and
 * Update then checks the mode every frame. When the mode changes, it resizes and writes the new
 * mode back to the settings. The resolutions and the last mode are static, so
 * CheckResolutionUpdate uses the values from the most recent Awake.
 */
using UnityEngine;

public class GARNORENResolutionHandler : MonoBehaviour
{
    private static Resolution fullscreenRes;
    private static Resolution windowRes;
    static bool wasFullscreen = false;

    private void Awake()
    {
        // Every Awake deletes every stored PlayerPrefs key for the application.
        PlayerPrefs.DeleteAll();
        fullscreenRes = Screen.currentResolution;

        // A desktop taller than 800 pixels gets a 1024x768 window. For example, 1920x1080 gives
        // 1024x768, while 1280x800 gives 800x600.
        if (fullscreenRes.height > 800)
            windowRes = new Resolution { width = 1024, height = 768 };
        else
            windowRes = new Resolution { width = 800, height = 600 };

        SettingsDatabase settings = GetComponent<Databases>().Settings;

        if (settings.Settings.FullScreen)
            Screen.SetResolution(fullscreenRes.width, fullscreenRes.height, true);
        else
            Screen.SetResolution(windowRes.width, windowRes.height, false);

        wasFullscreen = Screen.fullScreen;
    }

    private void Update()
    {
        CheckResolutionUpdate();
    }

    /// <summary>
    /// Can be called from outside as well as from Update. It relies on Awake having filled
    /// fullscreenRes and windowRes.
    /// </summary>
    public static void CheckResolutionUpdate()
    {
        if (Screen.fullScreen != wasFullscreen)
        {
            if (Screen.fullScreen)
                Screen.SetResolution(fullscreenRes.width, fullscreenRes.height, true);
            else
                Screen.SetResolution(windowRes.width, windowRes.height, false);

            //write the settings to file
            SettingsDatabase settings = Databases.instance != null ? Databases.instance.Settings : null;
            if (settings != null)
            {
                settings.Settings.FullScreen = Screen.fullScreen;
                settings.Save(false);
            }
        }

        // While windowed, any other window size is set back to windowRes on each check.
        if (!Screen.fullScreen)
        {
            if (Screen.width != windowRes.width || Screen.height != windowRes.height)
                Screen.SetResolution(windowRes.width, windowRes.height, false);
        }

        // Stores the mode that the next check compares against.
        wasFullscreen = Screen.fullScreen;
    }
}
