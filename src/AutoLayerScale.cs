using UnityEngine;

// Automatically resizes the GameObject to hold any changes to the screen resolution or
// virtual arena size by enabling you to crop, fit, or fill the arena to the screen.
[ExecuteInEditMode]
public class AutoLayerScale : MonoBehaviour
{
    public int VirtualWidth;
    public int VirtualHeight;
    public bool ShouldScaleZ;
    public ScaleType Scale;

    public enum ScaleType
    {
        Crop,   // Scales the game to use the full screen while maintaining the aspect ratio.  Cropping may be needed.
        Fill,   // Fills the entire screen, stretching the image to fit regardless of its aspect ratio.
        Fit,   // Fits the entire image to the screen while maintaining the aspect ratio.  Black bars may be shown on the screen.
    }

    private void Start()
    {
        Update();
    }

    /// <summary>
    /// Runs every frame, and in the editor too because of ExecuteInEditMode, so resolution changes
    /// apply at once. VirtualWidth and VirtualHeight must be nonzero, because they are divisors.
    /// </summary>
    private void Update()
    {
        float scaleX = 1.0f, scaleY = 1.0f, scaleZ = 1.0f;

        switch (Scale)
        {
            case ScaleType.Crop:
                {
                    float horizScale = (float)Screen.width / VirtualWidth;
                    float vertScale = (float)Screen.height / VirtualHeight;
                    // Crop uses the larger ratio so the arena covers the whole screen. For
                    // example, 1920x1080 over 1024x768 gives 1.875 and 1.406, so Crop uses 1.875.
                    float scale = (horizScale > vertScale) ? horizScale : vertScale;

                    scaleX = scale;
                    scaleY = scale;

                    if (ShouldScaleZ)
                        scaleZ = scale;

                    break;
                }

            // Fill scales each axis on its own, and Z stays 1 whatever ShouldScaleZ says.
            case ScaleType.Fill:
                {
                    scaleX = (float)Screen.width / VirtualWidth;
                    scaleY = (float)Screen.height / VirtualHeight;

                    break;
                }

            case ScaleType.Fit:
                {
                    float horizScale = (float)Screen.width / VirtualWidth;
                    float vertScale = (float)Screen.height / VirtualHeight;
                    // Fit uses the smaller ratio; with the same numbers as Crop this is 1.406.
                    float scale = (horizScale < vertScale) ? horizScale : vertScale;

                    scaleX = scale;
                    scaleY = scale;

                    if (ShouldScaleZ)
                        scaleZ = scale;

                    break;
                }
        }

        transform.localScale = new Vector3(scaleX, scaleY, scaleZ);
    }
}
