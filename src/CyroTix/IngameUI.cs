// The in-game screen: shows and hides the HUD, joins the deck, the run meter, toasts and bonus gold to the level,
// and runs the level end (score rows, stars, next level / village / game completed) and the in-game menus.
using System;
using System.Collections;
using UnityEngine;

namespace CyroTix
{
	public class IngameUI : MonoBehaviour {
		public event Action<SolitaireLevel> OnQuitLevel, OnNextLevel, OnExitLevel, OnCompletedGame;

		public Transform CardDeckPosition;
		public Transform collectableCardRoot;
		public Transform jokerPowerupButton;
		public bool isReplaying;

		[SerializeField] private GameObject screen;
		[SerializeField] private UISprite curtain;
		[SerializeField] private SolitaireLevelController controller;
		[SerializeField] private ImageFill runMeter;
		[SerializeField] private BonusProjectileMover bonusProjectile;
		[SerializeField] private PowerupButtonClearTop clearTopButton;
		[SerializeField] private PowerupButtonTurnover turnoverButton;
		[SerializeField] private LevelEndDialog levelEndDialog;
		[SerializeField] private OKCancelDialog okCancel;
		[SerializeField] private SettingsMenu settingsMenu;
		[SerializeField] private InGameMenu inGameMenu;

		/// <summary>
		/// The highest level number: 24 days of 8 levels, each day split into two parts of four, as
		/// levelEndSequence computes them. A level at or past 192 ends with OnCompletedGame.
		/// </summary>
		const int lastLevel = 24 * 8;
		SolitaireLevel level;
		/// <summary>
		/// The level number last given to StartLevel. levelEndSequence reads it to choose what
		/// follows the level and to work out the day and part for the stars.
		/// </summary>
		int playedLevel;
		/// <summary>
		/// Set and cleared by the deck's hover callback. While it is set, Update shows the spy and
		/// end cards every frame.
		/// </summary>
		bool deckHovered;

		void Start() {
			UIEventListener deck = UIEventListener.Get(CardDeckPosition.gameObject);
			// Clicks on the deck before setLevel has given a level are ignored.
			deck.onClick = go => {
				if (level != null)
					level.onNextCard(true);
			};
			deck.onHover = (go, state) => deckHovered = state;
		}

		void Update() {
			if (deckHovered && level != null) {
				level.ShowSpyCard();
				level.ShowEndCard();
			}
		}

		public void StartLevel(int currentLevel, bool useCurtains) {
			playedLevel = currentLevel;
			// With curtains, the screen appears only after the curtain has faded in and held for 1
			// second. The run meter and the powerup buttons are reset at once, behind the curtain.
			if (useCurtains)
				StartCoroutine(curtainSequence(() => screen.SetActive(true), 1f));
			else
				screen.SetActive(true);
			runMeter.Empty(true);
			jokerPowerupButton.GetComponent<PowerupButtonJoker>().UpdateStatus();
			clearTopButton.UpdateStatus();
			turnoverButton.UpdateStatus();
		}

		public void setLevel(SolitaireLevel newLevel, GameCardRun cardRun, bool replaying) {
			level = newLevel;
			isReplaying = replaying;
			// The meter shows the run's progress as a fraction. The float cast keeps it from being
			// integer division: 3 of 5 gives 0.6, where 3 / 5 in integers would give 0.
			cardRun.onPreRun += (count, startCount, run) => runMeter.FillTo((float)count / startCount, false);
			cardRun.onStartRun += (count, run) => {
				runMeter.Fill(false);
				LabelToastCreator.sSpawnToast("Run!", 1.5f);
			};
			cardRun.onRunContinue += (count, run) => {
				// The bonus grows with the powerup's unlock level: at unlock level 2 a continued
				// run gives 3 gold and the toast "+3 gold".
				int gold = 1 + HudPowerups.IncreasedGoldUnlockLevel();
				controller.AddBonusGold(gold);
				BonusProjectileMover bonus = Instantiate(bonusProjectile) as BonusProjectileMover;
				bonus.transform.parent = transform;
				// The projectile flies to the gold label found among this screen's children. It is
				// only a visual, because the gold was already added above.
				bonus.MoveTo(GetComponentInChildren<LevelGoldCollectedLabel>().transform.position);
				LabelToastCreator.sSpawnToast("+" + gold + " gold", 1.5f);
			};
			cardRun.onEndRun += (count, run) => {
				runMeter.Empty(false);
				LabelToastCreator.sSpawnToast("Run of " + count + "!", 2f);
			};
			cardRun.onRunCancelled += (count, run) => runMeter.Empty(false);
		}

