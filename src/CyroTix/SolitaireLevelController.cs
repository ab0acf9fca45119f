/*
 * The Solitaire Level Controller is the main management script for the game
 * It controls the way the levels are loaded and the game flow. It is the interface
 * between the UI, the databases and the current level instance.
 * Accordingly, the Solitaire Level Controller needs to be referenced by all interface buttons
 * in order to carry out their functions.
 */
using UnityEngine;
using CyroTix;

namespace CyroTix
{
	// the level controller class
	public class SolitaireLevelController : MonoBehaviour 
	{
		// delegate type for restarting a session
		public delegate void dOnRestart ();
		public event dOnRestart OnRestart;

		// Unity assigned prefabs
		public Card cardPrefab;
		public IngameUI UserInterface;
		// Unity assigned objects
		[SerializeField]
		private TopCard topCard;
		[SerializeField]
		private DeckManager deckManager;
		[SerializeField]
		private ParticleEffectRunner pSnow;
		[SerializeField]
		private ParticleEffectRunner pIce;
		[SerializeField]
		private ParticleEffectRunner pHolly;
		[SerializeField]
		private ParticleEffectRunner pPadlock;
		[SerializeField]
		private Transform effectTarget;

		private bool isPaused = false;

		// accessor to database
		public SolitaireLevelSet levels {
			// Resolves the Databases object on every access, so each read repeats the scene search
			// below.
			get { return databases.GetComponent<SolitaireLevelSet>(); }
		}
		// accessor to database
		public Databases databases {
			// Searches the scene by name on every call. A scene without an object named
			// "Databases" fails here with a null reference.
			get { return GameObject.Find ("Databases").GetComponent<Databases>(); }
		}

		// current level in play
		public SolitaireLevel m_IngameLevel {
			get;
			protected set;
		}

		// the current player gold count
		public int GoldCount {
			get {
				if(m_IngameLevel != null) {
					return m_IngameLevel.cData.goldCollected;
				}
				return 0;
			}
		}
		public int DeckCount {
			get {
				if(m_IngameLevel != null) {
					return m_IngameLevel.cData.DeckCount;
				}
				return 0;
			}
		}
		// add a number to the gold (or replayedGoldCollected if replaying) total
		public void AddBonusGold(int gold)
		{
			// Requires a level in play. During a replay the gold goes to the replay counter, which
			// is the one the replay score reads.
			if (!m_IngameLevel.isReplaying) m_IngameLevel.cData.goldCollected += gold;
			else m_IngameLevel.cData.replayedGoldCollected += gold;
		}

		public void UpdateLevelBack() {
			m_IngameLevel.BroadcastMessage ("updateSprite");
		}

		// start a new level from database
		public void StartLevel(GameCardRun cardRun, System.Action withToast)
		{
			// Only one level instance exists at a time, so the previous one is destroyed before
			// the next is created.
			if(m_IngameLevel != null) {
				DestroyObject(m_IngameLevel.gameObject);
				m_IngameLevel = null;
			}

			m_IngameLevel = levels.CreateCurrentLevel ();
			// Restart and quit detach this handler before ending the level, so only a real
			// completion stores stats.
			m_IngameLevel.OnLevelEnd += OnLevelComplete;
			m_IngameLevel.gameObject.SetActive(true);

			bool showAdvent = false;
			PlayerData playerData = databases.playerManager.CurrentUser;
			// Levels form blocks of 8. For example, level 9 gives (9-1)/8 = 1, which shows the
			// advent view when the advent level is above 1.
			if ((playerData.GetCurrentLevel () - 1) / 8 < playerData.GetAdventLevel ()) {
				showAdvent = true;
			}
			else if(playerData.GetHighestLevel() % 8 > 4 && playerData.GetCurrentLevel () % 8 < 5) {
					showAdvent = true;
			}
			UserInterface.setLevel (m_IngameLevel, cardRun, showAdvent);
			// prepare the level, attach the card deck and start it
			m_IngameLevel.PrepareLevel(UserInterface.CardDeckPosition.position, topCard, deckManager, cardRun, pSnow, pIce, pPadlock, pHolly, effectTarget, showAdvent);
			// Started only after PrepareLevel has attached the deck, top card and effects.
			m_IngameLevel.StartLevel(this, withToast);
		}

		// Undo command interface button reference
		public void OnUndoPressed()
		{
			if(m_IngameLevel != null) {
				m_IngameLevel.DoUndo();
			}
		}
		public void OnPowerupJokerPressed() {
			if (m_IngameLevel != null) {
				m_IngameLevel.DoUseJokerCard(this, UserInterface.jokerPowerupButton);
			}
		}
		public void OnPowerupClearTopCards() {
			if (m_IngameLevel != null) {
				m_IngameLevel.DoClearTopCards();
			}
		}
		public void OnTurnToFaceCards() {
			if (m_IngameLevel != null) {
				m_IngameLevel.DoTurnToFaceCards();
			}
		}


