using System;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using static Scene;

/// <summary>
/// The level scenes that LevelLoader adds to MainScene, in their plainest working form: a closed arena (floor, ceiling
/// and walls as BoxColliders) under the Level or ChallengeLevel object, with spawn points, a point of interest, the
/// camera boundary markers and AI nodes; challenge levels add their start point and a finish line or targets. Art is
/// left out. Everything of a level sits under its Level object, so destroying that removes the level.
/// </summary>
public static class Levels
{
	// The arena: x from -Width/2 to Width/2, y from -Height/2 to Height/2.
	private const float Width = 40f;
	private const float Height = 24f;
	private const float WallThickness = 2f;

	/// <summary>The level that holds one of each hazard; it is the second level of the first world.</summary>
	public const string HazardsScene = "Versus_Hazards";

	/// <summary>The heart throb level (heart throb only): the arena with a capture zone and the gauntlet; the third level of the first world.</summary>
	public const string HeartThrobScene = "Versus_HeartThrob";

	/// <summary>The heart drop level (heart drop only): the arena with the touch player's hearts; the last level of the first world.</summary>
	public const string HeartDropScene = "Versus_HeartDrop";

	/// <summary>
	/// The versus levels, one for each world and the hazard, heart throb and heart drop levels in the first world (the
	/// latter two for their own match type only), titled as the text table names them ("Level_VS_" + title without spaces).
	/// </summary>
	public static LevelMetaInformation[] VersusLevels()
	{
		MatchType everyMatchType = Enum.GetValues(typeof(MatchType)).Cast<MatchType>().Aggregate((a, b) => a | b);
		return new[] { ("Asteroids", 1, everyMatchType), ("Hazards", 1, everyMatchType), ("Heart Throb", 1, MatchType.HeartThrob),
				("Heart Drop", 1, MatchType.HeartDrop), ("Magnus", 2, everyMatchType), ("Spacetopus", 3, everyMatchType),
				("Neo Floptican", 4, everyMatchType), ("Forsaken", 5, everyMatchType) }
			.Select(level => Set(new LevelMetaInformation(),
				"_Title", level.Item1,
				"_SceneName", "Versus_" + level.Item1.Replace(" ", ""),
				"_WorldCategory", level.Item2,
				"_MatchType", level.Item3,
				"_AllowedGameVersions", VersionType.Full,
				"_Platforms", CustomRuntimePlatforms.Standalone))
			.ToArray();
	}

	/// <summary>MainScene's LevelManager (with the versus levels) and LevelLoader (which moves the screens on to PreGameState).</summary>
	public static void AddManagers(BaseStateManager screens)
	{
		Add<LevelManager>(Obj("LevelManager"), "_LevelInformation", VersusLevels());
		Add<LevelLoader>(Obj("LevelLoader"), "_StateManager", screens);
	}

	/// <summary>
	/// The level select screen below the screens: a carousel with an icon for each world and one for a random level;
	/// triggering a world opens its list of levels (generated from the versus levels of that world and the current match
	/// type), where continue loads the highlighted level. Holding back returns to the given screen.
	/// </summary>
	public static LevelSelect BuildLevelSelect(GameObject screens, BaseState back)
	{
		var go = Obj("LevelSelect", screens, false);
		var icons = Obj("Icons", go);
		Add<UIPanel>(icons);
		var selector = Carousel(icons, "Carousel");
		var carousel = selector.gameObject;

		// Each world's icon is named after its first level.
		string[] worlds = VersusLevels().GroupBy(level => level.WorldCategory).Select(world => world.First().Title).ToArray();
		for (int i = 0; i < worlds.Length; i++)
		{
			var icon = CarouselIcon(carousel, "World" + (i + 1), worlds[i]);
			Add<LevelSelectWorldObject>(icon, "worldNumber", i + 1, "_OptionsContainer", LevelList(icons, "Levels" + (i + 1)));
		}
		Add<RandomLevelCarouselItem>(CarouselIcon(carousel, "Random", "Random"));

		var levelSelect = Add<LevelSelect>(go, "_Selector", selector, "_IconsParent", icons, "listMenuItems", new MenuItemBase[0]);
		var to = Add<AnimatedChangeItemState>(Obj("BackTo" + back.GetType().Name, go), "_TargetState", back);
		Add<ScreenStateChanger>(go, "_StateChangeTrigger", StateChangeTrigger.OnDelayExitPress, "_ToAnimatedState", to);
		return levelSelect;
	}

