// The host's scenes: what the Unity editor's scenes and prefabs held, built in code and wired as the inspector did.
public static partial class Scenes {
	public static void RegisterAll() {
		RegisterAssets();
		RegisterTitle();
		RegisterGame();
		RegisterTools();
	}
}
