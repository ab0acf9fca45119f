/*
 * Holds every profile and the current user's name, and rewrites the single JSON file on each
 * change. Profiles are matched by Name. CurrentUser is the first profile whose name equals
 * Current, or null when none does. Load gives an empty manager when no file exists yet.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

// The players' profiles, kept as JSON in Users.json under Application.persistentDataPath.
public class PlayerManager {
	public string Current;
	public List<PlayerData> Users = new List<PlayerData>();

	static string FilePath {
		get { return Path.Combine(Application.persistentDataPath, "Users.json"); }
	}

	/// <summary>
	/// Computed from Users and Current, so it is left out of the saved file.
	/// </summary>
	[JsonIgnore]
	public PlayerData CurrentUser {
		get { return Users.Find(u => u.Name == Current); }
	}

	public static PlayerManager Load() {
		return File.Exists(FilePath) ? JsonConvert.DeserializeObject<PlayerManager>(File.ReadAllText(FilePath)) : new PlayerManager();
	}

	public void Save(bool unused) {
		File.WriteAllText(FilePath, JsonConvert.SerializeObject(this, Formatting.Indented));
	}

	public bool UserExists(string name) {
		return Users.Exists(u => u.Name == name);
	}

	public void AddNewUser(string name) {
		Users.Add(new PlayerData { Name = name });
		SwitchToUser(name);
	}

	public void SwitchToUser(string name) {
		Current = name;
		Save(false);
	}

	public bool DeleteUser(string name) {
		if (Users.RemoveAll(u => u.Name == name) == 0)
			return false;
		if (Current == name)
			Current = Users.Count > 0 ? Users[0].Name : null;
		Save(false);
		return true;
	}

	public int GetUserCount() {
		return Users.Count;
	}

	public List<string> GetUserNames() {
		return Users.ConvertAll(u => u.Name);
	}
}
