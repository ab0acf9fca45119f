using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh engine with its own persistentDataPath, as a new run of the host does.
public abstract class GameTest : IDisposable {
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "santa-tests", Guid.NewGuid().ToString("N"));

	protected GameTest() {
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
	}

	// a new run of the host on the same saved data
	protected void Restart(string scene) {
		Engine.Reset();
		Scenes.RegisterAll();
		if (scene != null) Engine.LoadScene(scene);
	}

	// a new player at `level`, past the first visit's intro, with these buildings, in a new run of the Game scene
	protected PlayerData NewPlayer(int level, params string[] buildings) {
		Restart("Game");
		PlayerManager players = Databases.instance.playerManager;
		players.AddNewUser("Tester" + level);
		PlayerData user = players.CurrentUser;
		user.SetCurrentLevel(level);
		user.buildings.AddRange(buildings);
		user.EventOnce("ShowIntroToCalendar");
		return user;
	}

	// a new run of the host on the saved data, up to the Databases object
	protected Databases Rerun() {
		Restart(null);
		Scenes.EnsureDatabases();
		return Databases.instance;
	}

	protected string Run(params string[] commands) {
		string output = "";
		foreach (string command in commands) output += HostLoop.Run(command);
		return output;
	}

	// what is on screen, without positions
	protected string Show(string path = null) {
		return Regex.Replace(Engine.Render(path) ?? "", @" \(\d+,\d+\)", "");
	}

	public void Dispose() {
		Engine.Reset();
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", null);
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}
}
