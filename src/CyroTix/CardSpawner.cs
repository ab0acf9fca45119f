// A card's place in a level prefab: answers onRegisterCards, works out which places cover it
// (their colliders overlap and they are nearer: smaller z) and creates its Card from cardPrefab.
using System.Collections.Generic;
using UnityEngine;

namespace CyroTix {
	public class CardSpawner : MonoBehaviour {
		public Card cardPrefab;
		// a fixed card, or no_card to take one from the deal
		public CardData.Cards keCardID = CardData.Cards.no_card;
		public bool key;
		public bool ice;
		public bool padlock;
		public bool locked;
		public bool doubled;

		List<CardSpawner> coveredBy = new List<CardSpawner>();
		Card card;

		void onRegisterCards(List<CardSpawner> spawners) {
			spawners.Add(this);
		}

		public void BuildIntersections(List<CardSpawner> spawners) {
			coveredBy.Clear();
			foreach(CardSpawner other in spawners) {
				if(other.transform.position.z < transform.position.z && other.collider.bounds.Intersects(collider.bounds)) {
					coveredBy.Add(other);
				}
			}
		}

		public Card CreateCard(CardSet set) {
			card = Instantiate(cardPrefab) as Card;
			card.transform.parent = transform;
			card.transform.localPosition = Vector3.zero;
			card.transform.localRotation = Quaternion.identity;
			card.transform.localScale = Vector3.one;
			card.Create();
			card.keCardID = key ? CardData.Cards.card_key : keCardID;
			card.key = key;
			card.ice = ice;
			card.padlock = padlock;
			card.locked = locked;
			card.doubled = doubled;
			card.IsFacing = false;
			card.m_Alive = true;
			card.updateSprite();
			set.Cards.Add(card);
			return card;
		}

		public void ConnectDependencies() {
			foreach(CardSpawner other in coveredBy) {
				card.coveredBy.Add(other.card);
			}
		}
	}
}
