/*
 * Fades a localized tooltip in or out and moves it horizontally to follow the hovered shop item.
 */
using UnityEngine;
using I2.Loc;

public class PurchaseBarTooltip : MonoBehaviour
{
    /// <summary>
    /// It fades in over 0.3 seconds and out over 0.6 seconds.
    /// </summary>
    public void Show(bool shouldShow)
    {
        if (shouldShow)
        {
            TweenAlpha.Begin(this.gameObject, 0.3f, 1.0f);
        }
        else
        {
            TweenAlpha.Begin(this.gameObject, 0.6f, 0.0f);
        }
    }

    /// <summary>
    /// Sets only the world x, keeping the tooltip's y and z, then fades it in.
    /// </summary>
    public void SetNewToolTip(string text, float xLocation)
    {
        GetComponent<Localize>().SetTerm(text, string.Empty);

        Vector3 newPos = this.transform.position;
        newPos.x = xLocation;
        this.transform.position = newPos;

        Show(true);
    }

    // Use this for initialization
    private void Start()
    {
    }

    private void Update()
    {
    }
}
