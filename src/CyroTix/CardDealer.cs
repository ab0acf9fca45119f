// Deals a level's cards: packs of 52 shuffled with System.Random(seed), so a seed always gives the same deck
// (and the first cards do not depend on how many are dealt); the cards fixed in the set are left out of the first pack.
using System.Collections.Generic;

namespace CyroTix {
	public static class CardDealer {
		public static List<CardData.Cards> DealCards(CardSet set, int seedCardCount, int finalCardCount, int seed) {
			System.Random random = new System.Random(seed);
			List<CardData.Cards> deck = new List<CardData.Cards>();
			bool firstPack = true;
			while(deck.Count < finalCardCount) {
				List<CardData.Cards> pack = new List<CardData.Cards>();
				for(CardData.Cards id = CardData.Cards.c2; id < CardData.Cards.card_joker; id++) {
					if(!firstPack || !set.Cards.Exists(card => card.keCardID == id)) pack.Add(id);
				}
				for(int i = pack.Count - 1; i > 0; i--) {
					int j = random.Next(i + 1);
					CardData.Cards swap = pack[i];
					pack[i] = pack[j];
					pack[j] = swap;
				}
				deck.AddRange(pack);
				firstPack = false;
			}
			deck.RemoveRange(finalCardCount, deck.Count - finalCardCount);
			return deck;
		}
	}
}
