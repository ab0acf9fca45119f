/*
 * Reads the building list from the Buildings text resource once, when constructed. It then answers
 * questions about it for whichever profile is the PlayerManager's current user at the time of each
 * call. A purchase first needs CanPurchase: not yet owned, every required name owned, and enough
 * coins. It then deducts the price, records the building's name, saves all profiles and raises
 * EventManager.OnBuildingPurchased.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

// The village's buildings (Resources/Buildings.json) and the current user's purchases of them.
public class NewBuildings {
	private List<buildingData> m_Buildings;
	private PlayerManager m_Players;

	public NewBuildings(PlayerManager players) {
		m_Players = players;
		m_Buildings = JsonConvert.DeserializeObject<List<buildingData>>(Resources.Load<TextAsset>("Buildings").text);
	}

	private PlayerData User {
		get { return m_Players.CurrentUser; }
	}

	public buildingData GetBuilding(string name) {
		return m_Buildings.Find(b => b.name == name);
	}

	public bool IsPurchased(buildingData building) {
		return User.buildings.Contains(building.name);
	}

	public bool HasDependencies(buildingData building) {
		return Array.TrueForAll(building.requires, r => User.buildings.Contains(r));
	}

	public bool CanAfford(buildingData building) {
		return User.GetCoins() >= building.price;
	}

	public bool CanPurchase(buildingData building) {
		return !IsPurchased(building) && HasDependencies(building) && CanAfford(building);
	}

	public bool PurchaseBuilding(buildingData building) {
		if (!CanPurchase(building))
			return false;
		User.coins -= building.price;
		User.buildings.Add(building.name);
		m_Players.Save(false);
		EventManager.OnBuildingPurchased(building);
		return true;
	}

	public List<buildingData> GetUnlocked() {
		// Returns every building the current user has not bought, whether or not its requirements
		// and price are met yet.
		return m_Buildings.FindAll(b => !IsPurchased(b));
	}
}
