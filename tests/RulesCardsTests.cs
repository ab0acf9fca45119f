// The card rules a level rests on: moves, free cards, ice and padlocks, keys and snow, holly, undo, the dealer, runs.
// A level is played in the Game scene as GameController starts it; the dealer is checked as the tools prepare a level.
using System.Collections.Generic;
using System.Linq;
using CyroTix;
using UnityEngine;
using Xunit;
using C = CyroTix.CardData.Cards;

public class RulesCardsTests : GameTest {
	SolitaireLevel level;
	TopCard top;

	// levels 3, 6 and 13 (IcePadlock, Holly, KeysSnow) start once their help is closed
	void Play(int number, params string[] buildings) {
		NewPlayer(number, buildings);
		Run("frames 1");
		GameController game = GameObject.Find("Game").GetComponent<GameController>();
		game.StartCoroutine(game.StartCurrentLevel(false));
		Run("wait 5");
		if (number == 3 || number == 6 || number == 13) Run("click Game/Character/Message/OK", "wait 1");
		level = GameObject.Find("Game/Level").GetComponent<SolitaireLevelController>().m_IngameLevel;
		top = GameObject.Find("Game/InGame/Screen/TopCard").GetComponent<TopCard>();
		Assert.True(level.isPlaying);
	}

	// peak 0..2; card 0 the apex .. 6-9 the bottom (surface) row
	Card Spot(int peak, int card) {
		return level.transform.GetChild(peak).GetChild(card).GetChild(0).GetComponent<Card>();
	}

	// a click on the card as the player makes it; a joker is valid on any top card, so it reaches the other rules
	void Click(Card card, C asId = C.no_card) {
		if (asId != C.no_card) card.keCardID = asId;
		card.gameObject.SendMessage("OnClick");
		Run("frames 1");
	}

	[Fact]
	public void ValidMovesAreOneUpOrDownWithAceBetweenTwoAndKingAndJokersAlways() {
		Play(2);
		var cases = new (C top, C card, bool valid)[] {
			(C.c9, C.d10, true), (C.c9, C.h8, true), (C.hA, C.c2, true), (C.hA, C.sK, true), (C.d2, C.cA, true),
			(C.card_joker, C.c5, true), (C.c9, C.card_joker, true),
			(C.c9, C.s7, false), (C.c9, C.d9, false), (C.cK, C.c2, false), (C.hA, C.hQ, false)
		};
		for (int i = 0; i < cases.Length; i++) {
			// Eleven cases, four to a peak on bottom cards 6..9, so each case clicks a fresh card.
			// For example, i = 5 gives peak 1, card 7 and i = 10 gives peak 2, card 8.
			Card card = Spot(i / 4, 6 + i % 4);
			top.SetTopCardId(cases[i].top);
			Click(card, cases[i].card);
			// A valid move collects the card; an invalid one leaves it in play.
			Assert.True(cases[i].valid == !card.m_Alive, cases[i].top + " then " + cases[i].card);
			// Only a valid move puts the clicked card on top; a refused one keeps the old top
			// card.
			Assert.Equal(cases[i].valid ? cases[i].card : cases[i].top, top.keCardID);
		}
	}

	[Fact]
	public void IceIsCountedDownAndPadlocksOpenOnlyOnceNoIceIsLeft() {
		Play(3);
		Card[] ice = { Spot(0, 6), Spot(1, 9), Spot(2, 7) };
		Card padlock = Spot(1, 4);
		// uncover the padlocked card: it is on the surface but still not free
		foreach (int i in new[] { 6, 7, 8 }) Spot(1, i).m_Alive = false;
		Assert.True(padlock.GetCurrentState().IsSurface);
		// A joker passes the move rule, so the card staying alive shows that the padlock alone
		// blocks it.
		Click(padlock, C.card_joker);
		Assert.True(padlock.m_Alive);

		Click(ice[0], C.card_joker);
		Click(ice[1], C.card_joker);
		Assert.False(ice[0].m_Alive || ice[1].m_Alive);
		Assert.False(level.AllIceCollected);
		// With one ice card left, the padlocks on peaks 0 and 1 still hold.
		Assert.True(padlock.padlock && Spot(0, 4).padlock);

		Click(ice[2], C.card_joker);
		Assert.True(level.AllIceCollected);
		Assert.False(padlock.padlock || Spot(0, 4).padlock || Spot(2, 4).padlock);
		Click(padlock, C.card_joker);
		Assert.False(padlock.m_Alive);
	}

	[Fact]
	public void KeysAreOnlyCollectedAndSnowClearsOnceEveryKeyIs() {
		Play(13);
		Card snowed = Spot(1, 4), covered = Spot(0, 3);
		foreach (int i in new[] { 6, 7, 8, 9 }) Spot(1, i).m_Alive = false;
		Assert.True(snowed.GetCurrentState().IsSurface);
		// Card 3 of peak 0 is still covered, so even a joker leaves it.
		Click(covered, C.card_joker);
		Assert.True(covered.m_Alive);
		// Clearing cards 6..9 of peak 1 also frees its card 3, which has no snow.
		Click(Spot(1, 3), C.card_joker);
		Assert.False(Spot(1, 3).m_Alive);
		Click(snowed, C.card_joker);
		Assert.True(snowed.m_Alive);

		// a key is valid on any top card and does not become the top card
		top.SetTopCardId(C.c9);
		// Without an id the card keeps its own, the key.
		Click(Spot(0, 9));
		Assert.False(Spot(0, 9).m_Alive);
		Assert.Equal(C.c9, top.keCardID);
		Assert.False(level.AllKeysCollected);
		Assert.True(snowed.locked);

		// The second key, on peak 2, completes the set and lifts every lock.
		Click(Spot(2, 6));
		Assert.True(level.AllKeysCollected);
		Assert.False(snowed.locked || Spot(0, 0).locked);
		Click(snowed, C.card_joker);
		Assert.False(snowed.m_Alive);
	}