	/// <summary>The options of a world: its levels, one generated row each (a copy of the hidden row), in a scrolling list.</summary>
	private static LevelCarouselOptions LevelList(GameObject parent, string name)
	{
		var go = Obj(name, parent, false);
		go.transform.localPosition = new Vector3(4f, 0f, 0f);
		var list = Obj("List", go);
		var row = Obj("LevelRow", list, false);
		Add<UILabel>(Obj("Label", row));
		Add<MenuItemBase>(row);
		Add<DemoMenuItem>(row);
		Add<LevelSelectMenuItem>(row);
		var linker = Add<MenuItemLinker>(go);
		var generator = Add<MenuGenerator>(go, "menuItemObject", row, "_MenuLinker", linker);
		return Add<LevelCarouselOptions>(go, "_MenuLinker", linker, "_ScrollableList", Add<ScrollableList>(list), "_MenuGenerator", generator);
	}

	/// <summary>Registers a scene for each versus level and for each challenge level of the challenge level list.</summary>
	public static void Register()
	{
		foreach (LevelMetaInformation info in VersusLevels())
		{
			LevelMetaInformation level = info;
			Engine.RegisterScene(level.SceneName, () => BuildVersusLevel(level));
		}

		var levelList = XDocument.Parse(Resources.Load<TextAsset>("ChallengeMode/SerializedLevelsDB").text);
		foreach (XElement challengeType in levelList.Descendants("ChallengeTypeStoredData"))
		{
			bool isTargetLevel = (string)challengeType.Attribute("name") == ChallengeModeType.Target.ToString();
			foreach (XElement level in challengeType.Descendants("levels"))
			{
				string systemName = (string)level.Element("systemName");
				int worldCategory = (int)level.Element("worldCategory");
				Engine.RegisterScene(systemName, () => BuildChallengeLevel(systemName, worldCategory, isTargetLevel));
			}
		}
	}

	private static void BuildVersusLevel(LevelMetaInformation info)
	{
		var root = Obj(info.SceneName);
		Add<Level>(root, LevelFields(root, info.WorldCategory));
		if (info.SceneName == HazardsScene)
		{
			AddHazards(root);
		}
		if (info.SceneName == HeartThrobScene)
		{
			AddHeartThrob(root);
		}
		if (info.SceneName == HeartDropScene)
		{
			AddHeartDrop(root);
		}
	}

	/// <summary>
	/// The touch player's side: the power controller with its three tiers (a heart worth 1, 2 or 3 points, lasting 3, 4
	/// or 5 seconds, growing to 1, 1.5 or 2 times its size) and the controller that drops the hearts, with the heart
	/// prefab: its body (no gravity while it is held) and sphere (on once it falls), the heart sprite, its three states
	/// with their particles, and the target area it leaves around itself, caught by a narwhal's tusk.
	/// </summary>
	private static void AddHeartDrop(GameObject root)
	{
		var tiers = new[] { (1, 3f, 1f), (2, 4f, 1.5f), (3, 5f, 2f) }
			.Select(tier => Set(new HeartDropPowerTier(), "_PointValue", tier.Item1, "_LifeSpan", tier.Item2, "_ScaleAmount", tier.Item3))
			.ToArray();
		var power = Add<HeartDropPowerController>(Obj("HeartDropPowerController", root), "_PowerTiers", tiers);

		var targetArea = Engine.BuildPrefab("HeartDropTargetArea", go =>
		{
			Add<SphereCollider>(go, "isTrigger", true, "radius", 0.5f);
			Add<HeartDropTargetArea>(go, "_TriggerCondition", HeartDropTriggerCondition.Tusk);
		});
		var heart = Engine.BuildPrefab("HeartDropObject", go =>
		{
			go.transform.localScale = Vector3.one * 0.5f;
			var body = Add<Rigidbody>(go);
			body.useGravity = false;
			body.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			Add<SphereCollider>(go, "radius", 0.5f).enabled = false;
			Add<tk2dSprite>(Obj("HeartSprite", go));
			Add<HeartDropObjectSpawnState>(go, "_DragParticles", HeartDropParticles("DragParticles"));
			Add<HeartDropObjectActiveState>(go, "_TargetArea", targetArea.GetComponent<HeartDropTargetArea>(), "_PhsysicsMaterial", new PhysicMaterial());
			Add<HeartDropObjectFinishedState>(go, "_HeartCrackParticles", HeartDropParticles("HeartCrackParticles").gameObject,
				"_MissParticles", HeartDropParticles("MissParticles"), "_GetParticles", HeartDropParticles("GetParticles"));
			Add<HeartDropObject>(go);
		});
		Add<HeartDropController>(Obj("HeartDropController", root), "_HeartDropPrefab", heart.GetComponent<HeartDropObject>(),
			"_PowerController", power, "_EnvironmentLayers", (LayerMask)(1 << LayerMask.NameToLayer("Default")));
	}

