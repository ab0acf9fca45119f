using System;
using System.Collections;
using UnityEngine;
using CyroTix;

/// <summary>
///     Game controller manages the transition from meta to game.
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    ///     Game complete dialog.
    /// </summary>
    public LevelEndDialog completedGameDialog;
#region Ingame
    /// <summary>
    ///     The level controller.
    /// </summary>
    public SolitaireLevelController levelController;

    /// <summary>
    ///     In-game UI.
    /// </summary>
    public IngameUI ingameUI;

    /// <summary>
    ///     In-game tutorials runner.
    /// </summary>
    public TutorialRunner tutorials;
#endregion
#region Meta
    /// <summary>
    ///     Meta screen controller.
    /// </summary>
    public MetaScreenController metaController;

    /// <summary>
    ///     Level music tracks.
    /// </summary>
    public AudioClip[] levelMusic;

    /// <summary>
    ///     Music for meta screen.
    /// </summary>
    public AudioClip metaMusic;
#endregion

    /// <summary>
    ///     Game State.
    /// </summary>
    enum gameState
    {
        /// <summary>
        /// StartGame ignores input in keIntransition, since it only acts on the other two states.
        /// </summary>
        keMetaScreen,
        keIngame,
        keIntransition,
    }
    
    public ParticleSystem snowParticles;
    /// <summary>
    ///     The ok cancel.
    /// </summary>
    public OKCancelDialog okCancel;

    /// <summary>
    ///     The item bar pickable items.
    /// </summary>
    public ShopItemBar itemBar;

    /// <summary>
    ///     The card run.
    /// </summary>
    GameCardRun CardRun;

    /// <summary>
    ///     Is exiting.
    /// </summary>
    bool exiting;

    /// <summary>
    ///     State reference.
    /// </summary>
    gameState currentState;

    /// <summary>
    ///     Gets the databases.
    /// </summary>
    /// <value>The databases.</value>
    public Databases databases
    {
        get
        {
            // Looks the object up on every access; it must be active and named "Databases"
            // exactly.
            return GameObject.Find("Databases").GetComponent<Databases>();
        }
    }

    /// <summary>
    ///     On restart level pressed.
    /// </summary>
    void OnLevelRestart()
    {
        // Hide tutorial if it is.
        tutorials.HideTutorial();

        // Restart level.
        StartCoroutine(StartCurrentLevel(false));
    }

    /// <summary>
    ///     Starts the level at levelManager.CurrentLevel.
    /// </summary>
    /// <returns>The current level.</returns>
    /// <param name="useCurtains">If set to <c>true</c> use curtains.</param>
    public IEnumerator StartCurrentLevel(bool useCurtains)
    {
        // Init card run.
        CardRun = new GameCardRun();

        // Get level to generate.
        int currentLevel = databases.playerManager.CurrentUser.GetCurrentLevel();

        //Reset hud powerups and level stats if we are starting a new run at level 1. 
        if((currentLevel - 1) % 4 == 0)
        {
            HudPowerups.ResetHudPowerups();
            databases.playerManager.CurrentUser.ClearLevelStats();
            databases.playerManager.Save(false);
        }
        else
        {
            //Otherwise reinit for every level so new items get used up
            HudPowerups.ReloadHUDPowerups();
        }

        // Start game music.
        int currentLevelTrack = (currentLevel - 1) / 8 % levelMusic.Length;

        SoundManager.Play(levelMusic[currentLevelTrack], true, null);

        ingameUI.StartLevel(currentLevel, useCurtains);

        // Gives the in-game UI a second before the meta screen exits and the level starts.
        yield return new WaitForSeconds(1f);

        metaController.ExitMeta();
        levelController.StartLevel(CardRun,
		                           () =>
		   {
			// On Level ready for tutorials.
			tutorials.RunTutorial(levelController.m_IngameLevel, currentLevel);
		   }
		   );

        // transitionIntoGame sets keIngame only after this; until then the state stays
        // keIntransition.
        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    ///     Transition into game.
    /// </summary>
    /// <returns>Nothing.</returns>
    IEnumerator transitionIntoGame()
    {
        // Creates initial run and starts first level.
        yield return StartCoroutine(StartCurrentLevel(true));

        // Enter game state
        currentState = gameState.keIngame;

        yield return null;
    }

    /// <summary>
    ///     Transition into meta screen.
    /// </summary>
    /// <returns>Nothing.</returns>
    IEnumerator transitionIntoMeta()
    {
        // Meta music.
        SoundManager.Play(metaMusic, true, null);

        // Init meta screen.
        metaController.StartMeta();
        itemBar.CreateItems();

        // Hide ingame UI.
        yield return StartCoroutine(ingameUI.hideSequence());

        // Enter state.
        currentState = gameState.keMetaScreen;
		
		// Dispatch meta screen entering event for tutorials.
		EventManager.OnMetaEnter(null, this);

        // Update snow particles.
        UpdateSnowParticles();

        yield return null;
    }

    /// <summary>
    ///     Updates the snow particles.
    /// </summary>
    public void UpdateSnowParticles()
    {
        // Update emission rate based on level reached so far.
        snowParticles.emissionRate = (((databases.playerManager.CurrentUser.GetHighestLevel() - 1) / 8) + 1);
    }

    /// <summary>
    ///     Do the calendar check.
    /// </summary>
    /// <returns>The calendar check.</returns>
    IEnumerator doCalendarCheck()
    {
        yield return new WaitForSeconds(0.5f);

        metaController.ShowAdventCalendar();
        yield return null;
    }

    /// <summary>
    ///    Do calendar check if we are at a new advent day.
    /// </summary>
    public void checkCalendar()
    {
        StartCoroutine(doCalendarCheck());
    }

    /// <summary>
    ///     Do game start (Checks level)
    /// </summary>
    void doStartGame()
    {
        SoundManager.PlaySFX("undo");

        int levelprogress = databases.playerManager.CurrentUser.GetCurrentLevel()-1;
        // Level 7 gives progress 6, and 6 % 4 = 2, so this asks; level 5 gives 4 and starts
        // directly.
        if(levelprogress % 4 != 0 && levelprogress+1 !=0)
        {
            okCancel.Show("You are currently part way through a deck\n\nWould you like to restart the deck?", String.Empty, String.Empty, () => { // OK:

                int loweredprogress = databases.playerManager.CurrentUser.GetCurrentLevel()-1;
                // Rounds down to the deck start: level 7 gives 6 - 2 = 4, so the level becomes 5.
                int calcLevel = loweredprogress - loweredprogress%4;
                Debug.Log(calcLevel);
                databases.playerManager.CurrentUser.SetCurrentLevel(calcLevel+1);
                    
                currentState = gameState.keIntransition;
                StartCoroutine(transitionIntoGame());
            }, () => { // Cancel:
                // Cancel keeps the current level and starts anyway.
                currentState = gameState.keIntransition;
                StartCoroutine(transitionIntoGame());
            }
            );
        }
        else
        {
            currentState = gameState.keIntransition;
            StartCoroutine(transitionIntoGame());
		}
    }

    /// <summary>
    ///     Starts the game.
    /// </summary>
    public void StartGame()
    {
        // Do nothing if exiting.
        if (exiting)
        {
            return;
        }

        // If start button pressed.
        if (currentState == gameState.keMetaScreen)
        {
			// Dispatch awesome event manager
			EventManager.OnTryToStartLevel(()=> {
				doStartGame();
			}, this);
        }

        // If exit pressed.
        if (currentState == gameState.keIngame)
        {
            currentState = gameState.keIntransition;
            StartCoroutine(transitionIntoMeta());
        }
    }

    /// <summary>
    ///     Start next level.
    /// </summary>
    /// <param name="cLevel">Current level.</param>
    public void NextLevel(SolitaireLevel cLevel)
    {
        StartCoroutine(StartCurrentLevel(false));
    }

    /// <summary>
    ///     Quit to title.
    /// </summary>
    public void QuitToTitle()
    {
        SoundManager.PlaySFX("undo");
        UICamera.currentTouch = null;
        Curtains.TransitionTo("TitleScreen");
    }

    /// <summary>
    ///     Quit game.
    /// </summary>
    /// <param name="cLevel">Current level.</param>
    public void QuitGame(SolitaireLevel cLevel)
    {
        if (currentState == gameState.keIngame)
        {
            tutorials.HideTutorial();
            currentState = gameState.keIntransition;
            StartCoroutine(transitionIntoMeta());
        }
    }


    /// <summary>
    ///     Exits the game.
    /// </summary>
    /// <param name="cLevel">Current level.</param>
    public void ExitGame(SolitaireLevel cLevel)
    {
        if (currentState == gameState.keIngame)
        {
            tutorials.HideTutorial();
            currentState = gameState.keIntransition;
            StartCoroutine(transitionIntoMeta());
        }
    }

    /// <summary>
    ///     Run is complete.
    /// </summary>
    /// <param name="cLevel">Current level.</param>
    public void CompletedGame(SolitaireLevel cLevel)
    {
        if (currentState == gameState.keIngame)
        {
            // Returns to the meta screen only once the dialog closes.
            completedGameDialog.DoShow(() =>
            {
                ExitGame(cLevel);
            });
        }
    }

    /// <summary>
    ///     Unity start.
    /// </summary>
    void Start()
    {
        ingameUI.SetHidden();
        metaController.StartMeta();

        ingameUI.OnQuitLevel += QuitGame;
        ingameUI.OnNextLevel += NextLevel;
        ingameUI.OnExitLevel += ExitGame;
        ingameUI.OnCompletedGame += CompletedGame;
        levelController.OnRestart += OnLevelRestart;
		
		// Dispatch enter meta event for tutorials (first level fires from meta screen)
		EventManager.OnMetaEnter(null, this);
        UpdateSnowParticles();
    }

    /// <summary>
    ///     Unity update.
    /// </summary>
    void Update()
    {
    }
}
