// The player's rules: powerup unlocks and charges, level stats, stars, events once, building purchases
// and the EventManager's handlers. HudPowerups and the character dialog live in the Game scene.
using System.Collections.Generic;
using System.Linq;
using CyroTix;
using UnityEngine;
using Xunit;

public class RulesPlayerTests : GameTest {
	/// <summary>
	/// Returns the current text of the character's message label; the tests compare it after
	/// actions that make the character speak.
	/// </summary>
	string Said() {
		return GameObject.Find("Game/Character/Message/Text").GetComponent<UILabel>().text;
	}

	[Fact]
	public void PowerupsUnlockAtTheHighestPurchasedBuildingLevel() {
		// Each assert expects a power's unlock level to be the highest owned level of one
		// building: for example, elfHouses1 and elfHouses2 give the joker level 2. Owning paths3
		// does not give peek.
		PlayerData user = NewPlayer(1, "elfHouses1", "elfHouses2", "bakery3", "santaHouse1", "sweetShop4", "reindeerBarn2", "snowFamily1", "paths3");
		Assert.Equal(2, HudPowerups.JokerUnlockLevel());
		Assert.Equal(3, HudPowerups.ClearTopCardsUnlockLevel());
		Assert.Equal(1, HudPowerups.TurnToFaceUnlockLevel());
		Assert.Equal(4, HudPowerups.IncreasedGoldUnlockLevel());
		Assert.Equal(2, HudPowerups.ReducedRunUnlockLevel());
		Assert.Equal(1, HudPowerups.CardBackgroundUnlockLevel());
		Assert.False(HudPowerups.GetPeekCard());
		// The building is added straight to the profile's list with no refresh, and GetPeekCard is
		// expected to see it.
		user.buildings.Add("paths4");
		Assert.True(HudPowerups.GetPeekCard());
	}

	[Fact]
	public void PowerupChargesResetFromUnlocksAreUsedStoredAndReloaded() {
		PlayerData user = NewPlayer(1, "mainTree1", "mainTree2", "elfHouses1", "bakery1", "workshop2");
		// The charges are set from the owned buildings: two undos from the two mainTree levels,
		// one joker and one clear-top-cards charge, and no turn-to-face charge without a building
		// for it.
		HudPowerups.ResetHudPowerups();
		Assert.Equal(2, HudPowerups.GetUndoRemaining());
		Assert.Equal(1, HudPowerups.GetJokerRemaining());
		Assert.Equal(1, HudPowerups.GetClearTopCardsRemaining());
		Assert.Equal(0, HudPowerups.GetTurnToFaceRemaining());
		Assert.Equal(2, user.GetHUDPowers()[(int)PlayerData.HUDBonusLevels.keUndo].bonusLevel);
		// workshop2: four collectable cards of different values, in order
		IList<CardData.Cards> cards = HudPowerups.GetCollectedCards();
		// CardNo gives each collectable card's value; the four values must all differ and be in
		// ascending order.
		List<int> values = cards.Select(CardData.CardNo).ToList();
		Assert.Equal(4, values.Distinct().Count());
		Assert.Equal(values.OrderBy(v => v), values);
		Assert.Equal(cards, user.cards);

		// using a power changes only the level's charges until they are stored
		HudPowerups.ConsumePowerupUndo();
		HudPowerups.ConsumeCollectableCard(cards[0]);
		Assert.Equal(1, HudPowerups.GetUndoRemaining());
		// Using a charge changes only the level's count, so the profile keeps 2 until
		// StoreHUDPowerups writes back 1. The consumed card also leaves user.cards then.
		Assert.Equal(2, user.GetHUDPowers()[(int)PlayerData.HUDBonusLevels.keUndo].chargeLevel);
		HudPowerups.StoreHUDPowerups();
		Assert.Equal(1, user.GetHUDPowers()[(int)PlayerData.HUDBonusLevels.keUndo].chargeLevel);
		Assert.Equal(3, user.cards.Count);

		HudPowerups.ConsumePowerupUndo();
		HudPowerups.ConsumePowerupJoker();
		// Reloading drops the uses made after the last store, so the undo, the joker and the cards
		// return to their stored values of 1, 1 and 3.
		HudPowerups.ReloadHUDPowerups();
		Assert.Equal(1, HudPowerups.GetUndoRemaining());
		Assert.Equal(1, HudPowerups.GetJokerRemaining());
		Assert.Equal(3, HudPowerups.GetCollectedCards().Count);
	}

