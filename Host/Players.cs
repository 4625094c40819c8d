using System.Linq;
using UnityEngine;
using static Scene;

/// <summary>The player prefab and the managers that spawn players and their effects, and the camera that follows them.</summary>
public static class Players
{
	// The body: head, two body sections and the tail, one behind the other along the local x axis (the way the head points).
	private static readonly string[] SectionNames = { "Head", "Body1", "Body2", "Tail" };
	private const float SectionSpacing = 0.9f;
	private const float SectionRadius = 0.4f;

	private static readonly string[] HeadPieceNames = { "Top Hat", "Crown", "Viking Helmet", "Party Hat", "Sombrero", "Helmet [Space]", "Robot" };
	private static readonly string[] BodyPieceNames = { "Bow Tie", "Cape", "Scarf", "Life Ring", "Tuxedo" };

	/// <summary>
	/// MainScene's camera controller on the main camera (the tk2d camera, orthographic), the effect controller with
	/// its particle prefabs, and the player manager with the player and UFO prefabs.
	/// </summary>
	public static void AddManagers(GameObject camera)
	{
		var view = camera.GetComponent<Camera>();
		view.orthographic = true;
		view.orthographicSize = 5.4f;
		camera.transform.position = new Vector3(0f, 0f, -10f);
		var uiAnchor = Obj("UICameraAnchor");
		Add<CameraController>(camera,
			"currentZoomInfo", Set(new ZoomInfo(), "_MinZoomLevel", 0.4f, "_MaxZoomLevel", 1f),
			"UICameraAnchor", uiAnchor.transform,
			"shakeTarget", camera,
			"defaultCameraShakeAmt", new Vector3(0.5f, 0.5f, 1f));

		Add<EffectController>(Obj("EffectController"),
			"_ImpactParticles", Particles("ImpactParticles"),
			"_AntiGravitySplash", Particles("AntiGravitySplash"),
			"_Confetti", Particles("Confetti"));

		Add<PlayerManager>(Obj("PlayerManager"), "_PlayerPrefab", BuildPlayerPrefab(), "_UFOPrefab", BuildUFOPrefab());
	}

	private static ParticleSystem Particles(string name)
	{
		return Engine.BuildPrefab(name, go => Add<ParticleSystem>(go)).GetComponent<ParticleSystem>();
	}

	private static tk2dSprite Sprite(string name, GameObject parent, bool active = true)
	{
		return Add<tk2dSprite>(Obj(name, parent, active));
	}

