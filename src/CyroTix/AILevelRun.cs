/*
 * Plays solitaire level prefabs automatically, 100 random seeds each, and records how many deck
 * draws each run needed as JSON. Start picks runLevelSet, which takes every SolitaireLevel under
 * Prefabs, or runMissingSeeds, which takes names from a bundled list. Either one feeds levels one
 * at a time to runLevel, which calls runTest per seed and yields a frame between runs. Results
 * collect in the shared log, keyed by level name, and are written to persistent storage once all
 * levels finish. OnGUI shows the running list of started levels.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace CyroTix {
	public class AILevelRun : MonoBehaviour {

		private string guiText = string.Empty;
		private JObject log = new JObject ();


		public bool useMissingSeedsFile;
		public int startAt;
		public int endAt = 200;

		/// <summary>
		/// Counts cards still on the table; runTest loops until this reaches zero.
		/// </summary>
		int countRemainingCards(SolitaireLevelModel cModel) {

			int count = 0;

			foreach(Card mCard in cModel.m_CardSet.Cards) {
				if(mCard.m_Alive) {
					count ++;
				}
			}

			return count;
		}

		/// <summary>
		/// Returns the deck draws made after the first card to clear every card, or -1 when the
		/// deck runs out first.
		/// </summary>
		int runTest(UnityEngine.Object cLevel, int seed) {
			
			SolitaireLevel m_IngameLevel = UnityEngine.Object.Instantiate(cLevel) as SolitaireLevel;
			m_IngameLevel.gameObject.SetActive(true);
			
			m_IngameLevel.PrepareLevel(Vector3.zero, null, null, new GameCardRun(), null, null, null, null, null, false, seed, true);
			m_IngameLevel.cardCount = m_IngameLevel.deployedCardsCount * 2;
			


			SolitaireLevelModel lModel = m_IngameLevel.cData;
			CardData.Cards lastCardPlayed = lModel.selectNextCard();


			int count = 0;

			// Every card in the set starts alive, whatever the level setup marked.
			foreach(Card mCard in lModel.m_CardSet.Cards) {
				mCard.m_Alive = true;
			}


			while(countRemainingCards(lModel) > 0) {
				
				bool movePassed = false;
				// One sweep tries each live card against the last card played, so several cards
				// can go in one sweep. A collected card becomes the new last card, except the key
				// card, which leaves the chain unchanged.
				foreach(Card mCard in lModel.m_CardSet.Cards) {
					
					mCard.DoUpdate(m_IngameLevel);
					if(mCard.m_Alive && lModel.FakeAttemptCardCollect(mCard, lastCardPlayed)) {
						
						mCard.m_Alive = false;
						if(mCard.keCardID != CardData.Cards.card_key) {
							lastCardPlayed = mCard.keCardID;
						}
						
						movePassed = true;
					}
				}
				
				// Only a sweep that collects nothing draws from the deck and counts. A draw of
				// no_card ends the run as a failure.
				if(!movePassed) {
					lastCardPlayed = lModel.selectNextCard();
					if(lastCardPlayed == CardData.Cards.no_card) {
						// game over
						UnityEngine.Object.Destroy(m_IngameLevel.gameObject);
						return -1;
					}
					count++;
				}
			}

			UnityEngine.Object.Destroy(m_IngameLevel.gameObject);
			return count;
		}

		IEnumerator runLevel(UnityEngine.Object cLevel) {

			int playCount = 100;
			int totalDeckCards = 0;
			int totalIncomplete = 0;

			int minDeckCards = 10000;
			int maxDeckCards = 0;
		
			JArray cardsUsedPerRun = new JArray();
			
			UnityRandom seeder = new UnityRandom();
			
			for (int i = 0; i < playCount; i++) {
				int cResult = runTest(cLevel, seeder.Range(1000000, 999999999));

				if (cResult > -1)
				{
					totalDeckCards += cResult;
					minDeckCards = Mathf.Min(minDeckCards, cResult);
					maxDeckCards = Mathf.Max(maxDeckCards, cResult);
					cardsUsedPerRun.Add(cResult);
				}
				else {
					totalIncomplete++;
				}
				yield return new WaitForEndOfFrame();
			}

			int successCount = playCount - totalIncomplete;
			string average = "NAN";
			if(successCount > 0) {
				// Integer division, so 250 draws over 3 successes averages 83.
				average = (totalDeckCards / successCount).ToString();
			}

			// For example, 7 failures out of 100 give 7.
			int failurePercent = (int)((float)totalIncomplete / playCount * 100);

			JObject entry = new JObject ();
			entry ["Averadge_Over"] = successCount.ToString ();
			entry ["Cards_Average"] = average;
			entry ["Failures"] = totalIncomplete.ToString ();
			entry ["Failures_Percent"] = failurePercent.ToString ();
			entry ["Cards_Max"] = maxDeckCards.ToString ();
			entry ["Cards_Min"] = minDeckCards.ToString ();
			// If every run failed, min stays 10000, max stays 0 and the per-run list is null.
			entry ["Cards_Per_Run"] = cardsUsedPerRun.Count > 0 ? new JArray ( cardsUsedPerRun.OrderBy (obj => obj) ) : null;

			log [cLevel.name] = entry;
		}

		IEnumerator runLevelSet() {
			object[] LevelPrefabs = Resources.LoadAll("Prefabs/", typeof(SolitaireLevel));
			
			int count = 0;

			foreach (UnityEngine.Object cLevelPrefab in LevelPrefabs)
			{
				// The decrement comes before the test, so startAt 3 skips two prefabs and runs the
				// third; the field itself is used up.
				startAt--;
				if(startAt > 0) { continue; }
				
				guiText = "Starting Level: " + cLevelPrefab.name +"\n" + guiText;
				yield return StartCoroutine(runLevel(cLevelPrefab));

				count++;
				// endAt caps how many levels are run, not a prefab index.
				if(count >= endAt) { break; }

			}

			string logString = log.ToString();

			string fileName = Application.persistentDataPath + "/AIRunLevelData.txt";

			// Each run replaces the output file whole.
			if(File.Exists(fileName)) {
				File.Delete(fileName);
			}

			StreamWriter writer = File.CreateText (fileName);
			writer.Write (logString);
			writer.Close ();

			UnityEngine.Debug.Log ("COMPLETE!, output file: " + fileName);
			yield return null;
		}

		IEnumerator runMissingSeeds() {

			// Expects a JSON array of level names, each loaded from Prefabs/Levels; results go to
			// Log.txt instead.
			string missing = Resources.Load ("MissingSeeds", typeof(TextAsset)).ToString ();
			
			JArray levelNames = JArray.Parse(missing);

			for(int i = 0; i < levelNames.Count; i ++) {
				guiText = "Starting Level: " + levelNames[i] +"\n" + guiText;

				GameObject cLevelPrefabGO = Resources.Load("Prefabs/Levels/" + levelNames[i]) as GameObject;

				SolitaireLevel prefab = cLevelPrefabGO.GetComponent<SolitaireLevel> ();

				yield return StartCoroutine(runLevel(prefab));
			}

			string logString = log.ToString();
			
			string fileName = Application.persistentDataPath + "/Log.txt";
			
			if(File.Exists(fileName)) {
				File.Delete(fileName);
			}
			
			StreamWriter writer = File.CreateText (fileName);
			writer.Write (logString);
			writer.Close ();
			
			UnityEngine.Debug.Log ("COMPLETE!, output file: " + fileName);
			yield return null;
		}

		void Start() {
			if (useMissingSeedsFile) {
				StartCoroutine(runMissingSeeds());
			}
			else {
				StartCoroutine(runLevelSet());
			}

		}

		void OnGUI() {
			GUI.TextField(new Rect(10, 10, 600, 580), guiText);
		}
	}
}