		// restart the current level
		private void DoRestartLevel()
		{
			if(m_IngameLevel != null) {
				// Detached first so a restart does not count as a completed level.
				m_IngameLevel.OnLevelEnd -= OnLevelComplete;
				m_IngameLevel.StartRestart(this, () => {
					// The level is destroyed only after both the restart animation and the UI quit
					// sequence finish. OnRestart fires after that.
					UserInterface.QuitUISequence(() => {
						if(m_IngameLevel != null) {
							DestroyObject(m_IngameLevel.gameObject);
							m_IngameLevel = null;
						}
						if(OnRestart != null) 
						{
							Debug.Log ("Restarting this MOFO");
							OnRestart();
						}
					});
				});
			}

		}

		// Restart button from in-game interface
		public void OnRestartLevelPressed()
		{
			SoundManager.PlaySFX ("undo");
			UserInterface.ShowOKCancelDialog("Are you sure you wish to restart the current level?", () => {
				DoRestartLevel();
				OnHideIngameMenu ();
			}, null);
		}

		// trigger showing level quit modal
		private void DoQuitLevel()
		{
			if(m_IngameLevel != null) {
				m_IngameLevel.OnLevelEnd -= OnLevelComplete;
				// Swaps the end handler so a quit ends in OnLevelQuit and no stats are stored.
				m_IngameLevel.OnLevelEnd += OnLevelQuit;
				m_IngameLevel.StartQuit (this, () => {
					UserInterface.ShowLevelQuit();
				});
			}
		}
		// Quit button from in-game interface
		public void OnQuitLevelPressed()
		{
			SoundManager.PlaySFX ("undo");
			UserInterface.ShowOKCancelDialog("Are you sure you wish to quit the current level?", () => {
				DoQuitLevel();
				OnHideIngameMenu ();
			}, null);
		}

		// Settings button interface reference
		public void OnShowSettingsMenu()
		{
			SoundManager.PlaySFX ("undo");
			UserInterface.ShowSettingsMenu ();
		}
		
		// Settings back button interface reference
		public void OnHideSettingsMenu()
		{
			UserInterface.HideSettingsMenu ();
		}
		
		// Pause button interface reference
		public void OnShowIngameMenu()
		{
			// Pausing needs a level that is playing. The pause sets both flags and freezes
			// Time.timeScale, and Update stops driving the level.
			if(m_IngameLevel == null || !m_IngameLevel.isPlaying) return;
			isPaused = true;
			if(m_IngameLevel != null) m_IngameLevel.isPaused = true;
			Time.timeScale = 0;
			UserInterface.ShowIngameMenu ();
			SoundManager.PlaySFX ("undo");
		}
		public void OnInGameMenuOK() {
			SoundManager.PlaySFX("undo");
			OnHideIngameMenu();
		}
		
		// Back button from pause menu
		public void OnHideIngameMenu()
		{
			isPaused = false;
			if(m_IngameLevel != null) m_IngameLevel.isPaused = false;
			// The restart and quit confirmations also call this, so time is always unfrozen after
			// either action.
			Time.timeScale = 1;
			UserInterface.HideIngameMenu ();
		}
		
		// Exit back to map button from pause menu
		public void OnExitGame()
		{
			// Clears the pause before destroying the level, so time is not left frozen on the map.
			isPaused = false;
			if(m_IngameLevel != null) m_IngameLevel.isPaused = false;
			Time.timeScale = 1;
			if(m_IngameLevel != null) {
				UnityEngine.Object.Destroy(m_IngameLevel.gameObject);
				m_IngameLevel = null;
			}
		}

		public void OnLevelRestart(bool perfect) {
		}
		public void OnLevelQuit(SolitaireLevelModel data) {
		}

		public void OnLevelComplete(SolitaireLevelModel cData)
		{
			SoundManager.PlaySFX ("levelComplete");
			PlayerData playerData = databases.playerManager.CurrentUser;
			int level = playerData.GetCurrentLevel ();
			// Stats and powerups are stored before the end animation starts.
			playerData.SetLevelStats(cData.longestRun, cData.goldCollected, cData.cardsRemain, cData.score);
			HudPowerups.StoreHUDPowerups();
			EventManager.OnLevelComplete (null, this);

			m_IngameLevel.EndLevel (this, cData, () => {
				UserInterface.ShowLevelEnd(m_IngameLevel);
			});
			AudioClip song = SoundManager.Load ("09 CS_TBL - Level CompleteShort");
			// Captured before the jingle plays, so the previous music can resume after it with a
			// slower 2 s crossfade.
			SoundConnection sc = SoundManager.GetCurrentSoundConnection ();
			 
			SoundManager.SetCrossDuration (0.3F);
			SoundManager.Play (song, false, () => { 
				SoundManager.SetCrossDuration (2.0F);
				SoundManager.PlayConnection (sc);
			});
		}

		// update level instance each frame
		void Update()
		{
			if(m_IngameLevel != null && !isPaused)
			m_IngameLevel.DoUpdate ();
		}
	}
}
