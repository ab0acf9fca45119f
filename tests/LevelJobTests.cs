// Levels and the in-game settings, played through the host's Game scene as a player plays them.
// Level 1 (Tutorial) deals fixed cards: first deck card d4; s5-s8 PeakA Card 6-9, s9 h8 c7 d6 PeakB Card 6-9, h5 c4 d3 h2 PeakC, sA PeakA Card 3.
using CyroTix;
using UnityEngine;
using Xunit;

public class LevelJobTests : GameTest {
	const string S = "Game/InGame/Screen/";
	PlayerData user;

	SolitaireLevel Level { get { return GameObject.Find("Game/Level").GetComponent<SolitaireLevelController>().m_IngameLevel; } }

	// a player who has had the intro, at `level` of the current deck, with these buildings
	void Player(int level, params string[] buildings) {
		user = NewPlayer(level, buildings);
		Run("wait 1");
	}

	// Play from the village; part way through a deck, go on with it
	void Play() {
		Run("click Game/Village/Play", "wait 1");
		if (Show("Game/Dialog").Contains("part way")) Run("click Game/Dialog/No");
		Run("wait 6");
	}

	void Click(params string[] cards) {
		foreach (string card in cards) Run("click \"" + card + "/Card(Clone)\"", "wait 0.2");
		Run("wait 1");
	}

	bool Present(string card) {
		return GameObject.Find(card + "/Card(Clone)") != null;
	}

	void EmptyDeck() {
		for (int i = 0; i < 60 && Level.isPlaying; i++) Run("click " + S + "Deck", "wait 0.5");
		Run("wait 5");
	}

	[Fact]
	public void MatchingCardsGoOnTopRunsPayGoldAndAnEmptyDeckEndsTheLevelWithItsStats() {
		Player(1);
		Play();
		Assert.Contains("TopCard [sprite d4]", Show(S + "TopCard"));
		Assert.Contains("Count [label '35']", Show(S + "Deck"));
		Click("PeakB/Card 6");
		Assert.Contains("TopCard [sprite d4]", Show(S + "TopCard"));
		Assert.True(Present("PeakB/Card 6"));

		// s5 s6 s7 s8 s9 h8 c7: seven in a row start a run
		Click("PeakA/Card 6", "PeakA/Card 7", "PeakA/Card 8", "PeakA/Card 9", "PeakB/Card 6", "PeakB/Card 7", "PeakB/Card 8");
		Assert.False(Present("PeakA/Card 6") || Present("PeakB/Card 8"));
		Assert.Contains("TopCard [sprite c7]", Show(S + "TopCard"));
		Assert.Contains("Fill [sprite runMeter]\n", Show(S + "RunMeter"));
		Assert.Contains("'Run!'", Show(S + "Toasts"));
		Assert.Contains("Gold [label '7']", Show(S + "Gold"));
		// d6 goes on with the run: its gold and a bonus
		Click("PeakB/Card 9");
		Assert.Contains("Gold [label '9']", Show(S + "Gold"));
		Assert.Contains("'+1 gold'", Show(S + "Toasts"));

		CardData.Cards next = Level.cData.GetTopCard();
		Run("click " + S + "Deck", "wait 1");
		Assert.Contains("TopCard [sprite " + next + "]", Show(S + "TopCard"));
		Assert.Contains("Count [label '34']", Show(S + "Deck"));
		Assert.Contains("'Run of 8!'", Show(S + "Toasts"));

		EmptyDeck();
		Assert.Contains("Row1/Gold [label '9']", Show(S + "LevelEnd"));
		Assert.Equal(new PlayerData.LevelStats { set = true, gold = 9, longestRun = 8, cardsRemaining = 22, score = 8 * 9 / 23 }, user.DeckScores[0]);
		Assert.Equal(9, user.GetCoins());
		Assert.Equal(2, user.GetCurrentLevel());
	}

