/*
 * Looks up the current user once from the scene's Databases object, then writes their coin count
 * into the label every frame.
 */
using UnityEngine;

public class PlayerTotalGold : MonoBehaviour
{
	private void Start()
	{
		mPlayerData = GameObject.Find("Databases").GetComponent<Databases>().playerManager.CurrentUser;
		myLabel = GetComponent<UILabel>();
	}

	private void Update()
	{
		int coins = mPlayerData.GetCoins();
		myLabel.text = coins.ToString();
	}

	private Databases databases;

	private PlayerData mPlayerData;

	private UILabel myLabel;
}
