/*
 * Plays the village in the Game scene with scripted clicks, mouse moves and waits. It checks what
 * is shown: the day and coins, the bars that hide and show, shop purchases, the advent calendar
 * doors and the start of play. Profile saves a player and restarts the scene, so each check runs
 * against a profile loaded from storage. The day comes from the level, eight levels to a day;
 * levels 5 to 8 are shown as one deck of four.
 */
using UnityEngine;
using Xunit;

// The village, its shop, the advent calendar and the start of a deck, played in the host's Game scene.
public class VillageJobTests : GameTest {
	/// <summary>
	/// The current user is looked up on every use, so after a Restart it is the reloaded profile,
	/// not the one edited before it.
	/// </summary>
	PlayerData User { get { return Databases.instance.playerManager.CurrentUser; } }

	// a saved profile past the intro, then a new run of the Game scene on it
	void Profile(int level, int coins) {
		NewPlayer(level);
		// The advent day is (level - 1) / 8 with integer division: level 10 gives 1, shown as Day
		// 2, and levels 2 and 5 give 0.
		User.SetAdventLevel((level - 1) / 8);
		User.coins = coins;
		// The save must come before the Restart, because the restarted scene loads the saved
		// profile.
		Databases.instance.playerManager.Save(false);
		Restart("Game");
	}

	static float Y(string path) {
		return GameObject.Find(path).transform.localPosition.y;
	}

	// scroll the shop left to the item
	void ScrollTo(string item) {
		// There are at most 40 clicks, so an item that never comes on screen ends the loop instead
		// of hanging it.
		for (int i = 0; i < 40 && !Engine.OnScreen(GameObject.Find("Game/Village/ItemBar/Shop/Grid/" + item)); i++)
			Run("click Game/Village/ItemBar/Shop/Left", "wait 0.3");
	}

	static float Alpha(string path) {
		return GameObject.Find(path).GetComponent<UISprite>().alpha;
	}

	[Fact]
	public void VillageShowsDayAndCoinsAndTheBarsFollowTheMouse() {
		Profile(10, 123);
		Run("wait 2");
		Assert.Contains("label 'Day 2 - Morning'", Show("Game/Village/TopBar/Day"));
		// The coins are padded to six digits, so 123 shows as 000123.
		Assert.Contains("label '000123'", Show("Game/Village/TopBar/Coins"));
		Assert.Equal(2f, GameObject.Find("Game/Snow").GetComponent<ParticleSystem>().emissionRate);
		Assert.Equal(0f, Y("Game/Village/TopBar"));
		Assert.Equal(0f, Y("Game/Village/ItemBar"));
		// the mouse keeps still: the bars slide away
		Run("wait 3");
		// With no mouse movement for 3 s, the top bar rises to 100 and the item bar drops to -150;
		// moving the mouse brings both back to 0.
		Assert.Equal(100f, Y("Game/Village/TopBar"));
		Assert.Equal(-150f, Y("Game/Village/ItemBar"));
		Run("mouse 5 5", "wait 1");
		Assert.Equal(0f, Y("Game/Village/TopBar"));
		Assert.Equal(0f, Y("Game/Village/ItemBar"));
		// back from a level, the bars still hide and show
		User.buildings.Add("mainTree1");
		// Level 10 is part way through a deck, so No turns down the restart offer and plays on.
		// The pause menu then quits the level back to the village.
		Run("click Game/Village/Play", "wait 1", "click Game/Dialog/No", "wait 6", "click Game/InGame/Screen/Pause", "wait 1");
		Run("click Game/InGame/Screen/Menu/Quit", "wait 1", "click Game/Dialog/Yes", "wait 9");
		Assert.Equal(100f, Y("Game/Village/TopBar"));
		Assert.Equal(-150f, Y("Game/Village/ItemBar"));
		Run("mouse 9 9", "wait 1");
		Assert.Equal(0f, Y("Game/Village/TopBar"));
	}