	// mainTree1: an undo; elfHouses1, bakery1, santaHouse1: a joker, a clear top, a turn to face
	[Fact]
	public void UndoAndPowerupsWorkWhileTheirChargesLast() {
		Player(1, "mainTree1", "elfHouses1", "bakery1", "santaHouse1");
		Play();
		Click("PeakA/Card 6");
		Assert.Contains("Undo/Count [label '1']", Show(S + "Undo"));
		Run("click " + S + "Undo", "wait 1");
		Assert.Contains("TopCard [sprite d4]", Show(S + "TopCard"));
		Assert.True(Present("PeakA/Card 6"));
		Assert.Contains("Undo/Count [label '0']", Show(S + "Undo"));
		Click("PeakA/Card 6");
		Run("click " + S + "Undo", "wait 1");
		Assert.Contains("TopCard [sprite s5]", Show(S + "TopCard"));

		Run("click " + S + "Joker", "wait 2");
		Assert.Contains("TopCard [sprite card_joker]", Show(S + "TopCard"));
		Assert.Contains("Joker/Count [label '0']", Show(S + "Joker"));

		// the row under the bottom one turns face up
		Assert.Contains("Card 4/Card(Clone) [sprite card_back0]", Show("PeakB"));
		Run("click " + S + "TurnToFace", "wait 1");
		Assert.DoesNotContain("Card 4/Card(Clone) [sprite card_back0]", Show("PeakB"));
		Assert.Contains("TurnToFace/Count [label '0']", Show(S + "TurnToFace"));

		Run("click " + S + "ClearTop", "wait 2");
		Assert.False(Present("PeakA/Card 7") || Present("PeakB/Card 9") || Present("PeakC/Card 6"));
		Assert.Contains("ClearTop/Count [label '0']", Show(S + "ClearTop"));
	}

	// levels 1 and 2 already played: the deck's scores, Next, back to the village after the 4th level, quit
	[Fact]
	public void LevelEndShowsTheDeckThenNextLevelThenTheVillageAndQuitAsksFirst() {
		Player(1, "mainTree1");
		user.SetLevelStats(5, 12, 3, 15);
		user.SetLevelStats(6, 14, 2, 28);
		Play();
		Run("click Game/Character/Message/OK", "wait 1");
		Assert.Contains("Level [label '3/4']", Show(S + "Level"));
		EmptyDeck();
		string end = Show(S + "LevelEnd");
		Assert.Contains("Row1/Gold [label '12']", end);
		Assert.Contains("Row2/Score [label '28']", end);
		Assert.Contains("Row3/Cards [label '" + user.DeckScores[2].cardsRemaining + "']", end);
		Assert.Contains("Row4/Gold [label '-']", end);
		PlayerData saved = PlayerManager.Load().CurrentUser;
		Assert.Equal(4, saved.GetCurrentLevel());
		Assert.Equal(user.GetCoins(), saved.GetCoins());
		Assert.Equal(user.DeckScores[2], saved.DeckScores[2]);

		Run("click " + S + "LevelEnd/Next", "wait 6");
		Assert.Contains("Level [label '4/4']", Show(S + "Level"));
		Assert.True(Level.isPlaying);
		EmptyDeck();
		Assert.Contains("LevelEnd/Day [label 'Day 1 - Morning']", Show(S + "LevelEnd"));
		Run("click " + S + "LevelEnd/Next", "wait 6", "click Game/Village/Calendar/Close", "wait 1");
		Assert.Equal("", Show(S));
		Assert.DoesNotContain("Game/Village/Calendar", Show("Game/Village"));
		Assert.Contains("TopBar/Day [label 'Day 1 - Evening']", Show("Game/Village/TopBar"));

		Play();
		Assert.True(Level.isPlaying);
		Run("click " + S + "Pause", "wait 1", "click " + S + "Menu/Quit", "wait 1");
		Assert.Contains("quit the current level", Show("Game/Dialog"));
		Run("click Game/Dialog/Yes", "wait 6");
		Assert.Equal("", Show(S));
		// the collectable cards' root is the level's, and the earlier levels' went with them
		Assert.Equal(Level.transform, GameObject.Find("New Game Object").transform.parent);
		Assert.Contains("Game/Village/Play", Show("Game/Village"));
		Assert.Equal(5, user.GetCurrentLevel());
	}

	// clearing the layout ends the level at once, with no cards left
	[Fact]
	public void ClearingTheLayoutEndsTheLevel() {
		Player(2);
		Play();
		for (int i = 0; i < 60 && Level.isPlaying; i++) {
			Card free = Level.cData.m_CardSet.Cards.Find(c => c.m_Alive && c.GetCurrentState().IsSurface);
			free.keCardID = CardData.Cards.card_joker;
			free.gameObject.SendMessage("OnClick");
			Run("frames 1");
		}
		Assert.False(Level.isPlaying);
		Assert.True(Level.cData.DeckCount > 0);
		Run("wait 5");
		Assert.Equal(0, user.DeckScores[1].cardsRemaining);
		Assert.Equal(3, user.GetCurrentLevel());
	}

