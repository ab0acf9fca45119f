using UnityEngine;

namespace CyroTix
{
	public class LevelGoldCollectedLabel : MonoBehaviour
	{
		private void Start()
		{
			this.myUI = NGUITools.FindInParents<IngameUI>(base.gameObject);
			this.mPlayerData = GameObject.Find("Databases").GetComponent<Databases>().playerManager.CurrentUser;
			this.myLabel = base.GetComponent<UILabel>();
		}

		private void Update()
		{
			if (this.myUI.isReplaying)
			{
				this.myLabel.text = "Replay";
			}
			else
			{
				int gold = this.controller.GoldCount + this.mPlayerData.GetDeckCoins();
				this.myLabel.text = gold.ToString();
			}
		}

		private Databases databases;

		public SolitaireLevelController controller;

		private PlayerData mPlayerData;

		private UILabel myLabel;

		private IngameUI myUI;
	}
}
