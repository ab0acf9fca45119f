// The start-up scenes: Boot (the Databases object and the audio manager, kept across scenes), the publisher's
// splash (click it to go on) and the title screen (profiles, settings, credits, card backs, exit).
// The title is laid out in pixels under its root, scaled as NGUI's UIRoot; dialogs wait off screen and slide to the centre.
using System;
using CyroTix;
using Holoville.HOTween;
using UnityEngine;

public static partial class Scenes {
	static void RegisterTitle() {
		Engine.RegisterScene("Boot", () => {
			EnsureDatabases();
			GameObject db = GameObject.Find("Databases");
			Add<BootSceneScript>(db);
			Add<SetFrameRate>(db);
		});
		Engine.RegisterScene("GARNOREN_Splash", Title.Splash);
		Engine.RegisterScene("TitleScreen", Title.Build);
	}

	// The Boot scene's objects that live on through every scene; a scene started on its own makes them if they are missing.
	public static void EnsureDatabases() {
		if (GameObject.Find("Databases") != null)
			return;
		GameObject db = Obj("Databases", null, typeof(Databases));
		SolitaireLevelSet levels = Add<SolitaireLevelSet>(db);
		levels.levels = LevelNames;
		levels.defaultLevel = DefaultLevel;
		Add<GARNORENResolutionHandler>(db);
		Obj("GARNORENAudio", null, typeof(GARNORENAudioManager), typeof(GARNORENAudio));
	}

	static class Title {
		// names a user's label in the profile list after the user, so that it can be clicked by name
		class UserLabelName : MonoBehaviour {
			void Start() {
				name = GetComponent<UILabel>().text;
			}
		}

		static UIInput NameInput(string name, Transform parent, float y) {
			GameObject go = Label(name, parent, "", 0, y).gameObject;
			TweenColor flash = Add<TweenColor>(go);
			flash.from = Color.red;
			flash.enabled = false;
			return Add<UIInput>(go);
		}

		public static void Splash() {
			GameObject splash = Obj("Splash");
			Add<BoxCollider>(splash);
			Add<ToScene>(splash).sceneName = "TitleScreen";
			Transform t = splash.transform;

			UITexture logo = Add<UITexture>(Obj("Logo", t));
			logo.alpha = 0;
			BeginSceneFadeIn fade = Add<BeginSceneFadeIn>(logo.gameObject);
			GameObject fake = Sprite("FakeCard", t, "logoCard").gameObject;
			GameObject card = Sprite("Card", t, "logoCard").gameObject;
			card.SetActive(false);
			Add<LogoCardSpinner>(card);
			GameObject pyzaz = Obj("Pyzaz", t);
			pyzaz.SetActive(false);
			Add<ParticleSystem>(pyzaz).loop = true;
			Set(fade, "fakeCard", fake);
			Set(fade, "realCard", card);
			Set(fade, "pyzaz", pyzaz);

			AddCurtains(t);
			t.localScale = Vector3.one * UIScale;
		}