	// the last level of the 24th day ends the game: the completed dialog, then the village
	[Fact]
	public void TheLastLevelCompletesTheGame() {
		Player(192, "mainTree1");
		user.SetAdventLevel(23);
		Play();
		EmptyDeck();
		Run("click " + S + "LevelEnd/Next", "wait 2");
		Assert.Contains("Completed/OK", Show(S + "Completed"));
		Run("click " + S + "Completed/OK", "wait 6");
		Assert.Equal("", Show(S));
		Assert.Contains("Game/Village/Play", Show("Game/Village"));
	}

	// a day played again after the next door has opened earns no gold, up to its 8th level
	[Fact]
	public void ReplayingADayEarnsNoGoldUpToItsLastLevel() {
		Player(8, "mainTree1");
		user.SetAdventLevel(1);
		Play();
		Assert.True(Level.isReplaying);
		Assert.Contains("Gold [label 'Replay']", Show(S + "Gold"));
	}

	[Fact]
	public void TutorialArrowsFollowTheFirstLevelAndHelpComesBeforeLevels3_6_13() {
		Player(1);
		Play();
		string arrows = "Game/Tutorials/Level1/Arrows";
		Assert.Contains("Arrows/First [sprite arrow]", Show(arrows));
		Assert.Contains("1 higher OR 1 lower", Show("Game/Character/Message"));
		Click("PeakA/Card 6", "PeakA/Card 7", "PeakA/Card 8", "PeakA/Card 9");
		Assert.DoesNotContain("sprite arrow", Show(arrows));
		Click("PeakB/Card 6");
		Assert.Contains("Arrows/Reverse [sprite arrow]", Show(arrows));
		Assert.Contains("move DOWN as well as up", Show("Game/Character/Message"));
		Run("click Game/Character/Message/OK");
		Click("PeakB/Card 7", "PeakB/Card 8", "PeakB/Card 9", "PeakC/Card 6", "PeakC/Card 7", "PeakC/Card 8", "PeakC/Card 9");
		Assert.DoesNotContain("sprite arrow", Show(arrows));
		Click("PeakA/Card 3");
		Assert.Contains("Arrows/Ace [sprite arrow]", Show(arrows));
		Assert.Contains("Ace cards match with either a 2 OR a King", Show("Game/Character/Message"));

		foreach ((int level, string help) in new[] { (3, "cards with ice"), (6, "covered in holly twice"), (13, "Find all of the spades") }) {
			Player(level, "mainTree1");
			Play();
			Assert.Contains(help, Show("Game/Character/Message"));
			Assert.False(Level.isPlaying);
			Run("click Game/Character/Message/OK", "wait 1");
			Assert.True(Level.isPlaying);
		}
	}

	// snowFamily4 unlocks the last card back
	[Fact]
	public void InGameSettingsSlideInWhilePausedAndChangeTheCardBacks() {
		Player(1, "snowFamily4");
		Play();
		Transform settings = GameObject.Find(S + "Fader/Settings").transform;
		float away = settings.position.x;
		Assert.True(away > 1);
		Run("click " + S + "Pause", "wait 1", "click " + S + "Menu/Settings", "wait 1");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, settings.position.x, 3);

		Run("click " + S + "Fader/Settings/Cards", "wait 1", "click " + S + "Fader/ChangeCards/Back4", "click " + S + "Fader/ChangeCards/OK");
		Assert.Contains("Card1 [sprite card_back4]", Show(S + "Deck"));
		Assert.Contains("Card 0/Card(Clone) [sprite card_back4]", Show("PeakA"));
		Run("click " + S + "Fader/Settings/OK", "wait 1");
		Assert.Equal(away, settings.position.x, 3);
		Run("click " + S + "Menu/Resume", "wait 1");
		Assert.Equal(1f, Time.timeScale);

		Databases saved = Rerun();
		Assert.Equal(4, saved.playerManager.CurrentUser.CardBack);
	}
}
