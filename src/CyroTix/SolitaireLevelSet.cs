/*
 * Turns the current user's level number into a level prefab loaded from Resources, or a default,
 * and returns a new instance of it.
 */
using UnityEngine;

namespace CyroTix {
	public class SolitaireLevelSet : MonoBehaviour {
		public string[] levels;
		public SolitaireLevel defaultLevel;
		public SolitaireLevel overrideLevel;
		private static Databases database;
		
		private Databases databases {
			get {
				if(database == null) {
					database = GetComponent<Databases>();
				}
				return database;
			}
		}
		
		public SolitaireLevel CreateCurrentLevel() {
			int idx = databases.playerManager.CurrentUser.GetCurrentLevel () - 1;
			Debug.Log ("Creating level " + idx);
			// Level numbers start at 1, so level 3 loads levels[2]; a level of 0 or one past the
			// array's end uses defaultLevel instead.
			SolitaireLevel nSrc = idx >= 0 && idx < levels.Length ? ((GameObject)Resources.Load("Prefabs/Levels/" + levels[idx])).GetComponent<SolitaireLevel>(): defaultLevel; 
			return Instantiate (nSrc) as SolitaireLevel;
		}
	}
}
