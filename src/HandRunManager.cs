/*
 * Shows the end-of-run star result for one day part and saves stars when they are earned.
 * ManageStars counts the result rows that end with zero cards left. It compares that count with
 * the user's stored completion state, then picks a message and one of three sprites through
 * EnableUI or DisableUI and SetUnlocks.
 */
using UnityEngine;

public class HandRunManager : MonoBehaviour
{
	public UILabel unlockLabel;
	public UISprite starSprite;
	public UISprite fullyCompletedSprite;
	public UISprite notUnlockedSprite;
	public GameObject runUnlocks;
	public LevelEndScoreRow[] rows;

	private Databases mDatabase;

	/// <summary>
	/// A day that is already fully complete skips the row count and shows the completed state.
	/// Otherwise three or more zero rows, with completedSet true, save the count as stars.
	/// </summary>
	public void ManageStars(int day, int part, bool completedSet = true)
	{
		runUnlocks.SetActive(true);
		// Is day totally finished
		bool isFullyCompletedDay = mDatabase.playerManager.CurrentUser.IsFullyCompletedDay(day);

		if (isFullyCompletedDay)
		{
			DisableUI(day, part, 4, true, isFullyCompletedDay);
		}
		else
		{ //Day is not yet completed, check the stats
			int count = 0;
			foreach (LevelEndScoreRow cRow in rows)
			{
				try
				{
					// If a label fails to parse, int.Parse throws and the loop stops, so rows
					// after it are not counted. For example, labels "0", "0", "x", "0" give a
					// count of 2.
					if (int.Parse(cRow.CardsRemainLabel.text) == 0)
					{
						count++;
					}
				}
				catch
				{
                    break;
                }
			}

			bool alreadyUnlocked = mDatabase.playerManager.CurrentUser.IsFullyCompletedSet(day, part);

			// Read before SaveLevelStars below, so DisableUI receives the star count stored before
			// this run.
			int numStars = mDatabase.playerManager.CurrentUser.GetCompletedSetNumber(day, part);

			if (count >= 3 && completedSet)
			{
				mDatabase.playerManager.CurrentUser.SaveLevelStars(day, part, count);
				if (alreadyUnlocked == false)
				{
					EnableUI(part, count, day, part);
				}
				else
				{
					DisableUI(day, part, numStars, alreadyUnlocked, isFullyCompletedDay);
				}
			}
			else
			{
				DisableUI(day, part, numStars, alreadyUnlocked, isFullyCompletedDay);
			}
		}
	}

	/// <summary>
	/// Chooses the sprite and message: 1 for a fully completed day, 2 for an already unlocked set,
	/// 3 otherwise. The day is shown as day + 1, and part 1 reads as Morning while any other part
	/// reads as Evening.
	/// </summary>
	private void DisableUI(int day, int part, int stars, bool alreadyUnlocked, bool fullyUnlocked = false)
	{
		if (fullyUnlocked)
		{
			SetUnlocks(1);
			unlockLabel.text = "You have fully completed day " + (day + 1) + ".\nCongratulations!";
		}
		else
		{
			if (alreadyUnlocked)
			{
				if (stars == 4)
				{
					string daytime = (part == 1) ? " - Morning" : " - Evening";
					unlockLabel.text = "You have already fully completed Day " + (day + 1) + daytime + "!";
				}
				else
				{
					unlockLabel.text = "Try to complete all 4 levels with no cards remaining!";
				}
				SetUnlocks(2);
			}
			else
			{
				SetUnlocks(3);
				unlockLabel.text = "Try to finish all days with no cards remaining!";
			}
		}
	}

	/// <summary>
	/// Passes completedSet as false, so no stars are saved and only the DisableUI path runs.
	/// </summary>
	public void HideUI(int adventDay, int part)
	{
		ManageStars(adventDay, part, false);
	}

	/// <summary>
	/// The day is checked again here because SaveLevelStars has just run and may have completed it.
	/// </summary>
	private void EnableUI(int partUnlocked, int count, int day, int part)
	{
		//check if day is fully unlocked
		if (mDatabase.playerManager.CurrentUser.IsFullyCompletedDay(day))
		{
			SetUnlocks(1);
			unlockLabel.text = "You have fully completed day " + (day + 1) + ".\nCongratulations!";
		}
		else
		{
			if (count == 4)
			{
				string daytime = (part == 1) ? " - Morning" : " - Evening";
				unlockLabel.text = "You have fully completed Day " + (day + 1) + daytime + "!";
			}
			else
			{
				unlockLabel.text = "You've unlocked a star! Now try to complete all 4 levels with no cards remaining!";
			}
			SetUnlocks(2);
		}
	}

	/// <summary>
	/// Any value other than 1, 2 or 3 leaves all three sprites as they are.
	/// </summary>
	private void SetUnlocks(int type)
	{
		if (type == 1)
		{
			starSprite.gameObject.SetActive(false);
			notUnlockedSprite.gameObject.SetActive(false);
			fullyCompletedSprite.gameObject.SetActive(true);
		}
		else if (type == 2)
		{
			starSprite.gameObject.SetActive(true);
			notUnlockedSprite.gameObject.SetActive(false);
			fullyCompletedSprite.gameObject.SetActive(false);
		}
		else if (type == 3)
		{
			starSprite.gameObject.SetActive(false);
			notUnlockedSprite.gameObject.SetActive(true);
			fullyCompletedSprite.gameObject.SetActive(false);
		}
	}

	private void Start()
	{
		mDatabase = GameObject.Find("Databases").GetComponent<Databases>();
	}
}
