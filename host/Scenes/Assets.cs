// The shared assets: the prefabs that scenes wire by reference and the assets the game loads by path
// (ParticleSystems/SnowflakeExplosion, Prefabs/Levels/<name>, sounds). Level prefabs are laid out with the project's PyramidSpawner.
using CyroTix;
using UnityEngine;

public static partial class Scenes {
	public static Card CardPrefab;
	public static CollectedCard CollectedCardPrefab;
	public static GameObject TurnoverCardPrefab;
	public static ParticleEffectRunner SnowParticles, IceParticles, HollyParticles, PadlockParticles;
	public static LabelToast ToastPrefab;
	public static BonusProjectileMover BonusProjectilePrefab;
	// the CardBrush's prefabs: a card's place in a layout and the group the spawners put them in
	public static GameObject LayoutCardPrefab, CardGroupPrefab;
	// SolitaireLevelSet.levels and defaultLevel (levels after the last name)
	public static string[] LevelNames;
	public static SolitaireLevel DefaultLevel;

	public static void RegisterAssets() {
		GameObject card = Engine.Prefab("Card");
		CardPrefab = Add<Card>(card);
		Add<tk2dSprite>(card);
		CardPrefab.iceOverlay = Overlay(card, "Ice");
		CardPrefab.padlockOverlay = Overlay(card, "Padlock");
		CardPrefab.snowOverlay = Overlay(card, "Snow");
		CardPrefab.hollyOverlay = Overlay(card, "Holly");

		GameObject collected = Engine.Prefab("CollectedCard");
		CollectedCardPrefab = Add<CollectedCard>(collected);
		Add<tk2dSprite>(collected);
		CollectedCardPrefab.particles = Add<ParticleSystem>(Obj("Particles", collected.transform));
		CollectedCardPrefab.particles.gameObject.SetActive(false);

		TurnoverCardPrefab = Engine.Prefab("TurnoverCard");
		DeckCardTurnover turnover = Add<DeckCardTurnover>(TurnoverCardPrefab);
		turnover.spinner = Obj("Spinner", TurnoverCardPrefab.transform).transform;
		turnover.mySprite = Add<tk2dSprite>(Obj("Sprite", turnover.spinner));

		SnowParticles = Particles("SnowParticles", "snowParticle");
		IceParticles = Particles("IceParticles", "iceParticle");
		HollyParticles = Particles("HollyParticles", "hollyParticle");
		PadlockParticles = Particles("PadlockParticles", "padlockParticle");
		Engine.RegisterAsset("ParticleSystems/SnowflakeExplosion", Add<ParticleSystem>(Engine.Prefab("SnowflakeExplosion")).gameObject);

		GameObject toast = Engine.Prefab("Toast");
		Add<UILabel>(toast);
		ToastPrefab = Add<LabelToast>(toast);

		GameObject bonus = Engine.Prefab("BonusProjectile");
		BonusProjectilePrefab = Add<BonusProjectileMover>(bonus);
		Set(BonusProjectilePrefab, "sparks", Looping(Obj("Sparks", bonus.transform)));
		Set(BonusProjectilePrefab, "snowflakes", Looping(Obj("Snowflakes", bonus.transform)));

		CardGroupPrefab = Engine.Prefab("CardGroup");
		LayoutCardPrefab = Engine.Prefab("LayoutCard");
		Add<CardSpawner>(LayoutCardPrefab).cardPrefab = CardPrefab;
		Add<BoxCollider>(LayoutCardPrefab).size = new Vector3(0.5f, 0.7f, 100f);

		// the sounds the game loads by name: the groups a building purchase and a calendar door play from, the level end song
		Engine.RegisterAsset("SFX/PurchaseBuilding/purchaseBuilding", new AudioClip { name = "purchaseBuilding" });
		Engine.RegisterAsset("SFX/AdventCalendar/adventCalendar", new AudioClip { name = "adventCalendar" });
		Engine.RegisterAsset("09 CS_TBL - Level CompleteShort", new AudioClip { name = "09 CS_TBL - Level CompleteShort", length = 3f });

		RegisterLevels();
	}

	static GameObject Overlay(GameObject card, string name) {
		GameObject go = Obj(name, card.transform);
		Add<tk2dSprite>(go).SetSprite(name.ToLower());
		return go;
	}

	static ParticleEffectRunner Particles(string name, string sound) {
		GameObject go = Engine.Prefab(name);
		ParticleEffectRunner runner = Add<ParticleEffectRunner>(go);
		runner.particles = Add<ParticleSystem>(go);
		runner.soundClipName = sound;
		return runner;
	}

