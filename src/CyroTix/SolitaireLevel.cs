/*
 * Runs one solitaire level. PrepareLevel picks a seed, gathers card spawners from child objects,
 * and builds the SolitaireLevelModel that holds the cards and the deck. StartLevel's coroutine
 * plays the intro; when the level is ready it marks the level as playing and deals the first deck
 * card. After that, DoUpdate, onNextCard, CreateCollectedCard and the power-up methods act on the
 * model and run animations through the top card, the deck manager and the turnover prefab.
 * OnLevelEnd fires when a draw finds the deck empty or no table card is alive. The restart, quit
 * and end coroutines each wait for the model's EndSequence before calling back.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace CyroTix{
	
	public class SolitaireLevel : MonoBehaviour{

		public int deployedCardsCount = 0;

		public event dLevelEnd		OnLevelEnd;
		public event dLevelEnd		OnNextCard;
		public event dLevelEnd		OnUserpowerup;
		
		[SerializeField]
		private ParticleEffectRunner particleEffectSnow;		
		[SerializeField]
		private ParticleEffectRunner particleEffectIce;
		[SerializeField]
		private ParticleEffectRunner particleEffectHolly;
		[SerializeField]
		private ParticleEffectRunner particleEffectPadlock;
		[SerializeField]
		private Transform effectTarget;

		[SerializeField]
		private TopCard m_topCard;
		[SerializeField]
		private CollectedCard collectedCard;
		[SerializeField]
		private GameObject turnoverCard;
		
		public int cardsInDeckRequired = 0;
		public CardData.Cards FirstDeckCard;

		/// <summary>
		/// When PrepareLevel is generating seeds, seedCardCount is passed as both card counts to
		/// BuildLevel.
		/// </summary>
		public int cardCount = 52;
		public int seedCardCount = 52;

		public SolitaireLevelModel cData{get; protected set;}
		[SerializeField]
		private DeckManager deckManager;
		
		bool _isPlaying = false;
		public bool isPaused = false;
		public bool isReplaying = false;
		/// <summary>
		/// False while paused, so every action that checks isPlaying is ignored during a pause.
		/// </summary>
		public bool isPlaying {
			get {
				return _isPlaying && isPaused == false;
			}
		}
		
		// update the status of particles
		public void PlaySnowParticles(Vector3 pos,bool inWorldSpace) {
			// Each effect call clones the prefab under effectTarget and starts it at pos; nothing
			// happens when no prefab is assigned.
			if(particleEffectSnow != null) {
				ParticleEffectRunner pSystem = Instantiate(particleEffectSnow) as ParticleEffectRunner;
				pSystem.transform.parent = effectTarget;
				if(pSystem != null) {
					pSystem.Init(pos,inWorldSpace);
				}
			}
		}
		
		public void PlayIceParticles(Vector3 pos,bool inWorldSpace) {
			if(particleEffectIce != null) {
				ParticleEffectRunner pSystem = Instantiate(particleEffectIce) as ParticleEffectRunner;
				pSystem.transform.parent = effectTarget;
				if(pSystem != null) {
					pSystem.Init(pos,inWorldSpace);
				}
			}
		}
		
		public void PlayHollyParticles(Vector3 pos,bool inWorldSpace) {
			if(particleEffectHolly != null) {
				ParticleEffectRunner pSystem = Instantiate(particleEffectHolly) as ParticleEffectRunner;
				pSystem.transform.parent = effectTarget;
				if(pSystem != null) {
					pSystem.Init(pos,inWorldSpace);
				}
			}
		}
		
		public void PlayPadlockParticles(Vector3 pos,bool inWorldSpace) {
			if(particleEffectPadlock != null) {
				ParticleEffectRunner pSystem = Instantiate(particleEffectPadlock) as ParticleEffectRunner;
				pSystem.transform.parent = effectTarget;
				if(pSystem != null) {
					pSystem.Init(pos,inWorldSpace);
				}
			}
		}
		
		private void wiggleValidMoves() {
			
			if(isPlaying == false) {
				//if we are playing back a replay then don't update
				return;
			}
			
			// Only cards that are free and also a valid move on the current top card wiggle.
			foreach( Card cCard in cData.m_CardSet.Cards) {
				if( cData.isFree(cCard) && cData.validMove(cCard)) {
					cCard.Wiggle();
				}
			}
		}
		
		public void onNextCard(bool doWiggle) {
			
			if(isPlaying == false) {
				return;
			}

			// On an empty deck the level ends instead of drawing. Play stops and the event fires
			// only when an OnLevelEnd listener is attached.
			if(cData.DeckCount <= 0) {
				if(OnLevelEnd != null) {
					_isPlaying = false;
					cData.OnLevelEnd();
					OnLevelEnd(cData);
				}
				return;
			}
			
			if(doWiggle == true) {
				wiggleValidMoves();

				if(OnNextCard != null) {
					OnNextCard(cData);
				}
			}
			
			// Saves the state before the draw, so an undo can put this card back on the deck.
			cData.StoreLevelState();
			
			GameObject turnObject = Instantiate(turnoverCard) as GameObject;
			DeckCardTurnover dCard = turnObject.GetComponentInChildren<DeckCardTurnover>();
			CardData.Cards nextCardID = cData.selectNextCard();
			
			// The top card learns which card is coming before the flip starts. The listener added
			// after DoDeckToTop still runs, because it fires only when the tween ends.
			m_topCard.SetInboundDeckCard(nextCardID);
			dCard.DoDeckToTop(nextCardID);
			dCard.onReachedTarget += delegate(CardData.Cards cardID) {
				m_topCard.DeckCardReachedTarget(cardID);
			};
			
			deckManager.ResetSpyCard();
			// The deck count is read after selectNextCard, so the back sprites fade down to the
			// count that remains.
			deckManager.SetCardCount( cData.DeckCount,true);
			SoundManager.PlaySFX("cardDeal");

			turnObject.transform.parent = this.transform;
		}
		
		public void PrepareLevel(Vector3 cardDeckPosition, TopCard topCard, DeckManager _deckManager, GameCardRun cardRun, ParticleEffectRunner pSnow, ParticleEffectRunner pIce, ParticleEffectRunner pPadlock, ParticleEffectRunner pHolly, Transform _effectTarget, bool _isReplaying, int seed = -1, bool isSeedGenerating = false){
			
			isReplaying = _isReplaying;

			// A seed of -1 picks a random entry from the JSON int array at Resources "Seeds/Seed_"
			// plus the level name. Any failure to load or parse falls back to a seed taken from
			// the current time.
			if(seed == -1) {
				//get random
				string path= "Seeds/Seed_" + this.name;
				try {
					JArray n = JArray.Parse(Resources.Load(path, typeof(TextAsset)).ToString());
					int index = UnityEngine.Random.Range(0, n.Count);
					seed = n[index].Value<int>();
				}
				catch {
					Debug.LogError("Seed file is missing, will use random !!! Level: " + path);
					seed = new System.Random((int)System.DateTime.UtcNow.Ticks).Next();
				}
			}		
			
			//this does the setup for a level
			//definitely needs a topcard as that's the way to mutate the deck
			this.effectTarget = _effectTarget;
			this.m_topCard = topCard;
			this.deckManager = _deckManager;
			particleEffectSnow = pSnow;
			particleEffectIce = pIce;
			particleEffectHolly = pHolly;
			particleEffectPadlock = pPadlock;
			List<CardSpawner> spawners = new List<CardSpawner>();
			
			// Child objects that handle onRegisterCards add their spawners to the list; this must
			// happen before BuildLevel uses it.
			BroadcastMessage("onRegisterCards",spawners,SendMessageOptions.DontRequireReceiver);
			
			cData = new SolitaireLevelModel(m_topCard,cardRun,_isReplaying);
			cData.BuildLevel(spawners,cardDeckPosition, seedCardCount, isSeedGenerating ? seedCardCount : cardCount, seed);
			
			// c2 is treated as "no forced first card", so only other values are placed on top of
			// the deck.
			if(FirstDeckCard != CardData.Cards.c2){
				cData.SetTopOfDeck(FirstDeckCard);
			}
		}
		
		private IEnumerator startRestartSequence(SolitaireLevelController controller,Action onComplete) {
			
			// Clearing _isPlaying first stops input and updates while EndSequence runs.
			_isPlaying = false;
			//stop the current model, work out if we need to wait
			yield return StartCoroutine(cData.EndSequence(this,controller));
			
			if(onComplete != null) {
				onComplete();
			}
			
			yield return null;
		}
		
		public void StartRestart(SolitaireLevelController controller,Action onComplete) {
			StartCoroutine(startRestartSequence(controller,onComplete));
		}

		private IEnumerator startQuitSequence(SolitaireLevelController controller,Action onComplete) {
			
			_isPlaying = false;
			//stop the current model, work out if we need to wait
			yield return StartCoroutine(cData.EndSequence(this,controller));
			
			if(onComplete != null) {
				onComplete();
			}
			
			yield return null;
		}

		public void StartQuit(SolitaireLevelController controller,Action onComplete) {
			StartCoroutine(startQuitSequence(controller,onComplete));
		}

		public IEnumerator startLevelSequence(SolitaireLevelController controller, Action withToast){
			
			yield return new WaitForSeconds(1.0f);
			
			//play a sound
			SoundManager.PlaySFX("levelStart");
			
			yield return StartCoroutine(cData.IntroSequence(this,controller));
			// The level starts playing only inside this callback. onNextCard(false) deals the
			// first card without wiggling or raising OnNextCard.
			EventManager.OnLevelReadyToStart(delegate() {
				_isPlaying = true;
				onNextCard(false);
				
				LabelToastCreator.sSpawnToast("Go!",3.0f,0.0f);
	
				if(withToast != null) {
					withToast();
				}
			}, controller);
			
			yield return null;
		}
		
		public void StartLevel(SolitaireLevelController controller, Action withToast) {
			StartCoroutine(startLevelSequence(controller,withToast));
		}

		public delegate void dLevelEnd(SolitaireLevelModel data);
		
		public IEnumerator endLevelSequence(SolitaireLevelController controller,SolitaireLevelModel data, Action onComplete) {
			
			// Adds a one-second pause before the end sequence when cards are left.
			if(data.cardsRemain != 0) {
				yield return new WaitForSeconds(1.0f);
			}
			
			yield return StartCoroutine(cData.EndSequence(this,controller));
			
			//tell the game controller we are done
			
			if(onComplete != null) {
				onComplete();
			}
			
			yield return null;
		}
		
		public void EndLevel(SolitaireLevelController controller,SolitaireLevelModel data,Action onComplete) {
			StartCoroutine(endLevelSequence(controller,data,onComplete));
		}
		
		/// <summary>
		/// The collected copy always flies toward the top card's position. Only when landOnDeck
		/// holds does the top card get to catch it; otherwise it falls through.
		/// </summary>
		internal void CreateCollectedCard(Card original , bool landOnDeck, bool useParticles  ){
			
			SoundManager.PlaySFX("cardClick");
			CollectedCard newCollectedCard = Instantiate(collectedCard) as CollectedCard;
			newCollectedCard.Activate(original, m_topCard.transform.position, useParticles);
			
			// A key card never lands, whatever the caller asked for.
			if( original.IsKey ) {
				//keys no longer fall onto the deck, they are just purely collected
				landOnDeck = false;
			}
			
			if(landOnDeck) {
				m_topCard.SetInboundCard(original);
				
				// The top card's reply decides whether the flying copy is destroyed or keeps
				// falling.
				newCollectedCard.onReachedTarget += delegate(Card card) {
					return m_topCard.CardReachedTarget(card);
				};
			}
			else {
				newCollectedCard.fallThrough = true;
			}
		}
		
		public void ShowEndCard(){
			if(cData != null) {
				// The end highlight is asked for only when the deck is empty, or when no model
				// exists yet.
				if(cData.DeckCount != 0) {
					return;
				}
			}
			
			deckManager.ShowEndCard();
		}
		
		public void ShowSpyCard(){
			
			if(isPlaying == false) {
				return;
			}
			
			if(cData.DeckCount == 0) {
				return;
			}
			
			if(HudPowerups.GetPeekCard() == false) {
				return;
			}
			
			deckManager.ShowTopCard( cData.GetTopCard() );
		}
		
		public void DoUndo() {
			
			if(isPlaying == false) {
				return;
			}
			
			// Needs an UndoCount of at least 2 before a state can be restored.
			if(cData.UndoCount <= 1) {
				return;
			}
			
			if(HudPowerups.GetUndoRemaining() <= 0){
				return;
			}
			
			// OnUserpowerup is raised before the charge is used, which is the same order in each
			// power-up.
			if(OnUserpowerup != null) {
				OnUserpowerup(cData);
			}
			HudPowerups.ConsumePowerupUndo();
			SoundManager.PlaySFX("undo");
			
			// If restoring changed the deck count, the card on top goes back to the deck with a
			// turnover flip. The back sprites are updated without a fade once the flip ends.
			int oldDeck = cData.DeckCount;
			cData.RestoreLevelState();
			//we has saved off the current topcard
			//pull the card back off the top
			//slide it back onto the deck
			if(cData.DeckCount != oldDeck){
				GameObject turnObject = Instantiate(turnoverCard) as GameObject;
				DeckCardTurnover dCard = turnObject.GetComponentInChildren<DeckCardTurnover>();
				dCard.DoTopToDeck( m_topCard.keCardID );
				dCard.onReachedTarget += delegate(CardData.Cards card) {
					deckManager.SetCardCount(cData.DeckCount,false);
				};
			}
		}
		
		public void DoClearTopCards() {
			
			if(isPlaying == false) {
				return;
			}
			
			if(HudPowerups.GetClearTopCardsRemaining() <= 0){
				return;
			}
			
			if(OnUserpowerup != null) {
				OnUserpowerup(cData);
			}
			HudPowerups.ConsumePowerupClearTop();
			// A charge is spent and the state saved even when no card is free.
			cData.StoreLevelState();
			SoundManager.PlaySFX("powerup02");
			
			foreach(Card cCard in cData.m_CardSet.Cards) {
				
				if(cData.isFree(cCard)){
					
					Card.CardState state = cCard.GetCurrentState();
					
					//get the cards with effects.
					if(state.IsDoubled == true){
						//create collected cards with the current effect
						cCard.TriggerParticles();
						state.IsDoubled = false;
						CreateCollectedCard(cCard,false,false);
						Card.RestoreState(state);
					}
					else if(state.IsIce == true) {
						cCard.TriggerParticles();
						cData.CollectIce();
						cCard.LevelEndCollect();
					}
					else if(state.IsKey){
						cCard.TriggerParticles();
						cData.CollectKey();
						cCard.LevelEndCollect();
					}
					else {
						cCard.LevelEndCollect();
					}
				}
			}
		}
		
		public void DoUseJokerCard(SolitaireLevelController controller,Transform origin) {			
			if(isPlaying == false) {
				return;
			}
			
			if(HudPowerups.GetJokerRemaining() <= 0){
				return;
			}
			
			if(OnUserpowerup != null) {
				OnUserpowerup(cData);
			}
			HudPowerups.ConsumePowerupJoker();
			
			//get the location
			Card cCard = Instantiate(controller.cardPrefab) as Card;
			cCard.transform.position = origin.position;
			
			cCard.Create();
			cCard.locked = false;
			cCard.doubled = false;
			cCard.IsFacing = true;
			cCard.m_Alive = true;
			cCard.ice = false;
			cCard.padlock = false;
			cCard.keCardID = CardData.Cards.card_joker;
			cCard.Activate(this);
			cCard.ForceCollect();
			SoundManager.PlaySFX("powerup01");
		}
		
		public void DoTurnToFaceCards() {			
			if(isPlaying == false) {
				return;
			}
			
			if(HudPowerups.GetTurnToFaceRemaining() <= 0){
				return;
			}
			
			if(OnUserpowerup != null) {
				OnUserpowerup(cData);
			}
			
			// Only face-down cards at depth 1 with no ice, lock or padlock turn over. The state is
			// saved once, before the first change, and a charge is spent only if at least one card
			// turned.
			bool hasWorked = false;
			SoundManager.PlaySFX("powerup03");
			for( int i = 0; i < cData.m_CardSet.Cards.Count; ++i )
			{
				Card cCard = cData.m_CardSet.Cards[i];
				Card.CardState state = cCard.GetCurrentState();
				if(state.IsFacing == true) {
					//ignore face up cards
				}
				else if( state.depth != 1 ) {
					//ignore cards that are under others
				}
				else if( state.IsIce == true ) {
					//ignore ice cards
				}
				else if( state.IsLocked == true){
					//ignore rainbow cards
				}
				else if( state.IsPadlock == true){
					//ignore locke cards 
				}
				else {
					
					if(hasWorked == false) {
						cData.StoreLevelState();
					}
					
					//set all cards are facing cards.
					hasWorked = true;
					state.IsFacing = true;
					Card.RestoreState(state);
				}
			}
			if (hasWorked) {
				HudPowerups.ConsumePowerupTurnToFace();
			}
		}
		
		public bool AllIceCollected {
			get{
				return cData.AllIceCollected;
			}
		}
		
		public bool AllKeysCollected {
			get{
				return cData.AllKeysCollected;
			}
		}
		
		public void DoUpdate() {
			if(isPlaying == false) {
				return;
			}
			
			// Collectable cards are updated but do not count; the level ends when no card in the
			// main set is still alive.
			bool isCardsActive = false;	//means no more cards are there to be moved!
			for( int i = 0; i < cData.m_CollectableCards.Count; ++i )
			{
				Card cCard = cData.m_CollectableCards[i];
				cCard.DoUpdate(this);
			}
			
			for( int i = 0; i < cData.m_CardSet.Cards.Count; ++i )
			{
				Card cCard = cData.m_CardSet.Cards[i];
				cCard.DoUpdate(this);
				if(cCard.m_Alive ==true){
					isCardsActive = true;
				}
			}
			
			if(isCardsActive == false) {
				//end of game!
				if(OnLevelEnd != null) {
					_isPlaying = false;
					cData.OnLevelEnd();
					OnLevelEnd(cData);
				}
			}
		}
	}
}
