// The designers' tool scenes: AIRun (AI plays every level prefab), SeedsGenerator (level seeds), LayoutTools (card layout spawners).
using CyroTix;
using UnityEngine;

public static partial class Scenes {
	static void RegisterTools() {
		// HudPowerups (GameCardRun's run length) looks up the Databases object
		Engine.RegisterScene("AIRun", () => {
			EnsureDatabases();
			Obj("AILevelRun", null, typeof(AILevelRun));
			Obj("AIScreenUI", null, typeof(AIScreenUI));
		});
		Engine.RegisterScene("SeedsGenerator", () => {
			EnsureDatabases();
			Obj("LevelSeedsGenerator", null, typeof(LevelSeedsGenerator));
		});
		Engine.RegisterScene("LayoutTools", () => {
			FanSpawner fan = Tool<FanSpawner>();
			fan.cards = 8;
			fan.radious = 1f;
			fan.endAngle = -90;
			OvalSpawner oval = Tool<OvalSpawner>();
			oval.cards = 8;
			oval.angleEnd = 360;
			Tool<PyramidSpawner>();
			SineSpawner sine = Tool<SineSpawner>();
			sine.cards = 8;
			sine.endAngle = 360;
			StackSpawner stack = Tool<StackSpawner>();
			stack.xSpacing = 0.1f;
			stack.rotVariation = 5;
			Tool<StaggeredSpawner>();
			Tool<WaterfallSpawner>().endAngle = 180;

			// two layout cards: TestCollide logs "They Collide" when CardTest is behind (larger z) the overlapping other
			GameObject other = (GameObject)Object.Instantiate(LayoutCardPrefab);
			other.name = "CardTestOther";
			GameObject test = (GameObject)Object.Instantiate(LayoutCardPrefab);
			test.name = "CardTest";
			test.transform.position = new Vector3(0.2f, 0.2f, 2f);
			Add<CardTest>(test).other = other;
		});
	}

	static T Tool<T>() where T : MonoBehaviour {
		GameObject go = Obj(typeof(T).Name, null, typeof(T));
		Brush(go);
		return go.GetComponent<T>();
	}
}
