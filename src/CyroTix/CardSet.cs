// The cards of a level's layout, with their states for undo.
using System.Collections.Generic;

namespace CyroTix {
	public class CardSet {
		public List<Card> Cards = new List<Card>();

		public List<Card.CardState> GetCurrentStates() {
			return Cards.ConvertAll(card => card.GetCurrentState());
		}

		public void RestoreStates(List<Card.CardState> states) {
			foreach(Card.CardState state in states) {
				Card.RestoreState(state);
			}
		}
	}
}
