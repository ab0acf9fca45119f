/*
 * Keeps the defaults (both volumes 1, full screen and custom cursor off) unless a settings file
 * exists, in which case its values replace them. Save writes only the SettingsData object, the
 * same shape Load reads back.
 */
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

// The player's settings, kept as JSON in Settings.json under Application.persistentDataPath.
public class SettingsDatabase {
	public class SettingsData {
		public float MusicVolume = 1f;
		public float SoundVolume = 1f;
		public bool FullScreen;
		public bool CustomCursor;
	}

	public SettingsData Settings = new SettingsData();

	static string FilePath {
		get { return Path.Combine(Application.persistentDataPath, "Settings.json"); }
	}

	public static SettingsDatabase Load() {
		SettingsDatabase db = new SettingsDatabase();
		if (File.Exists(FilePath))
			db.Settings = JsonConvert.DeserializeObject<SettingsData>(File.ReadAllText(FilePath));
		return db;
	}

	public void Save(bool unused) {
		File.WriteAllText(FilePath, JsonConvert.SerializeObject(Settings, Formatting.Indented));
	}
}