		// fades the curtain in, does `then` behind it after `hold` seconds, fades it out
		IEnumerator curtainSequence(Action then, float hold) {
			// The fade-in and the hold start together, so `then` runs `hold` seconds after the
			// call, while the curtain is opaque. The whole sequence lasts hold + 0.4 seconds.
			TweenAlpha.Begin(curtain.gameObject, 0.4f, 1f);
			yield return new WaitForSeconds(hold);
			then();
			TweenAlpha.Begin(curtain.gameObject, 0.4f, 0f);
			yield return new WaitForSeconds(0.4f);
		}

		public void SetHidden() {
			screen.SetActive(false);
		}

		public IEnumerator hideSequence() {
			// Yielding on the nested coroutine makes the caller wait until the curtain has fully
			// faded out again.
			yield return StartCoroutine(curtainSequence(SetHidden, 0.5f));
		}

		public void QuitUISequence(Action then) {
			StartCoroutine(quitSequence(then));
		}

		IEnumerator quitSequence(Action then) {
			// `then` runs only after the screen is hidden and the curtain has cleared.
			yield return StartCoroutine(hideSequence());
			then();
		}

		public void ShowOKCancelDialog(string message, Action yes, Action cancel) {
			okCancel.Show(message, "Yes", "No", yes, cancel);
		}

		public void ShowLevelQuit() {
			OnQuitLevel(level);
		}

		// the level is paused (timeScale 0): the dialog's own tween runs in real time
		public void ShowSettingsMenu() {
			// The fader is looked up among the settings menu's parents, so the menu must sit under
			// a ScreenFader.
			NGUITools.FindInParents<ScreenFader>(settingsMenu.gameObject).DoFade(true);
			settingsMenu.DoShowMeta();
		}

		public void HideSettingsMenu() {
			settingsMenu.OnOKMeta();
			NGUITools.FindInParents<ScreenFader>(settingsMenu.gameObject).DoFade(false);
		}

		public void ShowIngameMenu() {
			inGameMenu.DoShow();
		}

		public void HideIngameMenu() {
			inGameMenu.DoHide();
		}

		public void ShowLevelEnd(SolitaireLevel endedLevel) {
			StartCoroutine(levelEndSequence(endedLevel));
		}

		IEnumerator levelEndSequence(SolitaireLevel endedLevel) {
			// The level number is copied now, so a StartLevel before the dialog closes cannot
			// change which event the close raises.
			int played = playedLevel;
			levelEndDialog.DoShow(() => {
				// For example, level 192 completes the game, level 8 (every fourth level) exits to
				// the village, and level 5 goes on to the next level.
				if (played >= lastLevel)
					OnCompletedGame(endedLevel);
				else if (played % 4 == 0)
					OnExitLevel(endedLevel);
				else
					OnNextLevel(endedLevel);
			});
			// one frame for the dialog's rows and HandRunManager to start and show the deck's scores
			yield return null;
			HandRunManager stars = levelEndDialog.GetComponentInChildren<HandRunManager>();
			// Level 12 gives day 11 / 8 = 1 and part 11 % 8 / 4 + 1 = 1. Level 16 gives day 1 and
			// part 7 / 4 + 1 = 2. These match the day and part that PlayerData keys its stars by.
			int day = (played - 1) / 8, part = (played - 1) % 8 / 4 + 1;
			// Only the last level of a part (every fourth level) awards stars. Other levels hide
			// the star UI.
			if (played % 4 == 0)
				stars.ManageStars(day, part);
			else
				stars.HideUI(day, part);
		}
	}
}
