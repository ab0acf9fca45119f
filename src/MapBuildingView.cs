/*
 * Shows or hides one building level on the map by fading its image sprites. It also fades separate
 * glow sprites that mark an upgrade. Show and Hide turn the image colliders on and off, so only a
 * visible level gets hover events. Hover is passed up to the parent BuildingController. The
 * controller positions the tooltip and drives the glow.
 */
using UnityEngine;

public class MapBuildingView : MonoBehaviour
{
    public UISprite[] m_BuildingImages;
    public UISprite[] m_BuildingGlows;
    /// <summary>
    /// Defaults to false, so Start hides every level unless Show ran before Start.
    /// </summary>
    private bool visible;

    /// <summary>
    /// Fades images to 0.4 alpha as a preview of a building that is not yet built.
    /// </summary>
    internal void ShowFirst()
    {
        for (int i = 0; i < m_BuildingImages.Length; i++)
        {
            TweenAlpha.Begin(m_BuildingImages[i].gameObject, 0.2f, 0.4f);
        }
    }

    internal void HideFirst()
    {
        for (int i = 0; i < m_BuildingImages.Length; i++)
        {
            TweenAlpha.Begin(m_BuildingImages[i].gameObject, 0.6f, 0.0f);
        }
    }

    /// <summary>
    /// Glow sprites fade to 0.8 alpha in 0.2 seconds and fade back out in 0.6 seconds.
    /// </summary>
    internal void ShowUpgrade()
    {
        for (int i = 0; i < m_BuildingGlows.Length; i++)
        {
            TweenAlpha.Begin(m_BuildingGlows[i].gameObject, 0.2f, 0.8f);
        }
    }

    internal void HideUpgrade()
    {
        for (int i = 0; i < m_BuildingGlows.Length; i++)
        {
            TweenAlpha.Begin(m_BuildingGlows[i].gameObject, 0.6f, 0.0f);
        }
    }

    /// <summary>
    /// With doTween the fade takes 2 seconds, and without it alpha changes at once. visible is set
    /// inside the loop, so an empty image array leaves it unchanged.
    /// </summary>
    internal void Show(bool doTween)
    {
        for (int i = 0; i < m_BuildingImages.Length; i++)
        {
            if (doTween)
                TweenAlpha.Begin(m_BuildingImages[i].gameObject, 2.0f, 1.0f);
            else
                m_BuildingImages[i].alpha = 1.0f;

            visible = true;

            m_BuildingImages[i].collider.enabled = true;
        }
    }

    internal void Hide(bool doTween)
    {
        for (int i = 0; i < m_BuildingImages.Length; i++)
        {
            if (doTween)
                TweenAlpha.Begin(m_BuildingImages[i].gameObject, 2.0f, 0.0f);
            else
                m_BuildingImages[i].alpha = 0.0f;

            visible = false;
            m_BuildingImages[i].collider.enabled = false;
        }
    }

    /// <summary>
    /// Uses the first image's collider. The array must not be empty, and the result is null if that
    /// collider is not a BoxCollider.
    /// </summary>
    internal BoxCollider GetCollider()
    {
        return m_BuildingImages[0].collider as BoxCollider;
    }

    /// <summary>
    /// Needs a BuildingController in a parent. On exit, the glow is hidden here as well as by the
    /// controller.
    /// </summary>
    private void OnHover(bool isOver)
    {
        if (isOver)
            NGUITools.FindInParents<BuildingController>(gameObject).StartHover();
        else
        {
            NGUITools.FindInParents<BuildingController>(gameObject).EndHover();
            HideUpgrade();
        }
    }

    // Use this for initialization
    private void Start()
    {
        //make sure we are off initially
        if (visible)
            Show(false);
        else
            Hide(false);
    }
}
