using UnityEngine;

public class LevelLabel : MonoBehaviour
{
	private void Start()
	{
		this.player = GameObject.Find("Databases").GetComponent<Databases>().playerManager.CurrentUser;
		this.label = base.GetComponent<UILabel>();
	}

	private void Update()
	{
		int level = (this.player.GetCurrentLevel() - 1) % 4 + 1;
		this.label.text = level.ToString() + "/4";
	}

	private Databases databases;

	private PlayerData player;

	private UILabel label;
}
