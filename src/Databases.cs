using UnityEngine;

// The game's data on the `Databases` object: profiles, settings and buildings. Each loads on first use, so any Awake may read it.
public class Databases : MonoBehaviour {
	public static Databases instance;

	private PlayerManager m_PlayerManager;
	private SettingsDatabase m_Settings;
	private NewBuildings m_Buildings;

	public PlayerManager playerManager {
		get { return m_PlayerManager ?? (m_PlayerManager = PlayerManager.Load()); }
	}

	public SettingsDatabase Settings {
		get { return m_Settings ?? (m_Settings = SettingsDatabase.Load()); }
	}

	public NewBuildings buildingsDatabase {
		get { return m_Buildings ?? (m_Buildings = new NewBuildings(playerManager)); }
	}

	private void Awake() {
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
