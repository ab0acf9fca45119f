/*
 * Shows a "Day N - Morning/Evening" label worked out from the current user's level minus one,
 * recomputed every frame.
 */
using UnityEngine;

public class LevelEndDayLabel : MonoBehaviour
{
	private Databases databases;
	private PlayerData player;
	private UILabel label;

	private void Start()
	{
		player = GameObject.Find("Databases").GetComponent<Databases>().playerManager.CurrentUser;
		label = GetComponent<UILabel>();
	}

	private void Update()
	{
		// Example: level 9 gives currentDay 2 and current 0, which lowers the day to 1. Since (9 -
		// 1) % 8 is 0, the label reads "Day 1 - Evening". Level 2 gives remainder 1 and reads "Day
		// 1 - Morning".
		int currentDay = ((player.GetCurrentLevel() - 1) / 8) + 1;
		int current = ((player.GetCurrentLevel() - 1) % 8);

		if (current == 0)
		{
			currentDay = (currentDay - 1);
		}

		string time;

		if ((player.GetCurrentLevel() - 1) % 8 != 0 && (player.GetCurrentLevel() - 1) % 8 < 5)
		{
			time = " - Morning";
		}
		else
		{
			time = " - Evening";
		}

		label.text = "Day " + currentDay + time;
	}
}