	[Fact]
	public void ABuildingThatCannotBeBoughtSaysWhyAndABoughtOneIsPaidAndShown() {
		Profile(2, 50);
		Run("wait 2");
		ScrollTo("snowFamily1");
		Run("click Game/Village/ItemBar/Shop/Grid/snowFamily1", "wait 1");
		// The price is red because 50 coins are not enough, and the Christmas Tree is listed as
		// the missing requirement.
		Assert.Equal(Color.red, GameObject.Find("Game/Village/Upgrade/Price").GetComponent<UILabel>().color);
		Assert.Contains("label 'Christmas Tree\n'", Show("Game/Village/Upgrade/Requires"));
		Assert.Null(GameObject.Find("Game/Village/Upgrade/CanBuy"));
		Run("click Game/Village/Upgrade/CannotBuy/OK", "wait 1");
		Assert.Equal(50, User.GetCoins());

		ScrollTo("mainTree1");
		Run("click Game/Village/ItemBar/Shop/Grid/mainTree1", "wait 1", "click Game/Village/Upgrade/CanBuy/Buy", "wait 3", "mouse 8 8", "wait 1");
		// The tree costs 40, so 50 - 40 leaves 10.
		Assert.Equal(10, User.GetCoins());
		Assert.Contains("label '000010'", Show("Game/Village/TopBar/Coins"));
		Assert.Equal(1f, Alpha("Game/Village/Map/mainTree/mainTree1/Image"));
		// A bought building leaves the shop grid, shows on the map at full alpha, and the other
		// items stay on sale.
		Assert.Null(GameObject.Find("Game/Village/ItemBar/Shop/Grid/mainTree1"));
		Assert.NotNull(GameObject.Find("Game/Village/ItemBar/Shop/Grid/snowFamily1"));
	}

	[Fact]
	public void CalendarOpensTheFirstDoorThenEachNewDaysAndReplaysADay() {
		// No profile is saved first, so this run starts on the first advent day.
		Restart("Game");
		Run("wait 4");
		Assert.Equal(0, User.GetAdventLevel());
		Assert.Equal(1f, Alpha("Game/Village/Calendar/Day1/Open"));
		Assert.Equal(0f, Alpha("Game/Village/Calendar/Day2/Open"));

		User.SetCurrentLevel(9);
		// The ShowUnlockCards event is marked as seen so that the level 9 card-pictures message
		// does not cover the calendar.
		User.EventOnce("ShowUnlockCards");
		Databases.instance.playerManager.Save(false);
		Restart("Game");
		Run("wait 4");
		Assert.Equal(1, User.GetAdventLevel());
		Assert.Equal(1f, Alpha("Game/Village/Calendar/Day2/Open"));

		// part way through day 2: its door offers a restart, a closed later door offers nothing
		User.SetCurrentLevel(10);
		// Day 5 is still closed, so clicking its door offers nothing.
		Run("click Game/Village/Calendar/Day5/Door", "wait 1");
		Assert.DoesNotContain("day 5", Show("Game/Dialog/Message"));
		Run("click Game/Village/Calendar/Day2/Door", "wait 1");
		Assert.Contains("restart day 2?", Show("Game/Dialog/Message"));
		Run("click Game/Dialog/No", "wait 1");

		Run("click Game/Village/Calendar/Day1/Door", "wait 1");
		Assert.Contains("play day 1?", Show("Game/Dialog/Message"));
		Run("click Game/Dialog/Yes", "wait 1");
		Assert.Equal(1, User.GetCurrentLevel());
		// The replay is saved as well: a fresh PlayerManager.Load also finds level 1.
		Assert.Equal(1, PlayerManager.Load().CurrentUser.GetCurrentLevel());
	}

	[Fact]
	public void PlayNeedsTheTreeAtLevel5AndOffersToRestartAPartPlayedDeck() {
		Profile(5, 0);
		Run("wait 3", "click Game/Character/Message/OK", "wait 1", "click Game/Village/Play", "wait 2");
		// At level 5 without the Christmas Tree, Play only brings up this request and no level
		// opens.
		Assert.StartsWith("We should buy the Christmas Tree", GameObject.Find("Game/Character/Message/Text").GetComponent<UILabel>().text);
		Assert.Null(GameObject.Find("Game/InGame/Screen"));

		User.buildings.Add("mainTree1");
		User.SetCurrentLevel(7);
		Run("click Game/Character/Message/OK", "wait 1", "click Game/Village/Play", "wait 1");
		Assert.Contains("part way through a deck", Show("Game/Dialog/Message"));
		// Level 7 is inside the deck that starts at level 5, so Yes restarts it at level 5, shown
		// as 1 of 4.
		Run("click Game/Dialog/Yes", "wait 4");
		Assert.Equal(5, User.GetCurrentLevel());
		Assert.Contains("label '1/4'", Show("Game/InGame/Screen/Level"));
		Assert.Null(GameObject.Find("Game/Village"));
		Assert.Equal("Level Music 1", SoundManager.current.clip.name);
	}
}
