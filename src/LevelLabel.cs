/*
 * Shows the current user's level as a position in a four-level cycle, refreshed each frame.
 */
using UnityEngine;

public class LevelLabel : MonoBehaviour
{
	private void Start()
	{
		player = GameObject.Find("Databases").GetComponent<Databases>().playerManager.CurrentUser;
		label = GetComponent<UILabel>();
	}

	private void Update()
	{
		// Level 6 gives 2/4.
		int level = (player.GetCurrentLevel() - 1) % 4 + 1;
		label.text = level.ToString() + "/4";
	}

	private Databases databases;

	private PlayerData player;

	private UILabel label;
}