	[Fact]
	public void HollyCardNeedsTwoCollections() {
		Play(6);
		Card holly = Spot(0, 7);
		Click(holly, C.card_joker);
		Assert.True(holly.m_Alive);
		// After the first collection the card is still in play and doubled stays false.
		Assert.False(holly.doubled);
		Click(holly, C.card_joker);
		Assert.False(holly.m_Alive);
	}

	// mainTree 1+2: two undos; workshop1: two collectable cards
	[Fact]
	public void UndoRestoresDeckTopCardAndCollectablesWhileChargesLast() {
		Play(1, "mainTree1", "mainTree2", "workshop1");
		SolitaireLevelModel model = level.cData;
		int deck = model.DeckCount;
		Assert.Equal(C.d4, top.keCardID);
		Assert.Equal(2, model.m_CollectableCards.Count);

		// Draws one card from the deck.
		level.onNextCard(true);
		Run("wait 1");
		Assert.Equal(deck - 1, model.DeckCount);
		Card collectable = model.m_CollectableCards[0];
		C id = collectable.keCardID;
		top.SetTopCardId(C.card_joker);
		Click(collectable);
		Assert.False(collectable.m_Alive);
		Assert.Equal(id, top.keCardID);
		// A collectable used in play leaves the HUD's collected cards until it is undone.
		Assert.DoesNotContain(id, HudPowerups.GetCollectedCards());

		level.DoUndo();
		Run("wait 1");
		Assert.True(collectable.m_Alive);
		Assert.Contains(id, HudPowerups.GetCollectedCards());
		Assert.Equal(C.card_joker, top.keCardID);
		// The first undo reverts only the click; the drawn card stays drawn.
		Assert.Equal(deck - 1, model.DeckCount);

		level.DoUndo();
		Run("wait 1");
		Assert.Equal(deck, model.DeckCount);
		Assert.Equal(C.d4, top.keCardID);
		// Both charges from mainTree1 and mainTree2 are now spent.
		Assert.Equal(0, HudPowerups.GetUndoRemaining());

		level.onNextCard(true);
		// With no charge left, the undo is ignored and the deck keeps its drawn card.
		level.DoUndo();
		Run("wait 1");
		Assert.Equal(deck - 1, model.DeckCount);
	}

	SolitaireLevel Prepared(string name, int seed) {
		SolitaireLevel prefab = ((GameObject)Resources.Load("Prefabs/Levels/" + name)).GetComponent<SolitaireLevel>();
		SolitaireLevel l = Object.Instantiate(prefab) as SolitaireLevel;
		// The last argument is the seed, so the same seed deals the same cards.
		l.PrepareLevel(Vector3.zero, null, null, new GameCardRun(), null, null, null, null, null, false, seed);
		return l;
	}

	[Fact]
	public void DealerGivesTheSameDeckForASeedAndLeavesFixedCardsOutOfTheFirstPack() {
		Restart(null);
		List<C> a = Prepared("Tutorial", 7).cData.m_CardSet.Cards.ConvertAll(c => c.keCardID);
		SolitaireLevel same = Prepared("Tutorial", 7);
		Assert.Equal(a, same.cData.m_CardSet.Cards.ConvertAll(c => c.keCardID));
		Assert.NotEqual(a, Prepared("Tutorial", 8).cData.m_CardSet.Cards.ConvertAll(c => c.keCardID));
		// 14 fixed cards, 16 dealt from the first pack: no card twice; the deck holds the rest, the level's first deck card on top
		Assert.Equal(30, a.Distinct().Count());
		// 52 − 16 = 36 cards are left in the deck.
		Assert.Equal(52 - 16, same.cData.DeckCount);
		Assert.Equal(C.d4, same.cData.GetTopCard());

		List<C> deck = CardDealer.DealCards(same.cData.m_CardSet, 52, 100, 3);
		Assert.Equal(100, deck.Count);
		Assert.Equal(deck, CardDealer.DealCards(same.cData.m_CardSet, 52, 100, 3));
		// 22 = 52 − 30. These are the first pack's cards that the level did not take, so none of
		// them repeats a level card.
		Assert.Empty(deck.Take(22).Intersect(a));
		// After them comes a whole new pack, each card once.
		Assert.Equal(52, deck.Skip(22).Take(52).Distinct().Count());
	}

	// reindeerBarn1 shortens a run to 6 cards
	[Fact]
	public void CardRunReportsPreRunStartContinueThenEndOrCancelled() {
		NewPlayer(1, "reindeerBarn1");
		GameCardRun run = new GameCardRun();
		List<string> events = new List<string>();
		run.onPreRun += (count, start, r) => events.Add("pre" + count + "/" + start);
		run.onStartRun += (count, r) => events.Add("start" + count);
		run.onRunContinue += (count, r) => events.Add("continue" + count);
		run.onEndRun += (count, r) => events.Add("end" + count);
		run.onRunCancelled += (count, r) => events.Add("cancelled" + count);
		for (int i = 0; i < 7; i++) run.AddCardToRun();
		run.EndRun();
		run.AddCardToRun();
		run.AddCardToRun();
		run.EndRun();
		// With a run length of 6, cards 1..5 report pre n/6, the 6th starts the run and the 7th
		// continues it. Ending at 7 reports end. The second run stops at 2, short of 6, and is
		// cancelled.
		Assert.Equal(new[] { "pre1/6", "pre2/6", "pre3/6", "pre4/6", "pre5/6", "start6", "continue7", "end7", "pre1/6", "pre2/6", "cancelled2" }, events);
	}
}
