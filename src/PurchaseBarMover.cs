/*
 * Slides the purchase bar between its starting position and the local origin with HOTween. It
 * opens on Start and whenever the mouse moves. After openTime seconds without hover or mouse
 * movement, it closes. PinHidden keeps it closed while a purchase dialog is up, and UnpinHidden
 * reopens it. Each show or hide stops all running coroutines first, which also cancels the idle
 * timer.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;
public class PurchaseBarMover : MonoBehaviour
{
    [SerializeField]
    private float moveTime;
    [SerializeField]
    private float openTime;
    [SerializeField]
    private UpgradeUIBoxManager menuDialog;
    /// <summary>
    /// The hidden position is wherever the bar sits in the scene at Start, and the shown position
    /// is the local origin.
    /// </summary>
    private Vector3 hidePos;
    private Vector3 showPos;
    private Vector3 lastMousePosition;
    private Vector3 lastCoroutineMousePosition;
    private bool isOpen=false;
    private bool platformHasMouse;
    private bool m_PinnedHidden;

    /// <summary>
    /// Returns false while the pointer is over the bar or one of its children, or if the mouse
    /// moved since the previous coroutine frame.
    /// </summary>
    private bool ShouldCloseMenu()
    {
        if (UICamera.hoveredObject != null && UICamera.hoveredObject.transform.IsChildOf(transform))
            return false;

        if (lastCoroutineMousePosition != Input.mousePosition)
            return false;

        return true;
    }
    
    /// <summary>
    /// Counts idle time frame by frame and resets it to zero on hover or movement. With openTime 3,
    /// the bar closes after 3 seconds in a row of idle frames.
    /// </summary>
    private IEnumerator WaitForClose()
    {
        float currentOpenTime = 0.0f;
        while(currentOpenTime < openTime && isOpen)
        {
            if (ShouldCloseMenu())
                currentOpenTime += Time.deltaTime;
            else
                currentOpenTime = 0.0f;

            lastCoroutineMousePosition = Input.mousePosition;
            yield return null;
        }

        // A platform without a mouse leaves the bar open when the wait ends.
        if (isOpen && platformHasMouse)
            DoHide();

        yield return null;
    }

    /// <summary>
    /// isOpen turns true only after the slide time has passed, and then the idle timer starts.
    /// </summary>
    private IEnumerator runShow()
    {
        HOTween.To(gameObject.transform, moveTime, new TweenParms().Prop("localPosition", showPos).Ease(EaseType.EaseOutQuad));
        yield return new WaitForSeconds(moveTime);
        isOpen = true;
        StartCoroutine(WaitForClose());
    }

    private IEnumerator runHide()
    {
        HOTween.To(gameObject.transform, moveTime, new TweenParms().Prop("localPosition", hidePos).Ease(EaseType.EaseOutQuad));
        yield return new WaitForSeconds(moveTime);
        isOpen = false;
    }

    public void DoShow()
    {
        // Stopping every coroutine keeps a late runHide or WaitForClose from undoing this show.
        StopAllCoroutines();
        StartCoroutine(runShow());
    }

    public void DoHide()
    {
        StopAllCoroutines();
        StartCoroutine(runHide());
    }

    /// <summary>
    /// m_PinnedHidden stops Update from reopening the bar when the mouse moves.
    /// </summary>
    public void PinHidden()
    {
        m_PinnedHidden = true;
        DoHide();
    }

    public void UnpinHidden()
    {
        m_PinnedHidden = false;
        DoShow();
    }

	private void Start()
	{
        lastMousePosition = new Vector3(0.0f, 0.0f, 0.0f);
		hidePos = transform.localPosition;
		showPos = new Vector3(0f, 0f, 0f);

		DoShow();
		
		platformHasMouse = true;
	}

	void Update()
	{
		// Reopens a closed bar on any mouse movement unless it is pinned hidden.
		if (platformHasMouse && !m_PinnedHidden && lastMousePosition != Input.mousePosition && !isOpen)
			DoShow();

		lastMousePosition = Input.mousePosition;
	}
}