	[Fact]
	public void LevelStatsBankDeckGoldUntilTheDeckIsRestarted() {
		PlayerData user = new PlayerData();
		user.SetCurrentLevel(5);
		// The deck coins add up the second argument of each call, 20 + 10 = 30.
		user.SetLevelStats(7, 20, 0, 140);
		user.SetLevelStats(3, 10, 4, 6);
		Assert.Equal(30, user.GetDeckCoins());

		// restarting the deck: the highest level and the coins stay, the deck's scores go
		user.SetCurrentLevel(5);
		user.ClearLevelStats();
		// The highest level stays 7 even though the current level was set back to 5, and the 30
		// coins are kept.
		Assert.Equal(7, user.GetHighestLevel());
		Assert.Equal(30, user.GetCoins());
		Assert.Equal(0, user.GetDeckCoins());
		Assert.DoesNotContain(user.DeckScores, s => s.set);
	}

	[Fact]
	public void StarsKeepTheBestPerPartAndADayNeedsBothParts() {
		PlayerData user = new PlayerData();
		// A second, lower score of 3 does not replace the 4 already saved for day 0, part 1.
		user.SaveLevelStars(0, 1, 4);
		user.SaveLevelStars(0, 1, 3);
		Assert.Equal(4, user.GetCompletedSetNumber(0, 1));
		Assert.True(user.IsFullyCompletedSet(0, 1));
		Assert.False(user.IsFullyCompletedSet(0, 2));
		// Day 0 counts as complete only once its second part also has a full score.
		Assert.False(user.IsFullyCompletedDay(0));
		user.SaveLevelStars(0, 2, 3);
		Assert.True(user.IsFullyCompletedDay(0));
		Assert.False(user.IsFullyCompletedSet(1, 1));
		user.SaveLevelStars(1, 1, 2);
		// Three stars complete a part but two do not, so day 1, part 1 stays incomplete.
		Assert.False(user.IsFullyCompletedSet(1, 1));
	}

	[Fact]
	public void BuildingsNeedCoinsAndRequirementsAndAPurchasePaysRecordsAndTellsTheEventManager() {
		PlayerData user = NewPlayer(1);
		// From 100 coins, the tree costs 40, leaving 60, and the snow family costs the remaining
		// 60.
		user.coins = 100;
		NewBuildings buildings = Databases.instance.buildingsDatabase;
		buildingData tree = buildings.GetBuilding("mainTree1"), snow = buildings.GetBuilding("snowFamily1"), sweets = buildings.GetBuilding("sweetShop1");

		Assert.True(buildings.CanAfford(snow));
		// The snow family is affordable but its requirements are not met, so buying it fails until
		// the tree is owned.
		Assert.False(buildings.HasDependencies(snow));
		Assert.False(buildings.PurchaseBuilding(snow));
		Assert.True(buildings.PurchaseBuilding(tree));
		Assert.Equal(60, user.GetCoins());
		Assert.True(buildings.IsPurchased(tree));
		Assert.StartsWith("Well done!", Said());
		Assert.Contains("mainTree1", PlayerManager.Load().CurrentUser.buildings);
		// A building that is already owned cannot be bought again.
		Assert.False(buildings.PurchaseBuilding(tree));

		Assert.True(buildings.HasDependencies(sweets));
		Assert.False(buildings.CanAfford(sweets));
		Assert.False(buildings.CanPurchase(sweets));
		Assert.False(buildings.PurchaseBuilding(sweets));
		Assert.True(buildings.PurchaseBuilding(snow));
		Assert.Equal(0, user.GetCoins());
		Assert.StartsWith("Awesome", Said());
		Assert.Equal(new[] { "mainTree1", "snowFamily1" }, user.buildings);

		List<buildingData> unlocked = buildings.GetUnlocked();
		// The unlocked list leaves out the purchased tree but keeps the sweet shop, which cannot
		// be afforded.
		Assert.Equal(38, unlocked.Count);
		Assert.DoesNotContain(tree, unlocked);
		Assert.Contains(sweets, unlocked);
	}

	// the first visit shows the intro once; level 5 without the tree asks for it first; level 9 tells of the card pictures once
	[Fact]
	public void MetaEnterShowsEachMessageWhenItsTimeComes() {
		PlayerData user = NewPlayer(5);
		// The events are cleared so that each one-time message can show again.
		user.events.Clear();
		GameController game = GameObject.Find("Game").GetComponent<GameController>();
		Run("wait 3");
		Assert.Contains("Christmas Tree!", Said());
		user.buildings.Add("mainTree1");
		EventManager.OnMetaEnter(null, game);
		Run("wait 3");
		Assert.StartsWith("Welcome to Lapland", Said());
		user.SetCurrentLevel(9);
		EventManager.OnMetaEnter(null, game);
		Run("wait 3");
		Assert.Contains("new pictures for your cards", Said());
		// The label is blanked so that an empty text afterwards proves no message was repeated.
		// The events list holds ShowUnlockCards only once.
		GameObject.Find("Game/Character/Message/Text").GetComponent<UILabel>().text = "";
		EventManager.OnMetaEnter(null, game);
		Run("wait 3");
		Assert.Equal("", Said());
		Assert.Single(user.events, "ShowUnlockCards");
	}
}
