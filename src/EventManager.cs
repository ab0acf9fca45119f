/*
 * Runs tutorial and story dialogs at game moments by passing each event through a static, ordered
 * list of handler functions. Each dispatcher calls handlers in list order and stops at the first
 * that returns true, so list order sets priority and a true result claims the event. Handlers
 * given a success callback either pass it to CharacterDialog, so the caller continues when the
 * dialog closes, call it directly, or ignore it, in which case the caller's continuation does not
 * run for that event. Every dispatcher except the building one saves the player afterwards. The
 * lists are public and mutable, so other code can add or reorder handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CyroTix;

/// <summary>
/// Event Manager, Handle all triggered events
/// Data tags
/// -ShowIntroToCalendar
/// </summary>
public class EventManager : MonoBehaviour {

	#region Delegates
	/// <summary>
	/// StartLevelDefault sits last and returns true after calling success, so the level starts
	/// immediately when no help handler claims it; a help handler that claims it starts the level
	/// only when its dialog closes.
	/// </summary>
	public static List<Func<System.Action, SolitaireLevelController, bool>> OnLevelReadyToStart_delegates = new List<Func<System.Action, SolitaireLevelController, bool>>()
	{
		ShowIceHelp,
		ShowSnowHelp,
		ShowHollyHelp,
		StartLevelDefault,
	};
	
	/// <summary>
	/// Empty, so OnLevelComplete only saves.
	/// </summary>
	public static List<Func<System.Action, SolitaireLevelController, bool>> OnLevelComplete_delegates = new List<Func<System.Action, SolitaireLevelController, bool>>()
	{
	};
	
	/// <summary>
	/// Each handler matches one building name; an unmatched building shows nothing.
	/// </summary>
	public static List<Func<buildingData, bool>> OnBuildingPurchased_delegates = new List<Func<buildingData, bool>>()
	{
		Building_Snow1_Purchased,
		Building_Snow2_Purchased,
		Building_Snow3_Purchased,
		Building_Post1_Purchased,
		Building_Sweets1_Purchased,
		Building_Tree1_Purchased,
		Building_SantaHouse1_Purchased,
		Building_Bakery1_Purchased,
		Building_ElfHouse1_Purchased,
		Building_Paths4_Purchased
	};

	/// <summary>
	/// AttemptStartLevelDefault is the fallback that starts the level whenever the first handler
	/// declines.
	/// </summary>
	public static List<Func<System.Action, GameController, bool>> OnTryToStartLevel_delegates = new List<Func<System.Action, GameController, bool>>()
	{		
		AttemptStartLevelFirst,
		AttemptStartLevelDefault,
	};
	
	/// <summary>
	/// Only the first handler returning true runs per meta entry; later handlers, including their
	/// EventOnce checks, are not reached that time, so their dialogs can only come on a later
	/// entry.
	/// </summary>
	public static List<Func<System.Action, GameController, bool>> OnMetaEnter_delegates = new List<Func<System.Action, GameController, bool>>()
	{
		AskToBuy_Tree1_Purchased,
		ShowInitialAdventCalendar,
		ShowUnlockCards,
		ShowHalfway,
		ShowNearly,
		ShowAdventCalendar,
	};
	#endregion Delegates
	
	#region Events
	static bool ShowInitialAdventCalendar(System.Action success, GameController game)
	{
		if(game.databases.playerManager.CurrentUser.EventOnce("ShowIntroToCalendar"))
		{
			// DelayShow waits 2 seconds while checkCalendar opens the calendar after 0.5 seconds,
			// so the calendar opens before the dialog appears.
			CharacterDialog.DelayShow(2.0f, "Welcome to Lapland, help me rebuild Santa's Village in time for Christmas. \n\nThere are 24 days to go, this advent calendar should help us keep track!", success);
			
			//First time so show advent calendar
			game.checkCalendar();
			return true;
		}

		return false;
	}
	
	static bool ShowAdventCalendar(System.Action success, GameController game)
	{
		int level = game.databases.playerManager.CurrentUser.GetCurrentLevel();
		// Integer division: at level 17, (17-1)%8 is 0 and 17/8 is 2, so the calendar opens only
		// if the stored advent level is 1; levels 1, 9, 17 and so on are candidates, and level 1
		// needs an advent level of -1. success is not called here.
		bool levelCheck = (level / 8) == (game.databases.playerManager.CurrentUser.GetAdventLevel() + 1);
		
		if (((level-1) % 8) == 0 && levelCheck)
		{
			game.checkCalendar();
			return true;
		}

		return false;
	}

	static bool ShowUnlockCards(System.Action success, GameController game)
	{
		int level = game.databases.playerManager.CurrentUser.GetCurrentLevel();

		// Level 9 also fits ShowAdventCalendar's day test, but this handler comes earlier in the
		// list and opens the calendar itself, so on its first run at level 9 both the dialog and
		// the calendar appear.
		if(level == 9 && game.databases.playerManager.CurrentUser.EventOnce("ShowUnlockCards"))
		{
			CharacterDialog.DelayShow(2.0f, "As you get closer to Christmas you will unlock new pictures for your cards.\n\nToday you have received a penguin for the number 2 card!", success);

			game.checkCalendar();
			return true;
		}

		return false;
	}
	
	static bool ShowHalfway(System.Action success, GameController game)
	{
		int level = game.databases.playerManager.CurrentUser.GetCurrentLevel();
		// Uses >= rather than ==, so the dialog can still appear on the first meta entry at or
		// past level 100, with EventOnce left to stop repeats.
		if(level >= 100 && game.databases.playerManager.CurrentUser.EventOnce("ShowHalfway"))
		{
			CharacterDialog.Show("We are halfway to Christmas already and Lapland is looking really great!\n\n Santa will be so pleased. ", success);
			return true;
		}
		
		return false;
	}
	
	static bool ShowNearly(System.Action success, GameController game)
	{
		int level = game.databases.playerManager.CurrentUser.GetCurrentLevel();
		if(level >= 150 && game.databases.playerManager.CurrentUser.EventOnce("ShowNearly"))
		{
			CharacterDialog.Show("We are nearly at Christmas and Lapland is really alive - you are doing a great job!", success);
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Help handlers match exact levels, so each shows every time OnLevelReadyToStart is raised at
	/// that level, and the level starts only when the dialog is hidden.
	/// </summary>
	static bool ShowIceHelp(System.Action success, SolitaireLevelController levelController)
	{
		int level = levelController.databases.playerManager.CurrentUser.GetCurrentLevel();
		
		if(level == 3)
		{
			CharacterDialog.Show("Collect all of the cards with ice to free the padlocks blocking your way.", success);
			return true;
		}
		
		return false;
	}
	
	static bool ShowHollyHelp(System.Action success, SolitaireLevelController levelController)
	{
		int level = levelController.databases.playerManager.CurrentUser.GetCurrentLevel();
		
		if(level == 6)
		{
			CharacterDialog.Show("You need to collect cards covered in holly twice!", success);
			return true;
		}
		
		return false;
	}
	
	static bool ShowSnowHelp(System.Action success, SolitaireLevelController levelController)
	{
		int level = levelController.databases.playerManager.CurrentUser.GetCurrentLevel();

		if(level == 13)
		{
			CharacterDialog.Show("Find all of the spades so you can clear the snow covered cards.", success);
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Building handlers pass null as the callback, so nothing follows these dialogs; the name must
	/// match exactly, since string equality is case-sensitive.
	/// </summary>
	static bool Building_Post1_Purchased(buildingData cBuilding)
	{
		if(cBuilding.name == "postOffice1")
		{
			CharacterDialog.Show("Santa can now receive letters for all the children around the world.", null);
			return true;
		}
		
		return false;
	}
	
	static bool Building_Sweets1_Purchased(buildingData cBuilding)
	{
		if(cBuilding.name == "sweetShop1")
		{
			CharacterDialog.Show("Yummy, sweets are my favourite, also you will get higher chocolate coin bonuses in the game!", null);
			return true;
		}
		
		return false;
	}
	
	static bool Building_Snow1_Purchased(buildingData cBuilding)
	{
		if(cBuilding.name == "snowFamily1")
		{
			CharacterDialog.Show("Awesome - You have just got a new background for your cards in the settings menu.", null);
			return true;
		}
		
		return false;
	}
	
	static bool Building_Snow2_Purchased(buildingData cBuilding)
	{
		if (cBuilding.name == "snowFamily2")
		{
			CharacterDialog.Show("Cool - You have a new background for you cards. You can select this in settings.", null);
			return true;
		}
		
		return false;
	}
	
	static bool Building_Snow3_Purchased(buildingData cBuilding)
	{
		if(cBuilding.name == "snowFamily3")
		{
			CharacterDialog.Show("Great! You have the final background for your cards - check it out in the settings!", null);
			return true;
		}
		
		return false;
	}

	static bool Building_ElfHouse1_Purchased(buildingData cBuilding)
	{
		if(cBuilding.name == "elfHouses1")
		{
			CharacterDialog.Show("Radicool - You have just unlocked the joker card - when used it lets you continue a run by matching with any card!", null);
			return true;
		}
		
		return false;
	}

	static bool Building_Bakery1_Purchased(buildingData cBuilding)
	{
		if(cBuilding.name == "bakery1")
		{
			CharacterDialog.Show("Woweee - You have just unlocked a new powerup which allows you to clear the top layer of cards.", null);
			return true;
		}
		
		return false;
	}

	static bool Building_SantaHouse1_Purchased(buildingData cBuilding)
	{
		if(cBuilding.name == "santaHouse1")
		{
			CharacterDialog.Show("Wahoo!! - Santa's house gives you an ingame powerup which lets you turn over the second layer of cards.", null);
			return true;
		}
		
		return false;
	}

	static bool Building_Paths4_Purchased(buildingData cBuilding)
	{
		if(cBuilding.name == "paths4")
		{
			CharacterDialog.Show("Wowza - Decorating Lapland like this makes it even more magical.\n\nHover the mouse over the deck for few seconds to peek your next card.", null);
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Calls success before returning true, so the level starts at once with no dialog.
	/// </summary>
	static bool StartLevelDefault(System.Action success, SolitaireLevelController controller)
	{
		success();

		return true;
	}

	/// <summary>
	/// At level 5 with the tree not yet bought, shows the prompt and claims the event, so the
	/// advent and milestone handlers later in the list are skipped on that entry.
	/// </summary>
	static bool AskToBuy_Tree1_Purchased(System.Action success, GameController game)
	{
		int level = game.databases.playerManager.CurrentUser.GetCurrentLevel();
		buildingData building = game.databases.buildingsDatabase.GetBuilding("mainTree1");
		var purchased = game.databases.buildingsDatabase.IsPurchased(building);

		if(level == 5 && !purchased)
		{
			CharacterDialog.Show("When playing, you collect chocolate coins which can be used to buy new items for Lapland. \n\nLet's start with an important one, a Christmas Tree!", null);
			return true;
		}

		return false;
	}
	
	static bool Building_Tree1_Purchased(buildingData cBuilding)
	{				
		if(cBuilding.name == "mainTree1")
		{
			CharacterDialog.Show("Well done! Now we can collect more chocolate coins by playing more levels.\n\nWe will have Lapland ready in no time!!", null);
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Returns true at level 5 whether or not the tree is owned, so AttemptStartLevelDefault never
	/// runs there; without the tree, success is not called and the level does not start.
	/// </summary>
	static bool AttemptStartLevelFirst(System.Action success, GameController game)
	{
		if(game.databases.playerManager.CurrentUser.GetCurrentLevel() == 5)
		{
			buildingData building = game.databases.buildingsDatabase.GetBuilding("mainTree1");
			if(game.databases.buildingsDatabase.IsPurchased(building))
			{
				success();
			}
			else
			{
				CharacterDialog.Show("We should buy the Christmas Tree to make a great start to rebuilding Lapland.\n\nClick the Tree in the bar at the bottom of the screen.", null);
			}
			return true;
		}

		return false;
	}

	static bool AttemptStartLevelDefault(System.Action success, GameController game)
	{
		success();

		return true;
	}
	#endregion 

	#region Event Dispatchers

	public static void OnLevelReadyToStart(System.Action eventSuccess, SolitaireLevelController controller)
	{
		// The save after the loop runs straight after dispatch, before any dialog has closed or
		// any deferred success callback has run.
		foreach(var handler in OnLevelReadyToStart_delegates)
		{
			if(handler(eventSuccess, controller))
			{
				break;
			}
		}
		
		//Auto save on event
		controller.databases.playerManager.Save(false);
	}

	public static void OnLevelComplete(System.Action eventSuccess, SolitaireLevelController controller)
	{
		foreach(var handler in OnLevelComplete_delegates)
		{
			if(handler(eventSuccess, controller))
			{
				break;
			}
		}
		
		//Auto save on event
		controller.databases.playerManager.Save(false);
	}

	public static void OnBuildingPurchased(buildingData building)
	{
		foreach(var handler in OnBuildingPurchased_delegates)
		{
			if(handler(building))
			{
				break;
			}
		}
	}

	public static void OnTryToStartLevel(System.Action eventSuccess, GameController game)
	{
		foreach(var handler in OnTryToStartLevel_delegates)
		{
			if(handler(eventSuccess, game))
			{
				break;
			}
		}

		//Auto save on event
		game.databases.playerManager.Save(false);
	}

	public static void OnMetaEnter(System.Action eventSuccess, GameController game)
	{
		foreach(var handler in OnMetaEnter_delegates)
		{
			if(handler(eventSuccess, game))
			{
				break;
			}
		}

		//Auto save on event
		game.databases.playerManager.Save(false);
	}
	#endregion
}