	private static ParticleSystem HeartDropParticles(string name)
	{
		return Engine.BuildPrefab(name, go => Add<ParticleSystem>(go)).GetComponent<ParticleSystem>();
	}

	/// <summary>
	/// One of each hazard, placed away from the spawn points (at x ±12, y ±6) and laid out for the flights that the
	/// tests script (the players first drop to the floor, P1 lying from x -15 to -12, P2 from 9 to 12, both pointing
	/// right): a bumper above P2 (it turns up and flies into it), a laser bouncing across the arena near the ceiling (P1
	/// turns up and flies into it), the giant death laser firing across the right half, an electric beam hanging from
	/// the ceiling, a turret by the left wall firing down, a force area pushing up, a damping area, gravity and
	/// anti-gravity zones (a ball that goes back to its place on a reset floats in the latter), a platform that travels
	/// to and fro, a piece that moves up and down and the challenge penalty labels.
	/// </summary>
	private static void AddHazards(GameObject root)
	{
		var bumper = Marker(root, "Bumper", 13f, -2f).gameObject;
		Add<SphereCollider>(bumper).radius = 1f;
		var pulse = Add<ParticleSystem>(Obj("PulseParticle", bumper));
		Add<Bumper>(bumper, "pulseParticle", pulse.gameObject);

		var laser = Marker(root, "Laser", -19f, 10f).gameObject;
		laser.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		var laserBeam = Engine.BuildPrefab("LaserBeam", prefab => prefab.transform.localScale = new Vector3(0.2f, 1f, 0.2f));
		Add<Laser>(laser, "laserAsset", laserBeam, "numBeams", 3);

		var deathLaser = Marker(root, "GiantDeathLaser", 19f, 4f).gameObject;
		deathLaser.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
		var deathBeam = Marker(deathLaser, "Beam", 9f, 0f).gameObject;
		Hazard(deathBeam, 18f, 1.5f);
		deathBeam.SetActive(false);
		Add<ParticleSystem>(Obj("HeatUpParticles", deathLaser));
		Add<GiantDeathLaser>(deathLaser, "myCenterPoint", Marker(deathLaser, "Center", 0f, 0f), "myLaser", deathBeam,
			"rechargeTime", 4f, "heatingUpTime", 1.5f, "firingTime", 1f, "particleHeatUpSpeed", 2f);

		var electricity = Marker(root, "ElectricityBeamHazard", 0f, 12f).gameObject;
		var electricBeam = Marker(electricity, "DamageBeam", 0f, -2.5f).gameObject;
		Hazard(electricBeam, 0.5f, 5f);
		Add<ElectricityBeamHazard>(electricity, "InitialDelay", 1f, "TimeOn", 1.5f, "Interval", 3f, "WarmUpTime", 1f, "DamageBeam", electricBeam,
			"Particle1", Add<ParticleSystem>(Obj("Particle1", electricity)), "Particle2", Add<ParticleSystem>(Obj("Particle2", electricity)));

		var turret = Marker(root, "BulletSpawner", -17f, 11f).gameObject;
		turret.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		var bullet = Engine.BuildPrefab("Bullet", prefab =>
		{
			Add<SphereCollider>(prefab, "isTrigger", true, "radius", 0.3f);
			Add<DamagePlayer>(prefab, "KnockBack", true);
			Add<Bullet>(prefab);
		});
		Add<BulletSpawner>(turret, "bulletReference", bullet.GetComponent<Bullet>(), "bulletPoolSize", 3, "shotDelay", 2f, "bulletVelocity", 10f);

		Add<ForceArea>(Trigger(root, "ForceArea", -18f, -2f, 3f, 8f), "ForceAmount", 1200f);
		var bubbles = Engine.BuildPrefab("BubbleParticles", prefab => Add<ParticleSystem>(prefab));
		Add<DampingArea>(Trigger(root, "DampingArea", -6f, -4f, 4f, 4f), "BubbleParticlePrefab", bubbles, "DampenVelocity", 2f, "DampenAngular", 2f);
		Add<GravityZone>(Trigger(root, "GravityZone", 6f, -4f, 4f, 4f), "gravityForce", new Vector3(0f, -500f, 0f));

		var antiGravity = Marker(root, "AntiGravityZone", 6f, 7f).gameObject;
		Add<SphereCollider>(antiGravity, "isTrigger", true, "radius", 2f);
		Add<AntiGravityZone>(antiGravity, "scrollSpeed", new Vector2(0.1f, 0.1f));
		var ball = Marker(root, "Ball", 6f, 7f).gameObject;
		Add<SphereCollider>(ball);
		Add<Rigidbody>(ball);
		Add<SceneResetPosition>(ball);

		var platform = Marker(root, "TravellingPlatform", -4f, -9f).gameObject;
		Add<BoxCollider>(platform).size = new Vector3(3f, 1f, 10f);
		Add<MoveablePiece>(platform, "positions", new[] { new Vector3(-4f, -9f, 0f), new Vector3(4f, -9f, 0f) }, "_TimeBetweenPositions", 2f);
		Add<ReverseMoveablePiece>(platform);

		var lift = Marker(root, "MovingPiece", -3f, 2f).gameObject;
		Add<BoxCollider>(lift).size = new Vector3(2f, 1f, 10f);
		Add<MovingPiece>(lift, "_Movement", new Vector3(0f, 3f, 0f), "_TravelTime", 2f);

		var penaltyLabel = Engine.BuildPrefab("PenaltyTime", prefab =>
		{
			Add<UILabel>(prefab);
			Add<WorldSpaceLabel>(prefab);
			Add<PenaltyTime>(prefab);
		});
		Add<PenaltyController>(Obj("Penalties", root), "_PenaltyTimePrefab", penaltyLabel);
	}

