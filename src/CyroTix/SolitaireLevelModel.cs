/*
 * Solitaire Level Model script holds the level state's data.
 * Specifically this model holds all of the Card object states, CardDeck values,
 * collected (good) card values etc...
 * Other scripts can reference this model to check the state of the level.
 * Level state can be saved and restored through this model instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CyroTix;

namespace CyroTix
{
	// solitaire level model
	public class SolitaireLevelModel
	{
		// this objects holds a card shuffle's state
		private class LevelState
		{
			/// <summary>
			/// Snapshots of the collected cards shown in the HUD.
			/// </summary>
			public List<Card.CardState> collectableCards;
			// states of all the cards in the card set
			public List<Card.CardState> cards;
			// the card deck (unshuffled)
			public List<CardData.Cards> deck;
			// a top card unshuffled
			public CardData.Cards topCard;
			// this number of ices remain in game
			public int m_IceRemainCount;
			// this number of keys remain in game
			public int m_KeyRemainCount;
		};

		// a list containing all states since level start (for undo)
		private List<LevelState> m_PreviousStates;
		// list containing the card deck
		private List<CardData.Cards> m_CardDeck;
		// list containing the good cards collected during the level
		public List<Card> m_CollectableCards;
		// the top good card object
		private TopCard m_topCard;
		// get the number of stored undo states
		public int UndoCount
		{
			get { return m_PreviousStates.Count; }
		}
		// get the current deck count of cards
		public int DeckCount
		{
			get { return m_CardDeck.Count; }
		}
		// each initial level begins with a number of ice left
		private int m_IceRemainCount;
		// each initial level begins with a number of keys left
		private int m_KeyRemainCount;


		private GameCardRun currentCardRun;
		public int longestRun = 0;
		public int goldCollected = 0;
		public int replayedGoldCollected = 0;
		private bool isReplayingLevel;

		// level card set (holds all cards in play)
		public CardSet m_CardSet
		{
			get;
			protected set;
		}

		public SolitaireLevelModel(TopCard topCard, GameCardRun cardRun, bool isReplaying)
		{
			isReplayingLevel = isReplaying;
			m_CardDeck = new List<CardData.Cards>();
			
			m_CardSet = new CardSet();
			m_topCard = topCard;
			currentCardRun = cardRun;
			// Both the end and pre-run events keep longestRun at the largest count seen.
			currentCardRun.onEndRun += (int count, GameCardRun run) => {
				longestRun = count > longestRun ? count : longestRun;
			};
			currentCardRun.onPreRun += (int count, int startCount, GameCardRun run) => {
				longestRun = count > longestRun ? count : longestRun;
			};
			m_PreviousStates = new List<LevelState>();
			m_CollectableCards = new List<Card>();
		}


		/// <summary>
		/// Besides taking the snapshot, this pushes the ids of live collected cards to HudPowerups.
		/// </summary>
		private List<Card.CardState> GetCollectableCardState() {
			List<Card.CardState> retCards = new List<Card.CardState> ();
			List<CardData.Cards> collectedCardIDs = new List<CardData.Cards> ();
			foreach(Card card in m_CollectableCards) {
				retCards.Add(card.GetCurrentState());
				if(card.m_Alive) collectedCardIDs.Add(card.keCardID);
			}
			HudPowerups.SetCollectableCards (collectedCardIDs);
			return retCards;
		}

		private void SetCollectableCards(List<Card.CardState> cards) {
			List<CardData.Cards> collectedCardIDs = new List<CardData.Cards> ();
			foreach(Card.CardState cardState in cards) {
				Card.RestoreState(cardState);
				if(cardState.m_Alive) collectedCardIDs.Add(cardState.card.keCardID);
			}
			HudPowerups.SetCollectableCards (collectedCardIDs);
		}

		// store the current model state (locally in this model only)
		// this needs to be called prior to any state changes, since
		// it is the restore point when a level undo is called
		private LevelState getState()
		{
			// The deck is copied, so later draws do not alter this snapshot.
			return new LevelState () {
				collectableCards = GetCollectableCardState(),
				cards = m_CardSet.GetCurrentStates (),
				deck = new List<CardData.Cards>(m_CardDeck),
				topCard = m_topCard.keCardID,
				m_IceRemainCount = this.m_IceRemainCount,
				m_KeyRemainCount = this.m_KeyRemainCount
			};
		}
		// restore a given level state (assuming there is a state, see StoreLevelState
		private void RestoreState(LevelState newState)
		{
			SetCollectableCards(newState.collectableCards);
			m_CardSet.RestoreStates (newState.cards);
			// Copied again so the live deck never shares a list with a snapshot.
			m_CardDeck = new List<CardData.Cards> (newState.deck);
			m_topCard.SetTopCardId (newState.topCard);
			m_IceRemainCount = newState.m_IceRemainCount;
			m_KeyRemainCount = newState.m_KeyRemainCount;
		}
		
		// Public function: Store the level state and attach it to level state history
		// means that this state can be restored to once called (once this function is called
		// the level state history object is bigger and popped once undo is called)
		public void StoreLevelState()
		{
			// Must be called before a move changes anything. Each call adds one undo step.
			m_PreviousStates.Add (getState ());
		}

		// public function: Restore level to the last snapshot of states (revert)
		public void RestoreLevelState()
		{
			// With an empty history, undo does nothing.
			if (m_PreviousStates.Count == 0) {
				return;
			}
			var lastState = m_PreviousStates.Last();
			m_PreviousStates.Remove (lastState);
			RestoreState (lastState);
		}

		// Count the number of cards remaining in play
		public int cardsRemain
		{
			get {
				int ret = 0;
				foreach(var card in m_CardSet.Cards) {
					if(card.m_Alive) ret++;
				}
				return ret;
			}

		}

		// special level score value
		public int score
		{
			get {
				if (!isReplayingLevel) {
					// +1 keeps a cleared board (0 cards left) from dividing by zero. Integer
					// division truncates: run 6, gold 20, 3 cards left gives 120/4 = 30.
					return longestRun * goldCollected / (1 + cardsRemain);
				}
				return longestRun * replayedGoldCollected / (1 + cardsRemain);
			}
		}

		// collect and become the new top card
		public void CollectCard(Card cCard)
		{
			setTopCard (cCard.keCardID);
		}

		//
		// collect an ice obj, which reduces the ice count by 1
		//
		public void CollectIce()
		{
			m_IceRemainCount--;
		}

		// collect a key, which reduces the key count by 1
		public void CollectKey()
		{
			m_KeyRemainCount--;
		}
		// get the flag to see whether all ice has been collected
		public bool AllIceCollected
		{
			get {
				int remain = 0;
				foreach(var card in m_CardSet.Cards) {
					// Counts live iced cards on the board instead of using m_IceRemainCount.
					if(card.m_Alive && card.ice) remain++;
				}
				return remain == 0;
			}
		}
		// get the flag to see whether all keys have been collected
		public bool AllKeysCollected
		{
			get {
				return m_KeyRemainCount == 0;
			}
		}

		// Top card change (used by undo)
		public void SetTopOfDeck(CardData.Cards nTop)
		{
			// Requires a non-empty deck.
			m_CardDeck [0] = nTop;
		}

		// Build the card level from cards (database) and card number data
		public void BuildLevel(List<CardSpawner> spawners, Vector3 deckPosition, int seedCardCount, int finalCardCount, int seed)
		{
			// connect the cards together
			foreach(var spawner in spawners) {
				// Order matters: intersections are built first, then every card is created, and
				// dependencies are linked only once all cards exist.
				spawner.BuildIntersections(spawners);
			}
			
			// Create the card cards
			foreach(CardSpawner spawner in spawners) {
				var card = spawner.CreateCard (m_CardSet);
				card.SetPosition(deckPosition);
			}
			
			// connect card parents together
			foreach(var spawner in spawners) {
				spawner.ConnectDependencies();
			}
			
			// generate the random card deck
			m_CardDeck = CardDealer.DealCards (m_CardSet, seedCardCount, finalCardCount, seed);
			
			// deal deck cards to cards without an id and update counters for ice and keys
			foreach(var card in m_CardSet.Cards) {
				// Key cards get no deck card. The dealt deck must hold one card for each
				// unassigned non-key card, or the index throws. The counters add to their current
				// values, so this assumes a fresh model.
				if(card.keCardID == CardData.Cards.no_card && !card.key) {
					card.keCardID = m_CardDeck[0];
					m_CardDeck.RemoveAt(0);
				}
				
				if(card.key) m_KeyRemainCount++;
				if(card.ice) m_IceRemainCount++;
			}
			
		}

		private Card createCollectableCard(CardData.Cards cardId, SolitaireLevel level, Card cardPrefab, Transform parent) {
			GameObject newCardRoot = new GameObject ();
			
			newCardRoot.transform.parent = parent;
			newCardRoot.transform.position = Vector3.zero;
			newCardRoot.transform.localScale = Vector3.one;
			newCardRoot.transform.rotation = Quaternion.identity;

			newCardRoot.AddMissingComponent<CollectableCardPositioner>();

			Card collectableCard = MonoBehaviour.Instantiate (cardPrefab) as Card;
			collectableCard.transform.parent = newCardRoot.transform;
			collectableCard.transform.localPosition = new Vector3(0, 0.17308937f, 0);
			collectableCard.transform.localScale = Vector3.one;
			collectableCard.transform.rotation = Quaternion.identity;
			
			collectableCard.Create ();
			collectableCard.locked = false;
			collectableCard.doubled = false;
			collectableCard.ice = false;
			collectableCard.padlock = false;
			collectableCard.IsFacing = true;
			collectableCard.m_Alive = true;
			collectableCard.keCardID = cardId;

			collectableCard.Activate (level);
			collectableCard.Show (0);
			
			return collectableCard;
		}



		// test if a card is alive, on the surface and neither locked nor padlocked
		internal bool isFree(Card card)
		{
			// A card is free only when it is alive, on the surface, not padlocked and not locked.
			var state = card.GetCurrentState ();
			if (!state.m_Alive) {
				return false;
			}
			if (!state.IsSurface) {
				return false;
			}
			if (state.IsPadlock) {
				return false;
			}
			if (state.IsLocked) {
				return false;
			}
			return true;
		}
		
		// test if a valid move is possible with this card
		internal bool validMove(Card card)
		{
			// jokers will be valid
			if (m_topCard.keCardID == CardData.Cards.card_joker)
				return true;			
			if (card.keCardID == CardData.Cards.card_joker)
				return true;			

			int nCurrentCard = CardData.CardNo (m_topCard.keCardID);
			int nCollectCard = CardData.CardNo (card.keCardID);

			// A move is valid when the ranks differ by exactly 1. 14 and 2 also count as adjacent:
			// for example, 14 against 2 gives 12, which is treated as 1.
			int nValidDist = Mathf.Abs (nCurrentCard - nCollectCard);
			if ((nCurrentCard == 14 && nCollectCard == 2) || 
				(nCurrentCard == 2 && nCollectCard == 14)) {
				nValidDist = 1;
			}

			if (nValidDist != 1)
				return false;
			return true;
		}
		/// <summary>
		/// Unlike the overload above, a joker as the given top card does not make every move valid.
		/// </summary>
		internal bool validMove(Card card, CardData.Cards topCardID) {
			if (card.keCardID == CardData.Cards.card_joker)
				return true;
			
			int nCurrentCard = CardData.CardNo (topCardID);
			int nCollectCard = CardData.CardNo (card.keCardID);
			
			int nValidDist = Mathf.Abs (nCurrentCard - nCollectCard);
			if ((nCurrentCard == 14 && nCollectCard == 2) || 
			    (nCurrentCard == 2 && nCollectCard == 14)) {
				nValidDist = 1;
			}
			
			if (nValidDist != 1)
				return false;
			
			return true;
		}

		/// <summary>
		/// A trial collect. It takes no snapshot and adds no run or gold, but it still decrements
		/// the key and ice counters.
		/// </summary>
		public bool FakeAttemptCardCollect(Card card, CardData.Cards topCardID) {
			if(!isFree(card))
				return false;
			
			// keys are always valid, test for them here
			if(card.key) {
				CollectKey ();
				return true;
			}
			
			// test card is next in run
			if(!validMove (card, topCardID))
				return false;
			
			if (card.ice) {
				CollectIce();
			}
			
			return true;
		}

		// attempt a card collection transition, if ok move card to level model top card, play sounds etc..
		internal bool AttemptCardCollect(Card card)
		{
			// card not free
			if(!isFree(card))
				return false;

			// keys are always valid, test for them here
			if(card.key) {
				// Keys skip the rank test. The snapshot comes before any counter changes, so undo
				// restores them.
				StoreLevelState();
				currentCardRun.AddCardToRun();
				if (!isReplayingLevel) goldCollected ++;
				else replayedGoldCollected ++;
				CollectKey ();
				return true;
			}

			// test card is next in run
			if(!validMove (card))
				return false;

			// The snapshot is taken only after the move is validated, so rejected moves add no
			// undo step.
			StoreLevelState();
			if (card.ice) {
				CollectIce();
			}

			currentCardRun.AddCardToRun();
			if (!isReplayingLevel) goldCollected ++;
			else replayedGoldCollected ++;

			return true;
		}
		
		// level ending sequence for animations
		public IEnumerator EndSequence(SolitaireLevel level, SolitaireLevelController controller) {
			// collect the collectables

			foreach(Card cCard in m_CollectableCards) {
				// Dead collectables are skipped, but every field card below is collected.
				if(!cCard.m_Alive) continue;
				cCard.LevelEndCollect ();
				yield return new WaitForSeconds (0.05F);
			}
			yield return new WaitForSeconds (0.5f);

			
			// collect the field cards
			foreach(Card cCard in m_CardSet.Cards) {
				cCard.LevelEndCollect();
				yield return new WaitForSeconds (0.05F);
			}
	
			yield return null;
		}
		
		// level start sequence and animations
		public IEnumerator IntroSequence(SolitaireLevel level, SolitaireLevelController controller) {
			foreach(var cCard in m_CardSet.Cards) {
				cCard.TransitionToDest();
			}
			
			// Waits until the cards reach their places before activating them.
			yield return new WaitForSeconds (1.5f);
			
			foreach(var cCard in m_CardSet.Cards) {
				cCard.Activate (level);
			}



			GameObject nCollectableRoot = new GameObject();
			nCollectableRoot.transform.position = controller.UserInterface.collectableCardRoot.position;
			nCollectableRoot.transform.localScale = Vector3.one;
			nCollectableRoot.transform.rotation = Quaternion.identity;
			nCollectableRoot.transform.parent = level.transform;

			// Collectable cards are rebuilt from the ids HudPowerups holds.
			foreach(CardData.Cards cardId in HudPowerups.GetCollectedCards()) {
				m_CollectableCards.Add(createCollectableCard(cardId, level, controller.cardPrefab, nCollectableRoot.transform));
			}
		}

		// select the next bottom card and return it's card id
		public CardData.Cards selectNextCard()
		{
			// With an empty deck, this returns no_card and the run continues.
			if (m_CardDeck.Count == 0)
				return CardData.Cards.no_card;
			var nextCard = m_CardDeck [0];
			m_CardDeck.RemoveAt (0);
			// Drawing from the deck ends the current run.
			currentCardRun.EndRun ();
			return nextCard;
		}

		// get the current card deck's top most card
		public CardData.Cards GetTopCard()
		{
			if (m_CardDeck.Count == 0)
				return CardData.Cards.no_card;
			return m_CardDeck [0];
		}

		// level is finished, store the run for gold collection amount
		public void OnLevelEnd() {
			currentCardRun.EndRun ();
		}

		// sets the top collected card title etc..
		private void setTopCard(CardData.Cards newCard)
		{
			// remain on top card, assign new followers
			m_topCard.SetTopCardId (newCard);
		}
	}
}
