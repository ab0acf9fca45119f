// The card back chooser: one CardBackToggle per back, those up to CardBackgroundUnlockLevel (snowFamily) usable;
// a click stores the back in the player's profile and turns the backs on screen.
using UnityEngine;
using Holoville.HOTween;
using CyroTix;

public class ChangeCards : MonoBehaviour {
	[SerializeField] private CardBackToggle[] toggles;
	// the game's level and deck, when there are cards on screen (Game scene)
	[SerializeField] private SolitaireLevelController levelController;
	[SerializeField] private DeckManager deckManager;

	private Vector3 startPosition;
	private bool shownMeta;

	void Awake() {
		startPosition = transform.position;
		for (int i = 0; i < toggles.Length; i++) {
			int back = i;
			UIEventListener.Get(toggles[i].gameObject).onClick = go => Choose(back);
		}
	}

	void refresh() {
		int unlocked = HudPowerups.CardBackgroundUnlockLevel();
		for (int i = 0; i < toggles.Length; i++) {
			if (i <= unlocked)
				toggles[i].Activate();
			else
				toggles[i].Deactivate();
		}
	}

	void tween(Vector3 toPos) {
		toPos.y = transform.position.y;
		HOTween.To(transform, 0.6f, new TweenParms().Prop("position", toPos).Ease(EaseType.EaseInOutSine).UpdateType(UpdateType.TimeScaleIndependentUpdate));
	}

	public void DoShow() {
		refresh();
		shownMeta = false;
		tween(Vector3.zero);
	}

	public void DoShowMeta() {
		refresh();
		shownMeta = true;
		GetComponent<IngameMenuDialog>().DoShow();
	}

	// the dialog's OK button
	public void OnOK() {
		SoundManager.PlaySFX("undo");
		if (shownMeta)
			GetComponent<IngameMenuDialog>().DoHide();
		else {
			SoundManager.PlaySFX("whooshOut");
			tween(startPosition);
		}
	}

	void Choose(int back) {
		SoundManager.PlaySFX("undo");
		PlayerManager players = Databases.instance.playerManager;
		players.CurrentUser.CardBack = back;
		players.Save(false);
		if (levelController != null && levelController.m_IngameLevel != null)
			levelController.UpdateLevelBack();
		if (deckManager != null)
			deckManager.UpdateSpriteBacks();
	}
}