	static ParticleSystem Looping(GameObject go) {
		ParticleSystem p = Add<ParticleSystem>(go);
		p.loop = true;
		return p;
	}

	// a CardBrush for the layout spawner on this object
	static void Brush(GameObject tool) {
		CardBrush brush = Add<CardBrush>(tool);
		brush.cardGroupPrefab = CardGroupPrefab;
		brush.cardPrefab = LayoutCardPrefab;
	}

	// Levels: three peaks "PeakA".."PeakC" (PyramidSpawner pointing down, inverted: rows of 1, 2, 3, 4 cards, the lower row nearer).
	// In each peak "Card 0" is the apex, 1-2 the second row, 3-5 the third, 6-9 the bottom (surface) row.
	static void RegisterLevels() {
		SolitaireLevel l = Level("Tutorial", 12, CardData.Cards.d4);
		// the tutorial's path from d4: s5 .. s9, back down h8 .. h2, the ace, then the king
		CardData.Cards[] path = { CardData.Cards.s5, CardData.Cards.s6, CardData.Cards.s7, CardData.Cards.s8,
			CardData.Cards.s9, CardData.Cards.h8, CardData.Cards.c7, CardData.Cards.d6,
			CardData.Cards.h5, CardData.Cards.c4, CardData.Cards.d3, CardData.Cards.h2 };
		for (int i = 0; i < path.Length; i++) {
			Spot(l, i / 4, 6 + i % 4).keCardID = path[i];
		}
		Spot(l, 0, 3).keCardID = CardData.Cards.sA;
		Spot(l, 0, 4).keCardID = CardData.Cards.dK;

		DefaultLevel = Level("Default", 16, CardData.Cards.c2);

		l = Level("IcePadlock", 16, CardData.Cards.c2);
		Spot(l, 0, 6).ice = Spot(l, 1, 9).ice = Spot(l, 2, 7).ice = true;
		Spot(l, 0, 4).padlock = Spot(l, 1, 4).padlock = Spot(l, 2, 4).padlock = true;

		l = Level("Holly", 16, CardData.Cards.c2);
		Spot(l, 0, 7).doubled = Spot(l, 1, 6).doubled = Spot(l, 1, 9).doubled = Spot(l, 2, 8).doubled = true;

		l = Level("KeysSnow", 16, CardData.Cards.c2);
		Spot(l, 0, 9).key = Spot(l, 2, 6).key = true;
		Spot(l, 0, 0).locked = Spot(l, 1, 0).locked = Spot(l, 2, 0).locked = Spot(l, 1, 4).locked = true;

		LevelNames = new string[] { "Tutorial", "Default", "IcePadlock", "Default", "Default", "Holly",
			"Default", "Default", "Default", "Default", "Default", "Default", "KeysSnow" };
	}

	static CardSpawner Spot(SolitaireLevel level, int peak, int card) {
		return level.transform.GetChild(peak).GetChild(card).GetComponent<CardSpawner>();
	}

	// a level prefab registered as Prefabs/Levels/<name>, its three peaks laid out by a PyramidSpawner
	static SolitaireLevel Level(string name, int deckCardsRequired, CardData.Cards firstDeckCard) {
		GameObject go = Engine.Prefab(name);
		SolitaireLevel level = Add<SolitaireLevel>(go);
		level.cardsInDeckRequired = deckCardsRequired;
		level.FirstDeckCard = firstDeckCard;
		level.deployedCardsCount = 30;
		Set(level, "collectedCard", CollectedCardPrefab);
		Set(level, "turnoverCard", TurnoverCardPrefab);

		GameObject tool = Obj("PyramidSpawner", null, typeof(PyramidSpawner));
		Brush(tool);
		PyramidSpawner pyramid = tool.GetComponent<PyramidSpawner>();
		pyramid.pyramidAngle = PyramidSpawner.Direction.down;
		pyramid.invert = true;
		pyramid.height = 4;
		pyramid.xSpacing = 0.6f;
		pyramid.ySpacing = 0.3f;
		for (int i = 0; i < 3; i++) {
			pyramid.CreateCards();
			GameObject group = GameObject.Find("CardGroup(Clone)");
			group.name = "Peak" + (char)('A' + i);
			group.transform.position = new Vector3(-3.6f + 2.4f * i, -1.2f, 0f);
			group.transform.parent = go.transform;
		}
		Object.DestroyImmediate(tool);
		Engine.RegisterAsset("Prefabs/Levels/" + name, go);
		return level;
	}
}