	/// <summary>
	/// The narwhal: the root tagged Player with the player's components, four sections with a body each held together
	/// by CharacterJoints (each section's sprite its first child), the tusk on the head tagged Spear, the heart (a
	/// trigger) on the first body section, the taunt, the costume pieces (hidden, named after the costume titles),
	/// the shine points and the colour indicator.
	/// </summary>
	private static Player BuildPlayerPrefab()
	{
		ParticleSystem hitParticles = Particles("HitParticles");
		GameObject heartParticles = Particles("HeartParticles").gameObject;
		GameObject plusOne = Engine.BuildPrefab("PlusOnePoint", go => { Add<tk2dSprite>(go); Add<PlusOnePoint>(go); });

		return Engine.BuildPrefab("Player", go =>
		{
			go.tag = "Player";
			var sections = new GameObject[SectionNames.Length];
			var bodies = new Rigidbody[SectionNames.Length];
			for (int i = 0; i < sections.Length; i++)
			{
				var section = Obj(SectionNames[i], go);
				section.transform.localPosition = new Vector3(-i * SectionSpacing, 0f, 0f);
				Sprite(SectionNames[i] + "Sprite", section);
				// Gravity stays on, as Unity has it: the anti-gravity zones switch it off inside them and on again outside.
				bodies[i] = Add<Rigidbody>(section);
				bodies[i].drag = 1f;
				bodies[i].angularDrag = 5f;
				bodies[i].constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				Add<SphereCollider>(section).radius = SectionRadius;
				Add<PlayerPhysicsSection>(section);
				sections[i] = section;
			}
			for (int i = 0; i + 1 < sections.Length; i++)
			{
				Add<CharacterJoint>(sections[i]).connectedBody = bodies[i + 1];
			}

			GameObject head = sections[0], heartSection = sections[1];
			var tusk = Obj("Tusk", head);
			tusk.tag = "Spear";
			tusk.transform.localPosition = new Vector3(0.8f, 0f, 0f);
			var tuskCollider = Add<CapsuleCollider>(tusk);
			tuskCollider.direction = 0;
			tuskCollider.height = 1f;
			tuskCollider.radius = 0.1f;
			var collisionDetector = Add<CollisionDetector>(head);

			var heart = Obj("Heart", heartSection);
			heart.transform.localPosition = new Vector3(0f, 0.2f, -0.1f);
			var heartTrigger = Add<SphereCollider>(heart);
			heartTrigger.isTrigger = true;
			heartTrigger.radius = 0.35f;
			var heartSprite = Sprite("HeartSprite", heart);
			var expandSprite = Sprite("HeartExpand", heart, false);
			var crack = Add<HeartCrack>(heart, "heartSprites", new[] { heartSprite }, "heartParticlePrefab", heartParticles);
			Add<HeartTarget>(heart, "heartExpandSprites", new[] { expandSprite }, "heartCrack", crack);
			Add<Heart>(heart);

			var taunt = Obj("Taunt", head, false);
			Add<TauntController>(taunt, "_TauntSprites", new[] { Sprite("TauntSprite", taunt) }, "_AnimationClip", "Taunt");

			var headPieces = HeadPieceNames.Select(name => Sprite(name, head, false).gameObject).ToArray();
			var bodyPieces = BodyPieceNames.Select(name => Sprite(name, heartSection, false).gameObject).ToArray();

			var shineLeft = Obj("HeartShineLeft", heartSection);
			shineLeft.transform.localPosition = new Vector3(0.3f, 0.3f, 0f);
			var shineRight = Obj("HeartShineRight", heartSection);
			shineRight.transform.localPosition = new Vector3(-0.3f, 0.3f, 0f);
			var cameraHelper = Obj("CameraHelper", heartSection);
			var indicator = Obj("PlayerIndicator", head);
			indicator.transform.localPosition = new Vector3(0f, 1.2f, 0f);
			Add<MeshRenderer>(indicator);
			Add<PlayerIndicator>(indicator, "timeToDisplay", 2f);

			Add<PlayerMoveController>(go, "_HeadRigidbody", bodies[0]);
			Add<PlayerPhysicsController>(go, "_HeadRigidbody", bodies[0],
				"maxSpeed", 12f, "dampenedMaxSpeed", 6f, "maxAngularSpeed", 6f, "dampenedMaxAngularSpeed", 3f, "heartThrobSlowdownTime", 1f);
			Add<PlayerColorController>(go, "_BodySprites", sections.Select(section => section.transform.GetChild(0).GetComponent<tk2dSprite>()).ToArray());
			Add<PlayerCostumeController>(go, "_HeadPieces", headPieces, "_BodyPieces", bodyPieces);
			Add<PlayerDissolveController>(go);
			Add<PlayerHazardDelayController>(go);
			Add<Player>(go,
				"teamModeColorDifference", new Color(0.15f, 0.15f, 0.15f, 0f),
				"hitParticles", hitParticles,
				"heartSprite", heart,
				"playerSections", sections,
				"heartSection", heartSection,
				"myIndicator", indicator,
				"PlusOnePointObject", plusOne,
				"playerInvulnerabilityLength", 1f,
				"challengeModeRespawnTime", 1f,
				"cameraHelper", cameraHelper.transform,
				"heartShineLocations", new[] { shineLeft.transform, shineRight.transform });
			collisionDetector.playerReference = go.GetComponent<Player>();
			Add<AIPlayer>(go).enabled = false;
		}).GetComponent<Player>();
	}

	/// <summary>The saucer of the UFO match: a body without gravity, its collider and its sprite.</summary>
	private static UFOPlayer BuildUFOPrefab()
	{
		return Engine.BuildPrefab("UFOPlayer", go =>
		{
			var body = Add<Rigidbody>(go);
			body.useGravity = false;
			body.drag = 1f;
			body.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			Add<SphereCollider>(go).radius = 1f;
			Sprite("UFOSprite", go);
			// The force is scaled by the frame time, so the prefab holds a multiplier that makes a full stick about 10 m/s².
			Add<UFOPlayer>(go, "_ForceMoveMultiplier", 600f);
		}).GetComponent<UFOPlayer>();
	}
}