		public static void Build() {
			EnsureDatabases();
			GameObject title = Obj("TitleScreen");
			Transform root = title.transform;
			ScreenFader fader = Add<ScreenFader>(title);
			Dialogs dialogs = Add<Dialogs>(title);
			FirstTimeUser first = Add<FirstTimeUser>(title);

			Sprite("Background", root, "titleBackground");
			GameObject lapland = Sprite("Lapland", root, "logoLapland").gameObject;
			GameObject solitaire = Sprite("Solitaire", root, "logoSolitaire").gameObject;
			lapland.SetActive(false);
			solitaire.SetActive(false);

			// the menu slides in from below as the scene begins
			GameObject menu = Obj("Menu", root);
			BeginSceneTween slide = Add<BeginSceneTween>(menu);
			slide.tweenDir = BeginSceneTween.TWEENFROM.BOTTOM;
			slide.tweenIn = true;
			slide.m_easyType = EaseType.EaseOutSine;
			Add<ToScene>(Button("Play", menu.transform, null, 0, 0)).sceneName = "Game";
			GameObject options = Button("Options", menu.transform, null, 0, -80);
			Add<ExitButton>(Button("Exit", menu.transform, null, 0, -160));

			// the bottom bar: "Welcome <name>" and the button that opens the profiles
			GameObject bar = Node("NameBar", root, 0, -320);
			UILabel welcome = Label("Welcome", bar.transform, "", 0, -100);
			LabelNameSet nameSet = Add<LabelNameSet>(welcome.gameObject);
			Set(nameSet, "welcomeLabel", welcome);
			nameSet.Lapland = lapland;
			nameSet.Solitaire = solitaire;
			GameObject change = Button("Change", bar.transform, null, 300, 0);
			UserChangeButton changer = Add<UserChangeButton>(change);

			fader.background = Sprite("Fader", root, "black", 0);

			// the profile box: the first user's name, or the list of profiles; it slides in from the left
			GameObject showPos = Node("ShowPos", root);
			GameObject hidePos = Node("HidePos", root, -1500, 0);
			GameObject box = Node("UserBox", root, -1500, 0);
			InputBoxMover mover = Add<InputBoxMover>(box);
			Set(mover, "showPos", showPos);
			Set(mover, "hidePos", hidePos);

			GameObject firstUser = Obj("FirstUser", box.transform);
			Label("Prompt", firstUser.transform, "Please enter your name", 0, 100);
			UIInput firstName = NameInput("Name", firstUser.transform, 0);
			Button("OK", firstUser.transform, first.SubmitButtonPressed, 0, -100);

			GameObject edit = Obj("EditUser", box.transform);
			edit.SetActive(false);
			EditUsers users = Add<EditUsers>(edit);
			GameObject userLabel = Engine.Prefab("UserLabel");
			Add<UILabel>(userLabel).height = 40;
			Add<UIButton>(userLabel);
			Add<UserEditLabel>(userLabel);
			Add<UserLabelName>(userLabel);
			Set(users, "instantiateUser", userLabel);
			Set(users, "scrollPanel", Node("List", edit.transform, 0, 150));
			Set(users, "editMenu", mover);
			Set(users, "bottomBar", nameSet);
			Button("Add", edit.transform, users.AddButtonPressed, -300, -200);
			Button("Switch", edit.transform, users.SwitchButtonPressed, -100, -200);
			Button("Delete", edit.transform, users.DeleteButtonPressed, 100, -200);
			Button("Done", edit.transform, users.DoneButtonPressed, 300, -200);

			GameObject add = Node("NewUser", edit.transform, 0, 0);
			add.SetActive(false);
			AddNewUser adder = Add<AddNewUser>(add);
			Set(adder, "descriptionText", Label("Description", add.transform, "Enter the new player's name", 0, 100));
			Set(adder, "inputBox", NameInput("Name", add.transform, 0));
			UILabel note = Label("Message", add.transform, "", 0, 50);
			note.alpha = 0;
			Set(adder, "notification", note);
			Set(adder, "userList", users);
			Set(adder, "bottomBar", nameSet);
			Button("OK", add.transform, adder.SubmitPressed, -100, -100);
			Button("Cancel", add.transform, adder.CancelPressed, 100, -100);
			Set(users, "NewUserDialog", adder);

			OKCancelDialog delete = Dialog("DeleteDialog", root, "OK", "Cancel", true);
			Set(users, "confirmationDialog", delete);
			// "Enjoy the game !": the buttons keep their own words (Show is given empty ones)
			OKCancelDialog playStyle = Dialog("PlayStyle", root, "Relaxed", "Timed", false);
			dialogs.okCancel = Dialog("ExitDialog", root, "Yes", "No", true);

			Set(first, "inputText", firstName);
			Set(first, "nameBoxContainer", box);
			Set(first, "nameBar", bar);
			Set(first, "WelcomeLabel", welcome.gameObject);
			Set(first, "firstUserDialog", firstUser);
			Set(first, "editUserDialog", edit);
			Set(first, "hidePos", hidePos);
			Set(first, "inputBox", mover);
			Set(first, "confirmDelete", delete.gameObject);
			Set(first, "relaxedOrTimed", playStyle);
			Set(changer, "ourBar", bar);
			Set(changer, "editBox", mover);
			Set(changer, "firstUserDialog", firstUser);
			Set(changer, "editUserDialog", edit);

			Settings(root, options);
			AddCurtains(root);
			root.localScale = Vector3.one * UIScale;
		}

		// the settings dialog (from the right) with the credits (from below) and the card backs (from the right)
		static void Settings(Transform root, GameObject options) {
			ChangeCards cards;
			SettingsMenu menu = Scenes.Settings(root, 1500, 0, out cards);
			Set(Add<OptionsButton>(options), "ourSettings", menu);
			Set(menu, "OKButton", Button("OK", menu.transform, menu.OnOK, 0, -250));
			Button("Cards", menu.transform, menu.OnChangeCards, 150, -150);
			// ChangeCards asks HudPowerups how far the snowFamily building unlocks the backs
			Add<HudPowerups>(cards.gameObject);
		}
	}
}