	/// <summary>
	/// A capture zone on the floor whose tag spot P1 (from x -15 to -12) propelling along the floor passes through, and
	/// the heart throb gauntlet on the floor ahead of P2 (from x 9 to 12).
	/// </summary>
	private static void AddHeartThrob(GameObject root)
	{
		var captureZone = Marker(root, "KingOfTheHillCaptureZone", -6f, -11f).gameObject;
		captureZone.transform.localScale = new Vector3(4f, 4f, 1f);
		var tagSpot = Obj("TagSpot", captureZone);
		Add<SphereCollider>(tagSpot, "isTrigger", true, "radius", 0.15f);
		Add<KingOfTheHillTagSpot>(tagSpot, "_SpotSprite", Add<tk2dSprite>(tagSpot));
		Add<KingOfTheHillCaptureZone>(captureZone, "tickTime", 1f, "pointsAwardedPerTick", 1, "PushAmt", 100f);

		var gauntlet = Marker(root, "HeartThrobGauntlet", 16f, -11f).gameObject;
		Add<SphereCollider>(gauntlet, "isTrigger", true, "radius", 1f);
		var sparkles = Add<ParticleSystem>(Obj("GauntletSparkles", root)).gameObject;
		Add<HeartThrobGauntlet>(gauntlet, "tickTime", 1f, "pointsAwardedPerTick", 1, "gauntletSparkles", sparkles);
	}

	/// <summary>A trigger box of the given size.</summary>
	private static GameObject Trigger(GameObject parent, string name, float x, float y, float width, float height)
	{
		var go = Marker(parent, name, x, y).gameObject;
		Add<BoxCollider>(go, "isTrigger", true, "size", new Vector3(width, height, 10f));
		return go;
	}

	/// <summary>A trigger box that hurts and knocks back the players who touch it.</summary>
	private static void Hazard(GameObject go, float width, float height)
	{
		Add<BoxCollider>(go, "isTrigger", true, "size", new Vector3(width, height, 10f));
		Add<DamagePlayer>(go, "KnockBack", true);
	}

