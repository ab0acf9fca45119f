// A card of a level (or a collectable card, or a played joker). It shows itself with the tk2dSprite on its object
// (its face, or the chosen back while face down) and the ice/padlock/snow/holly overlay children; a dead card is inactive.
// depth: 0 when no living card covers it (on the surface), else one more than the deepest living card covering it.
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

namespace CyroTix {
	public class Card : MonoBehaviour {
		public class CardState {
			public Card card;
			public bool m_Alive;
			public bool IsFacing;
			public bool IsIce;
			public bool IsKey;
			public bool IsLocked;
			public bool IsPadlock;
			public bool IsDoubled;
			public int depth;
			public bool IsSurface;
		}

		public CardData.Cards keCardID = CardData.Cards.no_card;
		public bool m_Alive;
		public bool IsFacing;
		public bool key;
		public bool ice;
		public bool padlock;
		// snow: not free until every key is collected
		public bool locked;
		// holly: collected twice
		public bool doubled;

		public GameObject iceOverlay;
		public GameObject padlockOverlay;
		public GameObject snowOverlay;
		public GameObject hollyOverlay;

		public event System.Action<Card> OnCollected;

		internal List<Card> coveredBy = new List<Card>();
		SolitaireLevel level;
		Vector3 dest;
		Tweener wiggle;

		public bool IsKey {
			get { return key; }
		}

		public void Create() {
			dest = transform.localPosition;
		}

		public void Activate(SolitaireLevel _level) {
			level = _level;
			updateSprite();
		}

		public void SetPosition(Vector3 position) {
			transform.position = position;
		}

		public void TransitionToDest() {
			HOTween.To(transform, 1.0f, new TweenParms().Prop("localPosition", dest).Ease(EaseType.EaseOutQuad));
		}

		public void Show(float delay) {
			updateSprite();
			transform.localScale = Vector3.zero;
			HOTween.To(transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Delay(delay).Ease(EaseType.EaseOutQuad));
		}

		internal void updateSprite() {
			gameObject.SetActive(m_Alive);
			GetComponent<tk2dSprite>().SetSprite(IsFacing ? CardData.SpritenameForCardID(keCardID) : CardData.CurrentBackSprite());
			iceOverlay.SetActive(ice);
			padlockOverlay.SetActive(padlock);
			snowOverlay.SetActive(locked);
			hollyOverlay.SetActive(doubled);
		}

		int depth() {
			int d = 0;
			foreach(Card cover in coveredBy) {
				if(cover.m_Alive) d = Mathf.Max(d, cover.depth() + 1);
			}
			return d;
		}

		public CardState GetCurrentState() {
			int d = depth();
			return new CardState() {
				card = this, m_Alive = m_Alive, IsFacing = IsFacing, IsIce = ice, IsKey = key,
				IsLocked = locked, IsPadlock = padlock, IsDoubled = doubled, depth = d, IsSurface = d == 0
			};
		}

		public static void RestoreState(CardState state) {
			Card card = state.card;
			card.m_Alive = state.m_Alive;
			card.IsFacing = state.IsFacing;
			card.ice = state.IsIce;
			card.key = state.IsKey;
			card.locked = state.IsLocked;
			card.padlock = state.IsPadlock;
			card.doubled = state.IsDoubled;
			card.updateSprite();
		}

		// surface cards turn face up; padlocks open once all ice is collected, snow clears once all keys are
		public void DoUpdate(SolitaireLevel _level) {
			if(!m_Alive) return;
			bool changed = false;
			if(!IsFacing && !coveredBy.Exists(cover => cover.m_Alive)) {
				IsFacing = true;
				changed = true;
			}
			if(padlock && _level.AllIceCollected) {
				padlock = false;
				changed = true;
				_level.PlayPadlockParticles(transform.position, true);
			}
			if(locked && _level.AllKeysCollected) {
				locked = false;
				changed = true;
				_level.PlaySnowParticles(transform.position, true);
			}
			if(changed) updateSprite();
		}

		public void Wiggle() {
			if(wiggle != null) wiggle.Kill();
			transform.localRotation = Quaternion.identity;
			wiggle = HOTween.To(transform, 0.1f, new TweenParms().Prop("localRotation", Quaternion.Euler(0, 0, 6)).Loops(2, LoopType.Yoyo));
		}

		public void TriggerParticles() {
			if(doubled) level.PlayHollyParticles(transform.position, true);
			else if(ice) level.PlayIceParticles(transform.position, true);
			else if(key) level.PlayPadlockParticles(transform.position, true);
		}

		void OnClick() {
			if(level == null || !level.isPlaying || !level.cData.AttemptCardCollect(this)) return;
			if(OnCollected != null) OnCollected(this);
			collect();
		}

		// the played card flies to the top card and becomes it (a key is only collected); a holly card loses its holly first
		void collect() {
			TriggerParticles();
			level.CreateCollectedCard(this, true, true);
			if(!key) level.cData.CollectCard(this);
			if(level.cData.m_CollectableCards.Contains(this)) HudPowerups.ConsumeCollectableCard(keCardID);
			if(doubled) doubled = false;
			else m_Alive = false;
			updateSprite();
		}

		// the joker: played whatever the top card is
		public void ForceCollect() {
			collect();
			Destroy(gameObject);
		}

		// taken off the table without playing it: it falls away
		public void LevelEndCollect() {
			if(!m_Alive) return;
			level.CreateCollectedCard(this, false, false);
			m_Alive = false;
			updateSprite();
		}
	}
}
