using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CyroTix;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The designers' tools, run from the host's AIRun, SeedsGenerator and LayoutTools scenes.
public class ToolJobTests : GameTest {
	[Fact]
	public void AIRunPlaysEveryLevelAHundredTimesAndWritesItsStatsOrOnlyTheMissingSeedsLevels() {
		Restart("AIRun");
		Run("frames 600");
		JObject log = JObject.Parse(File.ReadAllText(Path.Combine(dataPath, "AIRunLevelData.txt")));
		Assert.Equal(new[] { "Default", "Holly", "IcePadlock", "KeysSnow", "Tutorial" }, log.Properties().Select(p => p.Name).OrderBy(n => n));
		foreach (JProperty level in log.Properties()) {
			// Each of the 100 plays is either averaged or counted as a failure.
			Assert.Equal(100, (int)level.Value["Averadge_Over"] + (int)level.Value["Failures"]);
			Assert.True((int)level.Value["Cards_Min"] <= (int)level.Value["Cards_Max"]);
		}

		// set in the inspector: only the levels of the MissingSeeds list, into Log.txt
		Restart("AIRun");
		Run("set AILevelRun useMissingSeedsFile true", "frames 200");
		log = JObject.Parse(File.ReadAllText(Path.Combine(dataPath, "Log.txt")));
		// Only the levels named in the missing-seeds list are played.
		Assert.Equal(new[] { "Default" }, log.Properties().Select(p => p.Name));
	}

	[Fact]
	public void SeedsGeneratorWritesSeedsAndTheGameDealsFromTheShippedOnes() {
		Generate("{ \"min\": 0, \"max\": 2, \"bmin\": 0.7, \"bmax\": 1.15, \"bmod\": 0.3, \"seeds\": 3, \"useMissingSeedsFile\": false, \"earlyExitTrashold\": 200 }");
		string written = Path.Combine(dataPath, "Seed_Tutorial(Clone).json");
		Assert.Equal(3, JArray.Parse(File.ReadAllText(written)).Count);
		// With these bounds Tutorial gets three seeds and Holly gets none.
		Assert.False(File.Exists(Path.Combine(dataPath, "Seed_Holly(Clone).json")));

		// the game deals a level from one of its shipped seeds
		int[] shipped = JArray.Parse(Resources.Load<TextAsset>("Seeds/Seed_Tutorial(Clone)").text).Select(s => (int)s).ToArray();
		SolitaireLevel prefab = Resources.Load<GameObject>("Prefabs/Levels/Tutorial").GetComponent<SolitaireLevel>();
		SolitaireLevel dealt = (SolitaireLevel)Object.Instantiate(prefab);
		// With no seed given, the game picks one of its shipped seeds; the check below looks for a
		// seed that gives the same deck.
		dealt.PrepareLevel(Vector3.zero, null, null, new GameCardRun(), null, null, null, null, null, false);
		CardData.Cards[] deck = Deck(dealt);
		Assert.Contains(shipped, seed => {
			SolitaireLevel level = (SolitaireLevel)Object.Instantiate(prefab);
			level.PrepareLevel(Vector3.zero, null, null, new GameCardRun(), null, null, null, null, null, false, seed);
			return Deck(level).SequenceEqual(deck);
		});

		// bounds no seed can meet: the level is skipped, listed by its name
		Generate("{ \"min\": 0, \"max\": 1, \"bmin\": 5, \"bmax\": 6, \"bmod\": 0, \"seeds\": 3, \"useMissingSeedsFile\": false, \"earlyExitTrashold\": 3 }");
		Assert.Equal("Tutorial\n", File.ReadAllText(Path.Combine(dataPath, "SkippedLevels.json")));
	}

	void Generate(string config) {
		// The SeedsGenerator scene reads config.json from the working directory. It is deleted in
		// finally so that a failed run leaves no config for other tests.
		File.WriteAllText("config.json", config);
		try {
			Restart("SeedsGenerator");
			Run("frames 600");
		} finally {
			File.Delete("config.json");
		}
	}

	static CardData.Cards[] Deck(SolitaireLevel level) {
		return level.cData.m_CardSet.Cards.Select(c => c.keCardID).ToArray();
	}

	[Fact]
	public void LayoutToolsPlaceCardsAndCardTestFindsTheCollision() {
		Restart("LayoutTools");
		Run("frames 1");
		// the pyramid points down, as set in the inspector
		Assert.StartsWith("error: bad value", Run("set PyramidSpawner pyramidAngle sideways"));
		Assert.Equal("", Run("set PyramidSpawner pyramidAngle down"));
		foreach (string tool in new[] { "FanSpawner", "OvalSpawner", "PyramidSpawner", "SineSpawner", "StackSpawner", "StaggeredSpawner", "WaterfallSpawner" })
			Assert.Equal("", Run("menu " + tool + " CreateCards"));
		Run("frames 1");
		// each tool placed its own group of cards
		string[] groups = Regex.Split(Engine.Render(), "^CardGroup\\(Clone\\) \\(\\d+,\\d+\\)$", RegexOptions.Multiline).Skip(1).ToArray();
		Assert.Equal(7, groups.Length);
		Assert.All(groups, g => Assert.Matches("/Card \\d+ \\(\\d+,\\d+\\)\n", g));
		// the pyramid's second row lies below its first
		Assert.Contains("/Card 0 (640,360)\n", groups[2]);
		// y 353 under 360: the second row lies below the apex.
		Assert.Contains("/Card 5 (651,353)\n", groups[2]);
		StringWriter log = new StringWriter();
		TextWriter stderr = System.Console.Error;
		// TestCollide writes to stderr, so stderr is captured here and restored even if the run
		// fails.
		System.Console.SetError(log);
		try {
			Run("menu CardTest TestCollide");
		} finally {
			System.Console.SetError(stderr);
		}
		Assert.Contains("They Collide", log.ToString());

		// split in two, each stack's cards turn through their own half of the curve
		Restart("LayoutTools");
		Run("frames 1", "set SineSpawner splitTo 2", "set SineSpawner rotateCards true", "menu SineSpawner CreateCards");
		// Compared to one decimal place.
		Assert.Equal(270f, GameObject.Find("CardGroup(Clone)/Card 2").transform.localEulerAngles.z, 1);
	}
}
