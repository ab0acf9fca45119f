using UnityEngine;

public class PlayerTotalGold : MonoBehaviour
{
	private void Start()
	{
		this.mPlayerData = GameObject.Find("Databases").GetComponent<Databases>().playerManager.CurrentUser;
		this.myLabel = base.GetComponent<UILabel>();
	}

	private void Update()
	{
		int coins = this.mPlayerData.GetCoins();
		this.myLabel.text = coins.ToString();
	}

	private Databases databases;

	private PlayerData mPlayerData;

	private UILabel myLabel;
}
