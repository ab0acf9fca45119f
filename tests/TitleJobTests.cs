/*
 * Drives the Boot and TitleScreen scenes with scripted clicks, typing and waits, and reads the
 * results from the player manager, the settings database and the rendered scene. Settings and
 * profiles are saved and then checked after a Restart, so each test covers both the applied value
 * and the value stored across runs. FirstUser is the shared path into the menu: it names the first
 * profile and picks the Relaxed play style.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Start-up, profiles, settings and exit, played from the host's Boot and TitleScreen scenes.
public class TitleJobTests : GameTest {
	/// <summary>
	/// Read through Databases.instance on every use, so after a Restart it gives the new scene's
	/// player manager.
	/// </summary>
	PlayerManager Players { get { return Databases.instance.playerManager; } }

	void FirstUser(string name) {
		// The waits let each dialog open before it is typed into or clicked.
		Run("wait 2", "type FirstUser/Name " + name, "click FirstUser/OK", "wait 1", "click PlayStyle/Relaxed", "wait 2");
	}

	[Fact]
	public void StartUpAppliesSavedSettingsThenSplashLeadsToTitle() {
		Restart("Boot");
		Run("frames 1");
		// Values are saved in one run of Boot and checked in the next, so the second start-up must
		// read them from storage.
		Databases.instance.Settings.Settings.MusicVolume = 0.4f;
		Databases.instance.Settings.Settings.FullScreen = true;
		Databases.instance.Settings.Save(false);

		Restart("Boot");
		Run("frames 2");
		Assert.Equal(0.4f, SoundManager.musicVolume);
		Assert.True(Screen.fullScreen);
		Assert.Contains("Splash/Logo", Show("Splash"));
		Run("wait 2.5");
		// After 2.5 s the splash has moved on from the logo to a card drawn at (960,450).
		Assert.Contains("Splash/Card (960,450)", Engine.Render("Splash"));
		Run("click Splash", "wait 3");
		Assert.NotNull(GameObject.Find("TitleScreen/Menu/Play"));
		Assert.NotNull(GameObject.Find("Databases"));
		// asked to, the menu slides out below the window
		GameObject.Find("TitleScreen/Menu").GetComponent<BeginSceneTween>().RunTween(BeginSceneTween.TWEENFROM.BOTTOM, false, false);
		Assert.Equal("error: Play is off screen\n", Run("wait 1", "click Menu/Play"));
	}

	[Fact]
	public void ProfilesRefuseEmptyAndTakenNamesAndAreKeptAcrossRuns() {
		Restart("TitleScreen");
		// OK with no name typed creates no profile, so the count stays 0.
		Run("wait 2", "click FirstUser/OK", "wait 1");
		Assert.Equal(0, Players.GetUserCount());

		FirstUser("Alice");
		Assert.Contains("Welcome Alice", Show("TitleScreen/NameBar"));

		// The name Alice already belongs to the first profile, so OK is refused until another name
		// is typed.
		Run("click NameBar/Change", "wait 1", "click EditUser/Add", "wait 1", "type NewUser/Name Alice", "click NewUser/OK", "wait 1");
		Assert.Contains("Username already exists", Show("EditUser/NewUser"));
		Run("type NewUser/Name Bob", "click NewUser/OK", "wait 1");
		Assert.Equal("Bob", Players.CurrentUser.Name);

		Run("click NameBar/Change", "wait 1", "click EditUser/List/Alice", "wait 1", "click EditUser/Delete", "wait 1", "click DeleteDialog/OK", "wait 1");
		Assert.False(Players.UserExists("Alice"));

		// After the restart only Bob is listed. This shows that both the new profile and the
		// deletion were saved.
		Restart("TitleScreen");
		Run("wait 3");
		Assert.Equal(new[] { "Bob" }, Players.GetUserNames());
		Assert.Contains("Welcome Bob", Show("TitleScreen/NameBar"));
	}

	[Fact]
	public void DoneNeedsOneUser() {
		Restart("TitleScreen");
		FirstUser("Alice");
		// Deleting the only profile is allowed, but Done then refuses to close the editor and
		// shows a message.
		Run("click NameBar/Change", "wait 1", "click EditUser/Delete", "wait 1", "click DeleteDialog/OK", "wait 1", "click EditUser/Done", "wait 1");
		Assert.Equal(0, Players.GetUserCount());
		Assert.Contains("You must have at least one user.", Show("TitleScreen"));
	}

	[Fact]
	public void SettingsAreAppliedAndSaved() {
		Restart("TitleScreen");
		FirstUser("Alice");
		Run("click Menu/Options", "wait 1", "set Settings/Music 0.3", "set Settings/Sound 0.6", "set Settings/Cursor on", "set Settings/FullScreen on", "frames 1");
		// In full screen the test expects a width of 1920; in a window, 1024.
		Assert.Equal(1920, Screen.width);
		Run("set Settings/FullScreen off", "frames 1");
		Assert.Equal(1024, Screen.width);
		Run("click Settings/OK", "wait 1");
		Assert.Equal(0.3f, SoundManager.musicVolume);
		Assert.Contains("cursor CustomCursor", Show());

		Restart("TitleScreen");
		Run("wait 1");
		// These values are read after a restart, so they come from the saved settings and not from
		// the last run.
		SettingsDatabase.SettingsData saved = Databases.instance.Settings.Settings;
		Assert.Equal(0.6f, saved.SoundVolume);
		Assert.True(saved.CustomCursor);
	}

	[Fact]
	public void CardBacksNeedTheSnowFamily() {
		Restart("TitleScreen");
		FirstUser("Alice");
		Run("click Menu/Options", "wait 1", "click Settings/Cards", "wait 1");
		// The profile owns no snowFamily building, so the first card back cannot be chosen.
		Assert.Equal("error: Back1 cannot be clicked\n", Run("click ChangeCards/Back1"));
	}

	[Fact]
	public void ExitAsksThenQuits() {
		Restart("TitleScreen");
		FirstUser("Alice");
		// The exit dialog is present but off screen until Menu/Exit opens it.
		Assert.Equal("error: No is off screen\n", Run("click ExitDialog/No"));
		Run("click Menu/Exit", "wait 1", "click ExitDialog/No", "wait 1");
		// Answering No closes the dialog without asking the engine to quit.
		Assert.False(Engine.QuitRequested);
		Run("click Menu/Exit", "wait 1", "click ExitDialog/Yes", "wait 3");
		Assert.Contains("Seasons Greatings!", Show("TitleScreen/Curtains"));
		Assert.True(Engine.QuitRequested);
	}
}
