// The pile the player plays on. keCardID changes at once (the rules read it); the sprite on this object
// shows it when the card flying there (a played card or the deck's next card) lands, or at once when none is on its way.
using UnityEngine;

namespace CyroTix {
	public class TopCard : MonoBehaviour {
		public CardData.Cards keCardID { get; private set; } = CardData.Cards.no_card;

		// the card on its way (a Card, or this for a deck card) and the id it brings
		object inbound;
		CardData.Cards inboundID;

		public void SetTopCardId(CardData.Cards id) {
			keCardID = id;
			if(inbound == null || inboundID != id) {
				inbound = null;
				show();
			}
		}

		public void SetInboundCard(Card card) {
			inbound = card;
			inboundID = card.keCardID;
		}

		public bool CardReachedTarget(Card card) {
			return land(card, card.keCardID);
		}

		public void SetInboundDeckCard(CardData.Cards id) {
			inbound = this;
			inboundID = id;
			keCardID = id;
		}

		public void DeckCardReachedTarget(CardData.Cards id) {
			land(this, id);
		}

		bool land(object from, CardData.Cards id) {
			if(inbound != from || inboundID != id || keCardID != id) return false;
			inbound = null;
			show();
			return true;
		}

		void show() {
			GetComponent<tk2dSprite>().SetSprite(CardData.SpritenameForCardID(keCardID));
		}
	}
}
