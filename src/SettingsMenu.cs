/*
 * Connects the settings controls (music and sound sliders, cursor and full-screen toggles) to the
 * stored settings. Awake reads the stored values into the controls and applies the volumes. The
 * show methods reload them and set isActive; while isActive is set, control callbacks write back
 * and apply changes. Hiding saves. The panel either slides in itself or hands off to an
 * IngameMenuDialog.
 */
using UnityEngine;
using System.Collections;

public class SettingsMenu : MonoBehaviour
{
	[SerializeField] private Credits credits;
	[SerializeField] private GameObject OKButton;
	[SerializeField] private GameObject musicThumb;
	[SerializeField] private GameObject soundThumb;
	[SerializeField] private UISlider musicSlider;
	[SerializeField] private UISlider soundSlider;
	[SerializeField] private UIToggle showCursor;
	[SerializeField] private UIToggle fullScreen;
	[SerializeField] private ChangeCards changeCards;
	[SerializeField] private IngameMenuDialog changeCardsMeta;
	[SerializeField] private Texture2D CustomCursor;

	private SettingsDatabase m_Settings;
	private Vector3 startPosition;
	/// <summary>
	/// True only between a show and a hide. The change handlers check it, so control changes made
	/// while the menu is closed, including those from readSettings before isActive is set, are not
	/// written back.
	/// </summary>
	private bool isActive;

	// Update is called once per frame

	private void Update ()
	{
		// Forces the full-screen toggle to follow the stored setting every frame.
		fullScreen.value = m_Settings.Settings.FullScreen;
	}

	/// <summary>
	/// Slides in to world x = 0, or back to the x recorded in Awake. The current height is kept
	/// either way.
	/// </summary>
	private void TweenDialog (bool shouldTweenIn)
	{
		Vector3 toPos;
		if (shouldTweenIn)
		{
			toPos = Vector3.zero;
		}
		else
		{
			toPos = startPosition;
		}
		toPos.y = transform.position.y;
		Holoville.HOTween.HOTween.To(transform, 0.6f, new Holoville.HOTween.TweenParms()
		 .Prop("position", toPos)
		 .Ease(Holoville.HOTween.EaseType.EaseInOutSine));
	}

	public void ShowCredits ()
	{
		SoundManager.PlaySFX("undo");
		SoundManager.PlaySFX("whooshIn");
		credits.doShow();
	}

	/// <summary>
	/// The in-game variant: it shows through the attached IngameMenuDialog instead of sliding the
	/// panel itself.
	/// </summary>
	public void DoShowMeta ()
	{
		readSettings();
		isActive = true;
		GetComponent<IngameMenuDialog>().DoShow();
	}

	public void DoShow ()
	{
		readSettings();
		TweenDialog(true);
		isActive = true;
	}

	public void DoHide ()
	{
		isActive = false;
		m_Settings.Save(false);
		NGUITools.FindInParents<ScreenFader>(gameObject).DoFade(false);
		StartCoroutine(HideMenu());
	}

	private IEnumerator HideMenu ()
	{
		TweenDialog(false);
		yield return new WaitForSeconds(0.3f);
	}

	public void OnShowChangeCardsMeta ()
	{
		SoundManager.PlaySFX("undo");
		changeCards.DoShowMeta();
	}

	public void OnChangeCards ()
	{
		SoundManager.PlaySFX("undo");
		SoundManager.PlaySFX("whooshIn");
		changeCards.DoShow();
	}

	public void OnOKMeta ()
	{
		SoundManager.PlaySFX("undo");
		isActive = false;
		m_Settings.Save(false);
		GetComponent<IngameMenuDialog>().DoHide();
	}

	public void OnOK ()
	{
		SoundManager.PlaySFX("undo");
		SoundManager.PlaySFX("whooshOut");
		DoHide();
	}

	public void OnCredits ()
	{
	}

	public void MusicChanged ()
	{
		if (isActive)
		{
			writeSettings();
			useSoundSettings();
		}
	}

	public void SoundChanged ()
	{
		if (isActive)
		{
			writeSettings();
			useSoundSettings();
		}
	}

	/// <summary>
	/// The cursor is applied from the stored setting even when the menu is closed. In that case the
	/// toggle's value is not written first.
	/// </summary>
	public void OnToggleCustomCursor ()
	{
		if (isActive) {
			writeSettings();
		}
		if (m_Settings.Settings.CustomCursor)
		{
			Cursor.SetCursor(CustomCursor, Vector2.zero, CursorMode.Auto);
		}
		else
		{
			Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
		}
		SoundManager.PlaySFX("undo");
	}

	/// <summary>
	/// Unlike the cursor toggle, full screen is applied only while the menu is active.
	/// </summary>
	public void OnToggleFullScreen ()
	{
		if (isActive) {
			writeSettings();
			Screen.fullScreen = m_Settings.Settings.FullScreen;
			SoundManager.PlaySFX("undo");
		}
	}

	public void OnToggleWidescreen ()
	{
		if (isActive) {
			writeSettings();
		}
		SoundManager.PlaySFX("undo");
	}

	/// <summary>
	/// Copies the stored values into the controls and applies the volumes. writeSettings does the
	/// opposite copy.
	/// </summary>
	public void readSettings ()
	{
		musicSlider.value = m_Settings.Settings.MusicVolume;
		soundSlider.value = m_Settings.Settings.SoundVolume;
		showCursor.value = m_Settings.Settings.CustomCursor;
		fullScreen.value = m_Settings.Settings.FullScreen;
		useSoundSettings();
	}

	private void writeSettings ()
	{
		m_Settings.Settings.MusicVolume = musicSlider.value;
		m_Settings.Settings.SoundVolume = soundSlider.value;
		m_Settings.Settings.CustomCursor = showCursor.value;
		m_Settings.Settings.FullScreen = fullScreen.value;
	}

	private void useSoundSettings ()
	{
		SoundManager.SetVolumeMusic(musicSlider.value);
		SoundManager.SetVolumeSFX(soundSlider.value);
	}

	private void Awake ()
	{
		m_Settings = GameObject.Find("Databases").GetComponent<Databases>().Settings;
		readSettings();
		useSoundSettings();
		// Recorded before any tween runs, so hiding returns the panel to where it started in the
		// scene.
		startPosition = transform.position;
	}
}
