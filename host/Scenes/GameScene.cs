// The Game scene: the village (map, shop bar, upgrade dialog, advent calendar, settings), the level controller with
// the in-game screen (deck, top card, HUD, pause menu, settings, level end), the tutorials and the dialogs.
// The UI is laid out in pixels under the Game root, which is scaled as NGUI's UIRoot once built.
using System;
using CyroTix;
using I2.Loc;
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// The shop item prefab is made once here, at registration. Every build of the Game scene hands
	/// that same prefab to the shop bar.
	/// </summary>
	static void RegisterGame() {
		GameScene.RegisterShopItem();
		Engine.RegisterScene("Game", GameScene.Build);
	}

	/// <summary>
	/// The static fields hold what the current build has made, so the Build methods can wire into
	/// one another; each build overwrites them. This fixes the order in Build: dialog comes from
	/// BuildDialogs, and ui and deck from BuildInGame. BuildVillage's settings read lc and deck, so
	/// BuildVillage has to follow both.
	/// </summary>
	static class GameScene {
		static ShopItem shopItemPrefab;
		static GameController gc;
		static SolitaireLevelController lc;
		static IngameUI ui;
		static OKCancelDialog dialog;
		static DeckManager deck;

		// names a shop item after its building, so that it can be clicked by name
		class ShopItemName : MonoBehaviour {
			/// <summary>
			/// The rename waits for Start, so m_Building has to be assigned to the item before its
			/// first frame.
			/// </summary>
			void Start() {
				name = GetComponent<ShopItem>().m_Building.name;
			}
		}

		/// <summary>
		/// Each item gets a sprite, a collider to take clicks, the renaming script and a Glow child
		/// sprite.
		/// </summary>
		public static void RegisterShopItem() {
			GameObject item = Engine.Prefab("ShopItem");
			shopItemPrefab = Add<ShopItem>(item);
			shopItemPrefab.mySprite = Add<UISprite>(item);
			Add<BoxCollider>(item);
			Add<ShopItemName>(item);
			shopItemPrefab.myGlow = Add<UISprite>(Obj("Glow", item.transform));
		}

		/// <summary>
		/// An alpha of 0 keeps a sprite hidden until it is used, as with the deck's Peek and End
		/// sprites.
		/// </summary>
		static tk2dSprite Card(string name, Transform parent, float alpha = 1) {
			tk2dSprite s = Add<tk2dSprite>(Obj(name, parent));
			s.color = new Color(1, 1, 1, alpha);
			return s;
		}

		static Localize Text(string name, Transform parent, float alpha = 1) {
			GameObject go = Obj(name, parent);
			Add<UILabel>(go).alpha = alpha;
			return Add<Localize>(go);
		}

		/// <summary>
		/// Looping systems play on awake; one-shot ones stay idle until they are played.
		/// </summary>
		static ParticleSystem Particles(string name, Transform parent, bool loop) {
			ParticleSystem p = Add<ParticleSystem>(Obj(name, parent));
			p.loop = loop;
			p.playOnAwake = loop;
			return p;
		}

		public static void Build() {
			// The Databases object must exist before its player manager is read. A run that starts
			// here gets one user named Player if no user is current.
			EnsureDatabases();
			// started on its own rather than from the title screen, the game is played by a new player
			PlayerManager players = GameObject.Find("Databases").GetComponent<Databases>().playerManager;
			if (players.CurrentUser == null)
				players.AddNewUser("Player");
			GameObject game = Obj("Game");
			Transform root = game.transform;
			gc = Add<GameController>(game);
			MetaScreenController meta = Add<MetaScreenController>(game);
			Add<HudPowerups>(game);
			gc.metaController = meta;
			gc.levelMusic = new AudioClip[] { new AudioClip { name = "Level Music 1" }, new AudioClip { name = "Level Music 2" }, new AudioClip { name = "Level Music 3" } };
			gc.metaMusic = new AudioClip { name = "Village Music" };
			gc.snowParticles = Particles("Snow", root, true);

			// The level controller shares the card prefab and the four particle prefabs made by
			// RegisterAssets, which RegisterAll runs before any scene is built.
			lc = Add<SolitaireLevelController>(Obj("Level", root));
			lc.cardPrefab = CardPrefab;
			Set(lc, "effectTarget", Obj("Effects", lc.transform).transform);
			Set(lc, "pSnow", SnowParticles);
			Set(lc, "pIce", IceParticles);
			Set(lc, "pHolly", HollyParticles);
			Set(lc, "pPadlock", PadlockParticles);
			gc.levelController = lc;

			// Dialogs come first because the in-game UI and the calendar wire in the Yes/No dialog
			// built there.
			BuildDialogs(root);
			BuildInGame(root);
			BuildVillage(root, meta);
			BuildTutorials(root);

			AddCurtains(root);

			// Everything is placed in pixels, and scaling the root rescales the whole layout at
			// once.
			root.localScale = Vector3.one * UIScale;
		}

		static void BuildDialogs(Transform root) {
			// One Yes/No dialog serves the game controller, the in-game UI and the advent
			// calendar.
			dialog = Dialog("Dialog", root, "Yes", "No", false);
			gc.okCancel = dialog;

			GameObject c = Obj("Character", root);
			CharacterDialog cd = Add<CharacterDialog>(c);
			// The fade starts as fully transparent black.
			cd.BackFadeSprite = Sprite("Fade", c.transform, "black", 0);
			cd.BackFadeSprite.color = new Color(0, 0, 0, 0);
			cd.Character = Sprite("Helper", c.transform, "character", 1, 1024, 0).transform;
			cd.LabelMover = Node("Message", c.transform, 0, 728).transform;
			cd.DialogLabel = Label("Text", cd.LabelMover);
			Button("OK", cd.LabelMover, cd.DoHide, 0, -100);
		}

		static void BuildVillage(Transform root, MetaScreenController meta) {
			GameObject v = Obj("Village", root);
			Transform t = v.transform;
			meta.MetaUI = v;
			meta.CloudsText = Add<UITexture>(Obj("Clouds", t));
			BuildingManager map = BuildMap(t);
			Button("Play", t, gc.StartGame, 0, -200);

			// The upgrade dialog starts at y 800, where this scene's calendar, pause menu and
			// level end dialogs also wait.
			UpgradeUIBoxManager upgrade = Add<UpgradeUIBoxManager>(Node("Upgrade", t, 0, 800));
			Transform u = upgrade.transform;
			upgrade.buildingManager = map;
			upgrade.buildingTitle = Text("Title", u);
			upgrade.buildingImage = Sprite("Image", u, null);
			upgrade.price = Label("Price", u);
			upgrade.buildingDescription = Text("Description", u);
			upgrade.dependency = Text("Requires", u);
			// There are two button groups: Buy and Cancel for when the building can be bought, and
			// a single OK for when it cannot.
			upgrade.m_CanPurchaseButtons = Obj("CanBuy", u);
			Button("Buy", upgrade.m_CanPurchaseButtons.transform, upgrade.AttemptPurchase, -120, -150);
			Button("Cancel", upgrade.m_CanPurchaseButtons.transform, upgrade.DoHide, 120, -150);
			upgrade.m_CannotPurchaseButtons = Obj("CannotBuy", u);
			Button("OK", upgrade.m_CannotPurchaseButtons.transform, upgrade.DoHide, 0, -150);

			// Built here, after BuildInGame has set deck, which BuildSettings wires into the card
			// changer.
			SettingsMenu settings = BuildSettings(t, true);

			meta.topBar = Mover(Node("TopBar", t, 0, 100));
			Transform top = meta.topBar.transform;
			Add<DayLabel>(Label("Day", top, -400, 320).gameObject);
			Add<GoldValueBinding>(Label("Coins", top, 400, 320).gameObject);
			Button("Calendar", top, meta.ShowAdventCalendar, -150, 320);
			Button("Settings", top, settings.DoShowMeta, 0, 320);
			Button("Title", top, gc.QuitToTitle, 150, 320);

			// The shop sits 300 below the item bar node, at y -450 in the village.
			meta.itemBar = Mover(Node("ItemBar", t, 0, -150));
			GameObject shop = Node("Shop", meta.itemBar.transform, 0, -300);
			ShopItemBar bar = Add<ShopItemBar>(shop);
			gc.itemBar = bar;
			bar.m_BuildingPrefab = shopItemPrefab;
			bar.m_BuildingController = map;
			bar.m_UpgradeDialog = upgrade;
			bar.barBack = Sprite("Back", shop.transform, "shopBar");
			GameObject grid = Obj("Grid", shop.transform);
			Add<UIGrid>(grid);
			bar.m_Scroller = Add<UICenterOnChild>(grid);
			bar.m_LeftButton = Add<UIButton>(Button("Left", shop.transform, bar.OnScrollLeft, -440));
			bar.m_RightButton = Add<UIButton>(Button("Right", shop.transform, bar.OnScrollRight, 440));
			// The tooltip starts invisible, 80 pixels above the bar.
			Localize tip = Text("Tooltip", shop.transform, 0);
			tip.transform.localPosition = new Vector3(0, 80, 0);
			bar.m_ToolTip = Add<PurchaseBarTooltip>(tip.gameObject);

			AdventCalendarPanel panel = Add<AdventCalendarPanel>(Node("Calendar", t, 0, 800));
			meta.calendar = panel;
			panel.mDialog = dialog;
			panel.gController = gc;
			Button("Close", panel.transform, panel.DoHide, 440, 300);
			// The 24 doors stand in three rows of eight, 120 apart across and 200 apart down: i =
			// 9 gives x = -420 + 1 * 120 = -300 and y = 220 - 1 * 200 = 20. doorNumber is
			// zero-based while names and sprites count from 1, so door 9 is Day10 and uses
			// calendarDoor10.
			for (int i = 0; i < 24; i++) {
				GameObject d = Node("Day" + (i + 1), panel.transform, -420 + i % 8 * 120, 220 - i / 8 * 200);
				AdventCalendarDoor door = Add<AdventCalendarDoor>(d);
				door.doorNumber = i;
				door.DoorImage = Sprite("Door", d.transform, "calendarDoor" + (i + 1));
				door.OpenDoor = Sprite("Open", d.transform, "calendarOpen" + (i + 1));
				door.numberImg = Sprite("Number", d.transform, "medalRound", 1, 0, -60);
				door.leftStar = Sprite("LeftStar", d.transform, "medalStar", 1, -40, -60).gameObject;
				door.rightStar = Sprite("RightStar", d.transform, "medalStar", 1, 40, -60).gameObject;
				door.particles = Particles("Sparkle", d.transform, false);
			}
		}

		/// <summary>
		/// moveTime and openTime are set by name, as the inspector set them.
		/// </summary>
		static PurchaseBarMover Mover(GameObject bar) {
			PurchaseBarMover m = Add<PurchaseBarMover>(bar);
			Set(m, "moveTime", 0.5f);
			Set(m, "openTime", 3f);
			return m;
		}

		// each building of the village (mainTree, ...) has four levels, named as the buildings' data names them
		static BuildingManager BuildMap(Transform village) {
			// The ten buildings stand 100 pixels apart from x -450 to 450, and every odd one is
			// raised by 120: b = 3, paths, sits at (-150, 120).
			string[] buildings = { "mainTree", "snowFamily", "elfHouses", "paths", "sweetShop", "postOffice", "bakery", "reindeerBarn", "workshop", "santaHouse" };
			BuildingManager map = Add<BuildingManager>(Obj("Map", village));
			for (int b = 0; b < buildings.Length; b++) {
				BuildingController bc = Add<BuildingController>(Node(buildings[b], map.transform, -450 + 100 * b, b % 2 * 120));
				bc.toolTip = Text("Tooltip", bc.transform, 0).gameObject;
				bc.particles = Particles("Sparkle", bc.transform, false);
				// Each level view is named after its building plus 1 to 4 (mainTree1 ..
				// mainTree4), and its image sprite takes that name. The image carries a collider
				// and NotifyParentOnHover to take the pointer, and the glow starts invisible.
				bc.buildingLevels = new GameObject[4];
				for (int i = 0; i < 4; i++) {
					string name = buildings[b] + (i + 1);
					MapBuildingView view = Add<MapBuildingView>(Obj(name, bc.transform));
					UISprite image = Sprite("Image", view.transform, name);
					Add<BoxCollider>(image.gameObject);
					Add<NotifyParentOnHover>(image.gameObject);
					view.m_BuildingImages = new[] { image };
					view.m_BuildingGlows = new[] { Sprite("Glow", view.transform, name + "glow", 0) };
					bc.buildingLevels[i] = view.gameObject;
				}
			}
			return map;
		}

		// the settings dialog: in the village it slides in as a dialog (the *Meta methods), in the level from the side
		static SettingsMenu BuildSettings(Transform parent, bool inVillage) {
			// In the village the dialog waits at (0, 800), and in the level at (1500, 0). It wires
			// in the current lc and deck, so both must already be built.
			ChangeCards cards;
			SettingsMenu menu = Settings(parent, inVillage ? 0 : 1500, inVillage ? 800 : 0, out cards);
			Set(cards, "levelController", lc);
			Set(cards, "deckManager", deck);
			Add<IngameMenuDialog>(menu.gameObject);
			// In the village the card changer is a dialog of its own, and both buttons call the
			// Meta handlers. In the level, OK hands back to the level controller.
			if (inVillage) {
				Add<IngameMenuDialog>(cards.gameObject);
				Button("Cards", menu.transform, menu.OnShowChangeCardsMeta, 150, -150);
				Button("OK", menu.transform, menu.OnOKMeta, 0, -250);
			} else {
				Button("Cards", menu.transform, menu.OnChangeCards, 150, -150);
				Button("OK", menu.transform, lc.OnHideSettingsMenu, 0, -250);
			}
			return menu;
		}

		static void BuildInGame(Transform root) {
			// ui is stored before anything else so that BuildLevelEnd can wire into it.
			ui = Add<IngameUI>(Obj("InGame", root));
			gc.ingameUI = ui;
			lc.UserInterface = ui;
			Set(ui, "controller", lc);
			Set(ui, "okCancel", dialog);
			Set(ui, "bonusProjectile", BonusProjectilePrefab);
			GameObject screen = Obj("Screen", ui.transform);
			Transform s = screen.transform;
			Set(ui, "screen", screen);

			// the deck (click it for the next card, hover it to peek) and the top card
			GameObject d = Node("Deck", s, -360, -280);
			Add<BoxCollider>(d);
			deck = Add<DeckManager>(d);
			// Five card sprites show the deck; Peek and End start hidden at alpha 0.
			deck.cardSprites = new tk2dSprite[5];
			for (int i = 0; i < deck.cardSprites.Length; i++) {
				deck.cardSprites[i] = Card("Card" + (i + 1), d.transform);
			}
			deck.spySprite = Card("Peek", d.transform, 0);
			deck.endCardHighlight = Card("End", d.transform, 0);
			ui.CardDeckPosition = d.transform;
			Set(lc, "deckManager", deck);
			Add<DeckCountLabel>(Label("Count", d.transform, 0, -60).gameObject).controller = lc;
			GameObject top = Node("TopCard", s, 0, -280);
			Add<tk2dSprite>(top);
			Set(lc, "topCard", Add<TopCard>(top));
			ui.collectableCardRoot = Node("Collectables", s, 360, -280).transform;

			// the HUD: powerups with their counters, menu, gold, level, day, run meter, toasts
			GameObject undo = Button("Undo", s, lc.OnUndoPressed, 440, -300);
			Add<UndoCounterLabel>(Label("Count", undo.transform).gameObject);
			GameObject joker = Button("Joker", s, lc.OnPowerupJokerPressed, 440, -200);
			Add<PowerupButtonJoker>(joker);
			Add<JokerCounterLabel>(Label("Count", joker.transform).gameObject);
			ui.jokerPowerupButton = joker.transform;
			GameObject clear = Button("ClearTop", s, lc.OnPowerupClearTopCards, 440, -100);
			Set(ui, "clearTopButton", Add<PowerupButtonClearTop>(clear));
			Add<RemoveTopCardsRemainingLabel>(Label("Count", clear.transform).gameObject);
			GameObject turn = Button("TurnToFace", s, lc.OnTurnToFaceCards, 440, 0);
			Set(ui, "turnoverButton", Add<PowerupButtonTurnover>(turn));
			Add<TurnToFaceRemainingLabel>(Label("Count", turn.transform).gameObject);
			Button("Pause", s, lc.OnShowIngameMenu, 440, 320);
			Add<LevelGoldCollectedLabel>(Label("Gold", s, 400, 320).gameObject).controller = lc;
			Add<LevelLabel>(Label("Level", s, -440, 320).gameObject);
			Add<DayLabel>(Label("Day", s, -300, 320).gameObject);
			// The run meter fills its sprite at the top centre.
			ImageFill meter = Add<ImageFill>(Node("RunMeter", s, 0, 320));
			meter.targetFilledSprite = Sprite("Fill", meter.transform, "runMeter");
			Set(ui, "runMeter", meter);
			Add<LabelToastCreator>(Obj("Toasts", s)).ToastPrefab = ToastPrefab;

			// The pause menu waits at y 800. Its four buttons stand 100 apart, from Resume at 100
			// down to Settings at -200.
			InGameMenu menu = Add<InGameMenu>(Node("Menu", s, 0, 800));
			Add<IngameMenuDialog>(menu.gameObject);
			Set(ui, "inGameMenu", menu);
			Button("Resume", menu.transform, lc.OnInGameMenuOK, 0, 100);
			Button("Restart", menu.transform, lc.OnRestartLevelPressed, 0, 0);
			Button("Quit", menu.transform, lc.OnQuitLevelPressed, 0, -100);
			Button("Settings", menu.transform, lc.OnShowSettingsMenu, 0, -200);

			// The in-game settings dialog is parented under the fader, whose black background
			// starts transparent.
			ScreenFader fader = Add<ScreenFader>(Obj("Fader", s));
			fader.background = Sprite("Back", fader.transform, "black", 0);
			Set(ui, "settingsMenu", BuildSettings(fader.transform, false));

			BuildLevelEnd(s);
			// The completed-game dialog uses the same LevelEndDialog type and, like the level end
			// dialog, starts inactive.
			LevelEndDialog completed = Add<LevelEndDialog>(Node("Completed", s, 0, 800));
			Button("OK", completed.transform, completed.OnClose, 0, -200);
			completed.gameObject.SetActive(false);
			gc.completedGameDialog = completed;

			// The curtain is made last under ui and starts transparent.
			Set(ui, "curtain", Sprite("Curtain", ui.transform, "black", 0));
		}

		// the level end dialog: the deck's four score rows, the stars (HandRunManager), day and coins, Next
		static void BuildLevelEnd(Transform screen) {
			// There are four score rows, one per deck hand (deckHandIdx 0 to 3), 60 apart, so y is
			// 150, 90, 30 and -30. In each row the labels stand at x -240, -80, 80 and 240, and
			// the star, hidden at alpha 0, shares x 240 with the card count.
			LevelEndDialog end = Add<LevelEndDialog>(Node("LevelEnd", screen, 0, 800));
			Transform e = end.transform;
			Set(ui, "levelEndDialog", end);
			Add<LevelEndDayLabel>(Label("Day", e, 0, 300).gameObject);
			Add<PlayerTotalGold>(Label("TotalCoins", e, -200, 240).gameObject);
			ChocolateCoinsLabel deckCoins = Add<ChocolateCoinsLabel>(Obj("DeckCoins", e));
			deckCoins.coinCount = Add<UILabel>(deckCoins.gameObject);
			LevelEndScoreRow[] rows = new LevelEndScoreRow[4];
			for (int i = 0; i < rows.Length; i++) {
				rows[i] = Add<LevelEndScoreRow>(Node("Row" + (i + 1), e, 0, 150 - 60 * i));
				Transform r = rows[i].transform;
				rows[i].deckHandIdx = i;
				rows[i].GoldLabel = Label("Gold", r, -240);
				rows[i].LongestRunLabel = Label("Run", r, -80);
				rows[i].ScoreLabel = Label("Score", r, 80);
				rows[i].CardsRemainLabel = Label("Cards", r, 240);
				rows[i].star = Sprite("Star", r, "medalStar", 0, 240);
			}
			// HandRunManager gets the rows and three sprites for the star states.
			HandRunManager stars = Add<HandRunManager>(Node("Stars", e, 0, -120));
			stars.rows = rows;
			stars.unlockLabel = Label("Message", stars.transform);
			stars.runUnlocks = Obj("Unlocks", stars.transform);
			stars.starSprite = Sprite("Star", stars.runUnlocks.transform, "medalStar");
			stars.fullyCompletedSprite = Sprite("DayCompleted", stars.runUnlocks.transform, "medalFull");
			stars.notUnlockedSprite = Sprite("NoStar", stars.runUnlocks.transform, "medalRound");
			Button("Next", e, end.OnClose, 0, -260);
			end.gameObject.SetActive(false);
		}

		// level 1's tutorial: arrows along the first moves (s5, back down from s9, the ace)
		static void BuildTutorials(Transform root) {
			// There are three arrows: First to the left at -60, Reverse to the right at 60 and Ace
			// above at 100. All three are listed in bobArrows.
			gc.tutorials = Add<TutorialRunner>(Obj("Tutorials", root));
			TutorialLevel1 t1 = Add<TutorialLevel1>(Obj("Level1", gc.tutorials.transform));
			t1.tutorialItems = Obj("Arrows", t1.transform);
			Transform a = t1.tutorialItems.transform;
			UISprite first = Sprite("First", a, "arrow", 1, -60, 0), reverse = Sprite("Reverse", a, "arrow", 1, 60, 0), ace = Sprite("Ace", a, "arrow", 1, 0, 100);
			t1.firstArrow = first.gameObject;
			t1.reverseArrow = reverse.gameObject;
			t1.aceArrow = ace.gameObject;
			t1.bobArrows = new[] { first, reverse, ace };
		}
	}
}
