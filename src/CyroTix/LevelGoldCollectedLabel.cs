/*
 * Each frame, shows the word Replay while the parent IngameUI is replaying, or otherwise the level
 * controller's gold count plus the current user's deck coins.
 */
using UnityEngine;

namespace CyroTix
{
	public class LevelGoldCollectedLabel : MonoBehaviour
	{
		private void Start()
		{
			myUI = NGUITools.FindInParents<IngameUI>(gameObject);
			// The lookup needs a scene object named Databases.
			mPlayerData = GameObject.Find("Databases").GetComponent<Databases>().playerManager.CurrentUser;
			myLabel = GetComponent<UILabel>();
		}

		private void Update()
		{
			if (myUI.isReplaying)
			{
				myLabel.text = "Replay";
			}
			else
			{
				int gold = controller.GoldCount + mPlayerData.GetDeckCoins();
				myLabel.text = gold.ToString();
			}
		}

		private Databases databases;

		public SolitaireLevelController controller;

		private PlayerData mPlayerData;

		private UILabel myLabel;

		private IngameUI myUI;
	}
}
