using System;
using System.Collections.Generic;
using CyroTix;

// One player's profile: progress (levels from 1, advent door from 0, -1 before the first), coins, deck scores, stars, powers, buildings.
public class PlayerData {
	public struct HUDBonusInfo {
		public int bonusLevel;
		public int chargeLevel;
	}

	public enum HUDBonusLevels {
		keJoker,
		keTopClear,
		keUndo,
		keTurnToFace,
	}

	public struct LevelStats {
		public bool set;
		public int gold;
		public int score;
		public int longestRun;
		public int cardsRemaining;
	}

	public string Name;
	public bool IsTimed;
	public int level = 1;
	public int highestLevel = 1;
	public int adventLevel = -1;
	public int coins;
	public int deckCoins;
	public int CardBack;
	public LevelStats[] DeckScores = new LevelStats[4];
	public HUDBonusInfo[] hudPowers = new HUDBonusInfo[4];
	public List<CardData.Cards> cards = new List<CardData.Cards>();
	// stars won per day and part (1 morning, 2 evening), keyed day * 2 + part
	public Dictionary<int, int> stars = new Dictionary<int, int>();
	public List<string> events = new List<string>();
	public List<string> buildings = new List<string>();

	public int GetCurrentLevel() {
		return level;
	}

	public void SetCurrentLevel(int newLevel) {
		level = newLevel;
		highestLevel = Math.Max(highestLevel, level);
	}

	public int GetHighestLevel() {
		return highestLevel;
	}

	public int GetAdventLevel() {
		return adventLevel;
	}

	public void SetAdventLevel(int door) {
		adventLevel = door;
	}

	public int GetCoins() {
		return coins;
	}

	public int GetDeckCoins() {
		return deckCoins;
	}

	public HUDBonusInfo[] GetHUDPowers() {
		return hudPowers;
	}

	public void SetHUDPowers(HUDBonusInfo[] powers) {
		hudPowers = powers;
	}

	// Records the finished level in its deck slot, banks its gold and moves to the next level.
	public void SetLevelStats(int longestRun, int gold, int cardsRemain, int score) {
		DeckScores[(level - 1) % 4] = new LevelStats { set = true, gold = gold, score = score, longestRun = longestRun, cardsRemaining = cardsRemain };
		coins += gold;
		deckCoins += gold;
		SetCurrentLevel(level + 1);
	}

	public void ClearLevelStats() {
		DeckScores = new LevelStats[4];
		deckCoins = 0;
	}

	// True only the first time it is asked for that event.
	public bool EventOnce(string eventName) {
		if (events.Contains(eventName))
			return false;
		events.Add(eventName);
		return true;
	}

	public void SaveLevelStars(int day, int part, int count) {
		stars[day * 2 + part] = Math.Max(count, GetCompletedSetNumber(day, part));
	}

	public int GetCompletedSetNumber(int day, int part) {
		int count;
		stars.TryGetValue(day * 2 + part, out count);
		return count;
	}

	public bool IsFullyCompletedSet(int day, int part) {
		return GetCompletedSetNumber(day, part) >= 3;
	}

	public bool IsFullyCompletedDay(int day) {
		return IsFullyCompletedSet(day, 1) && IsFullyCompletedSet(day, 2);
	}
}
