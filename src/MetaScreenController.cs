/*
 * Controls the meta screen. Starting it activates the UI and shows both purchase bars. Opening the
 * advent calendar pins both bars hidden until the calendar's close callback unpins them. Update
 * scrolls the clouds texture sideways.
 */
using UnityEngine;

public class MetaScreenController : MonoBehaviour {

	public GameObject MetaUI;

	public UITexture CloudsText;
	public float cloudMovement = 0.05f;

	public AdventCalendarPanel calendar;
	public PurchaseBarMover itemBar;
	public PurchaseBarMover topBar;

	public void StartMeta()
	{
		MetaUI.SetActive (true);
		itemBar.DoShow ();
		topBar.DoShow ();
	}
	
	public void ExitMeta()
	{
		MetaUI.SetActive (false);
	}

	public void ShowAdventCalendar ()
	{
		topBar.PinHidden();
		itemBar.PinHidden ();

		calendar.DoShow (delegate {
			itemBar.UnpinHidden();
			topBar.UnpinHidden();
		});

		SoundManager.PlaySFX ("undo");
	}

	void Update()
	{
		Rect newrect = CloudsText.uvRect;
		// Scrolls by cloudMovement texture widths per second; at 0.05 a full loop of the texture
		// takes 20 seconds.
		newrect.x += cloudMovement * Time.deltaTime;
		CloudsText.uvRect = newrect;
	}
}
