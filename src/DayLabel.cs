using UnityEngine;

public class DayLabel : MonoBehaviour
{
	private Databases databases;
	private PlayerData player;
	private UILabel text;

	private void Start()
	{
		player = GameObject.Find("Databases").GetComponent<Databases>().playerManager.CurrentUser;
		text = GetComponent<UILabel>();
	}

	private void Update()
	{
		int currentDay = ((player.GetCurrentLevel() - 1) / 8) + 1;
		string time;

		if (player.GetCurrentLevel() % 8 != 0 && player.GetCurrentLevel() % 8 < 5)
			time = " - Morning";
		else
			time = " - Evening";

		text.text = "Day " + currentDay + time;
	}
}