	/// <summary>An obstacle level starts at the left and ends at a finish line at the right; a target level has targets to break.</summary>
	private static void BuildChallengeLevel(string systemName, int worldCategory, bool isTargetLevel)
	{
		var root = Obj(systemName);
		// Just above the floor (its top at y -12), so the player, pulled down, propels along it.
		var startPoint = Marker(root, "StartPoint", -14f, -11f);
		var level = Add<ChallengeLevel>(root, LevelFields(root, worldCategory));
		level.StartPoint = startPoint;

		if (isTargetLevel)
		{
			// On the start point's line, so a straight propel breaks them in turn.
			Target(root, -6f, -11f);
			Target(root, 2f, -11f);
			Target(root, 10f, -11f);
		}
		else
		{
			FinishLine(root, 14f, 0f);
		}
	}

	/// <summary>The arena, spawn points, point of interest, camera boundary and AI nodes, as the Level's fields.</summary>
	private static object[] LevelFields(GameObject root, int worldCategory)
	{
		float left = -Width / 2f, right = Width / 2f, bottom = -Height / 2f, top = Height / 2f;
		Wall(root, "Floor", 0f, bottom - WallThickness / 2f, Width + 2f * WallThickness, WallThickness);
		Wall(root, "Ceiling", 0f, top + WallThickness / 2f, Width + 2f * WallThickness, WallThickness);
		Wall(root, "LeftWall", left - WallThickness / 2f, 0f, WallThickness, Height);
		Wall(root, "RightWall", right + WallThickness / 2f, 0f, WallThickness, Height);

		var spawnPoints = Obj("SpawnPoints", root);
		var spawns = new[] { Marker(spawnPoints, "Spawn1", -12f, -6f), Marker(spawnPoints, "Spawn2", 12f, -6f), Marker(spawnPoints, "Spawn3", -12f, 6f), Marker(spawnPoints, "Spawn4", 12f, 6f) };

		var boundary = Obj("CameraBoundary", root);
		var cameraBoundary = new Level.CameraBoundary
		{
			PositionLeft = Marker(boundary, "Left", left, 0f),
			PositionRight = Marker(boundary, "Right", right, 0f),
			PositionTop = Marker(boundary, "Top", 0f, top),
			PositionBottom = Marker(boundary, "Bottom", 0f, bottom),
		};

		var aiNodes = Obj("AINodes", root);
		Add<PathFinder>(aiNodes);
		for (int x = -1; x <= 1; x++)
			for (int y = -1; y <= 1; y += 2)
				Marker(aiNodes, "AINode", x * 12f, y * 6f);

		return new object[]
		{
			"cameraBoundary", cameraBoundary,
			"_WorldCategory", worldCategory,
			"_SpawnPoints", spawns,
			"_PointsOfInterest", new[] { Marker(root, "Centre", 0f, 0f).gameObject },
			"_AINodeParent", aiNodes,
		};
	}

	private static void Wall(GameObject parent, string name, float x, float y, float width, float height)
	{
		var wall = Marker(parent, name, x, y).gameObject;
		Add<BoxCollider>(wall).size = new Vector3(width, height, 10f);
	}

	/// <summary>A trigger that ends the level when the player reaches it, with the cube that scales away, the shine and the spawner of the orbiting cubes.</summary>
	private static void FinishLine(GameObject parent, float x, float y)
	{
		var go = Marker(parent, "FinishLine", x, y).gameObject;
		var trigger = Add<BoxCollider>(go);
		trigger.isTrigger = true;
		trigger.size = new Vector3(2f, Height, 10f);
		var cube = Obj("Cube", go);
		var shine = Add<ParticleSystem>(Obj("Shine", go));
		var orbitCube = Obj("OrbitCube", go, false);
		var spawner = Add<FinishLineObjectSpawner>(Obj("ObjectSpawner", go), "_CubeObject", orbitCube, "_ObjectCount", 8);
		Add<ChallengeFinishLine>(go, "CubeObject", cube, "ShineParticles", shine, "ObjectSpawner", spawner);
	}

	/// <summary>A target that breaks when the player flies through it, with its glow particles and the hit particles it leaves.</summary>
	private static void Target(GameObject parent, float x, float y)
	{
		var go = Marker(parent, "Target", x, y).gameObject;
		var trigger = Add<SphereCollider>(go);
		trigger.isTrigger = true;
		trigger.radius = 1f;
		Add<ParticleSystem>(Obj("Glow", go));
		var hitParticles = Engine.BuildPrefab("HitParticles", prefab => Add<ParticleSystem>(prefab));
		Add<ChallengeTargets>(go, "hitParticles", hitParticles, "expandTime", 0.3f);
	}
}
