/*
 * Searches for random seeds whose simulated playthrough draws a deck count close to each level's
 * cardsInDeckRequired, and saves the accepted seeds per level as a JSON array file. Start loads
 * tuning values from config.json or built-in defaults, clears the skipped-levels file, then runs
 * either the full level list or a missing-levels list. runLevel repeatedly instantiates the prefab
 * and calls runTest with a fresh seed, yielding a frame per attempt, until goalSeedCount seeds
 * pass or too many attempts fail. Levels that give up are appended to SkippedLevels.json. OnGUI
 * shows progress and tuning values.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace CyroTix {
	public class LevelSeedsGenerator : MonoBehaviour {

		private string text = string.Empty;
		private string skippedLevelsFileName = string.Empty;


		
		/// <summary>
		/// passes mirrors the current level's attempt count and pps a rate from the last attempt;
		/// both are for display only.
		/// </summary>
		private int passes;
		private int pps;
		private int count = 0;
		public int startLevelNo;
		public int endLevelNo = 200;
		public bool useMissingSeedsFile = false;
		
		/// <summary>
		/// Start overwrites these defaults with config values or its own fallback.
		/// </summary>
		private int goalSeedCount = 100;
		private float minBound = 0.80f;
		private float maxBound = 1.10f;
		private float modBound = 0.30f;
		private float earlyExitThreshold = 3000;
		
	
		private JObject log = new JObject ();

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
		/// Plays the level greedily, one sweep per step, drawing from the deck only when a sweep
		/// collects nothing. A run whose first sweep collects nothing also counts as failed.
		/// Returns cardsUsed (-1 on failure) and firstPassMoveFound.
		/// </summary>
		JObject runTest(SolitaireLevel m_IngameLevel, int seed) {
			
			JObject returnValue = new JObject ();
			returnValue ["firstPassMoveFound"] = false;
			
			m_IngameLevel.gameObject.SetActive(true);
			
			int goalSeedNumber = 100;
			
			m_IngameLevel.PrepareLevel(Vector3.zero, null, null, new GameCardRun(), null, null, null, null, null, false, seed, true);
			// The card count is fixed at 100 for every level and seed.
			m_IngameLevel.cardCount = goalSeedNumber;
			
			SolitaireLevelModel lModel = m_IngameLevel.cData;
			CardData.Cards lastCardPlayed = lModel.selectNextCard();
			
			
			int count = 0;
			bool firstPass = true;
			
			foreach(Card mCard in lModel.m_CardSet.Cards) {
				mCard.m_Alive = true;
			}
			
			
			while(countRemainingCards(lModel) > 0) {
				
				bool movePassed = false;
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
				
				if(!movePassed) {
					lastCardPlayed = lModel.selectNextCard();
					if(lastCardPlayed == CardData.Cards.no_card) {
						// game over
						UnityEngine.Object.Destroy(m_IngameLevel.gameObject);
						// The break leaves the loop at once, skipping the first-pass check below.
						count = -1;
						break;
					}
					count++;
				}
				
				// Checked once, after the first sweep and any draw. A first sweep with no
				// collection rejects the seed even if the draw could continue play.
				if(firstPass) {
					firstPass = false;
					returnValue ["firstPassMoveFound"] = movePassed;
					if(!movePassed) {
						count = -1;
						break;
					}
				}
			}
			
			UnityEngine.Object.Destroy(m_IngameLevel.gameObject);

			returnValue ["cardsUsed"] = count;
			return returnValue;
		}

		IEnumerator runLevel(UnityEngine.Object cLevel, float mod) {

			// Counts levels started, for the GUI.
			count ++;

			int totalDeckCards = 0;
			int passesMade = 0;
			bool earlyExit = false;
			string lvlName = string.Empty;
			
			IList<int> newSeeds = new List<int> ();
		
			JArray jsonSeedData = new JArray ();
			JArray cardsUsedPerRun = new JArray();
			
			UnityRandom seeder = new UnityRandom();
			
			while (!earlyExit && newSeeds.Count < goalSeedCount) {
				
				float timer = Time.realtimeSinceStartup;
				
				// A fresh instance is needed each attempt because runTest destroys it.
				SolitaireLevel m_IngameLevel = (UnityEngine.Object.Instantiate(cLevel) as GameObject).GetComponent<SolitaireLevel> ();
				
				int goalResult = m_IngameLevel.cardsInDeckRequired;
				lvlName = m_IngameLevel.name;
				
				int seed = seeder.Range(1000000, 999999999);

				// A repeated seed is dropped untested, without counting a pass or waiting a frame.
				if(newSeeds.Contains(seed)) {	// no repeates
					continue;
				}

				JObject result = runTest(m_IngameLevel, seed);
				
				int deckUsed = result["cardsUsed"].Value<int>();
				bool firstPassFoundMove = result["firstPassMoveFound"].Value<bool>();

				// Accepts a finished run whose first sweep collected a card and whose draws fall
				// within goal times each bound plus mod, truncated to int. With goal 20, bounds
				// 0.5 and 1.0 and mod 0.25, draws of 15 to 25 pass.
				if((deckUsed > -1) && firstPassFoundMove && (deckUsed >= (int)(goalResult * (minBound + mod))) && (deckUsed <= (int)(goalResult * (maxBound + mod)))) {

					string line = "Level: " + cLevel.name + " SeedNo: " + newSeeds.Count + " deckUsed: " + deckUsed + " FP: " + firstPassFoundMove + " min: " + (int)(goalResult * (minBound + mod)) + " max: " + (int)(goalResult * (maxBound + mod)) + " seed: " + seed;

					text = line + "\n" + text;
					
					newSeeds.Add(seed);
					jsonSeedData.Add(seed);
				}
				
				
				
				passesMade++;
				passes = passesMade;
				// An attempt taking 0.5 s shows 120.
				pps = (int)(60 / (Time.realtimeSinceStartup - timer));
				
				yield return new WaitForEndOfFrame();
				
				// Gives up once attempts divided by accepted seeds plus one exceed the threshold.
				// At 200, with no seeds, attempt 201 ends the level; with 4 seeds it takes attempt
				// 1001.
				if((passesMade / (newSeeds.Count + 1.0f)) > earlyExitThreshold) {
					text = cLevel.name + " failed to complete\n" + text;
					earlyExit = true;
				}
			}

			text = "Passes made: " + passesMade + "\n" + text;
			UnityEngine.Debug.Log ("Passes made: " + passesMade);

			// Full and partial results both write Seed_<name>.json. A level that gave up is also
			// appended to the skipped list, which is read back and rewritten whole.
			if (!earlyExit) {
				SaveToFile (jsonSeedData.ToString (), Application.persistentDataPath + "/Seed_" + lvlName + ".json");
			} 
			else {
				if(newSeeds.Count > 0) {
					// save partial
					SaveToFile (jsonSeedData.ToString (), Application.persistentDataPath + "/Seed_" + lvlName + ".json");
				}

				string message = string.Empty;

				if(File.Exists(skippedLevelsFileName)) {
					message = File.ReadAllText(skippedLevelsFileName);
				}

				message = message + cLevel.name + "\n";
				SaveToFile(message, skippedLevelsFileName);
			}
		}



		/// <summary>
		/// Replaces the file's contents with message.
		/// </summary>
		void SaveToFile(string message, string fileName) {
	
		
			if (File.Exists(fileName)) {
				File.Delete (fileName);
			}
			
			StreamWriter writer = File.CreateText (fileName);
			writer.Write (message);
			writer.Close ();
		}

		IEnumerator runLevelSet() {
			
			string[] levelNames = GameObject.Find("Databases").GetComponent<SolitaireLevelSet>().levels;

			for(int i = startLevelNo; i < levelNames.Length && i < endLevelNo; i ++) {
				
				UnityEngine.Object cLevelPrefab = Resources.Load("Prefabs/Levels/" + levelNames[i] );
				text = "Starting Level: " + cLevelPrefab.name + "\n" + text;

				// mod grows with list position from 0 toward modBound, so later levels accept more
				// draws; index 100 of 200 with bmod 0.3 adds 0.15.
				float modValue = (float)i / levelNames.Length * modBound;
				yield return StartCoroutine(runLevel(cLevelPrefab, modValue));
			}
			
			text = "COMPLETE!\n" + text;
			yield return null;
		}

		IEnumerator runMissingSeeds() {
			
			SolitaireLevelSet set = GameObject.Find("Databases").GetComponent<SolitaireLevelSet>();
			
			string[] levelList = set.levels;
			
			JArray levelNames;

			try
			{
				// Reads from the working directory; any failure falls back to the bundled
				// MissingSeeds text asset.
				string fileContents = File.ReadAllText ("MissingSeeds.json");
				levelNames = JArray.Parse (fileContents);
			}
			catch
			{
				text = "No MissingSeeds file. Loading default." + text;
				
				string missing = Resources.Load ("MissingSeeds", typeof(TextAsset)).ToString ();
				
				levelNames = JArray.Parse (missing);
			}
			
			Debug.Log ("dsds: " + levelNames.Count);
			
			// Here startLevelNo and endLevelNo index the missing list, while mod still comes from
			// each level's position in the full list.
			for(int i = startLevelNo; i < levelNames.Count && i < endLevelNo; i ++) {

				int levelNo = Array.IndexOf(levelList, (string)levelNames[i]);
				
				Debug.Log ("Prefabs/Levels/" + levelNames[i]);
				
				UnityEngine.Object cLevelPrefab = Resources.Load( "Prefabs/Levels/" + levelNames[i] );
				text = "Starting Level: " + cLevelPrefab.name + "\n" + text;
				
				float modValue = (float)levelNo / levelList.Length * modBound;
				yield return StartCoroutine(runLevel(cLevelPrefab, modValue));
				
			}
			
			text = "COMPLETE!\n" + text;
			yield return null;
		}

		void Start() {

			// Deleted first so the file lists only levels skipped in this session.
			skippedLevelsFileName = Application.persistentDataPath + "/SkippedLevels.json";

			if(File.Exists(skippedLevelsFileName)) {
				File.Delete(skippedLevelsFileName);
			}

			JObject configMap;
			
			try
			{
				// Any read or parse failure uses the fallback values below.
				string fileContents = File.ReadAllText ("config.json");
				configMap = JObject.Parse (fileContents);
			}
			catch
			{
				text = "No config file. Loading default." + text;
				configMap = JObject.Parse ("{ \"min\" : 0, \"max\" : 200 , \"bmin\" : 0.7, \"bmax\" : 1.15, \"bmod\" : 0.3, \"seeds\" : 30, \"useMissingSeedsFile\" : false, \"earlyExitTrashold\" : 200}");
			}
			
			startLevelNo = configMap["min"].Value<int>();
			endLevelNo = configMap["max"].Value<int>();
			minBound = configMap["bmin"].Value<float>();
			maxBound = configMap["bmax"].Value<float>();
			modBound = configMap["bmod"].Value<float>();
			useMissingSeedsFile = configMap["useMissingSeedsFile"].Value<bool>();
			earlyExitThreshold = configMap["earlyExitTrashold"].Value<int>();
			goalSeedCount = configMap["seeds"].Value<int>();
			
			if (useMissingSeedsFile) {
				StartCoroutine(runMissingSeeds());
			}
			else {
				StartCoroutine(runLevelSet());
			}
		}
		
		void OnGUI() {
			GUI.TextField(new Rect(10, 10, 600, 580), text);
			GUI.TextField(new Rect(620, 10, 150, 50), "Passes: " + passes);
			GUI.TextField(new Rect(620, 70, 150, 50), "PPS: " + pps);
			GUI.TextField(new Rect(620, 130, 150, 50), "GoalSeeds: " + goalSeedCount);
			
			GUI.TextField(new Rect(620, 190, 150, 50), "BoundMax: " + maxBound);
			GUI.TextField(new Rect(620, 250, 150, 50), "BoundMin: " + minBound);
			GUI.TextField(new Rect(620, 310, 150, 50), "BoundMod: " + modBound);
			GUI.TextField(new Rect(620, 370, 150, 50), "Exit Thrashold: " +  earlyExitThreshold);
			GUI.TextField(new Rect(620, 430, 150, 50), "Levels: " +  count);
			// New lines are prepended, so cutting to 4000 characters keeps the newest.
			if(text.Length > 4000) {
				text = text.Substring(0, 4000);
			}
		}
	}

}
