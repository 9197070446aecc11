// The level scenes (Tutorial_Level, CourtRoom_Lvl01..05, PalaceGrounds_Lvl01..05): one builder, with each level's
// values in one table and the clip data of every animation the level code plays in another. It makes the ground,
// the cover points, the cameras, the enemy spawner with its waves, the traverse points, the hero with his bow and
// arrow, and the prefabs they instantiate; the HUD comes from BuildLevelHud.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Its body builds the HUD and the UI camera tagged UIHealthCam. BuildLevel's health bar
		/// and the tutorial's spawner lookups rely on both existing once it returns.
		/// </summary>
		static partial void BuildLevelHud(string scene);

		/// <summary>
		/// One-letter aliases for the plain enemy types keep the wave table short. Because they are
		/// constants, they also serve as case labels in Unit's switch.
		/// </summary>
		const AITypes A = AITypes.AIT_Archer, X = AITypes.AIT_Axemen, B = AITypes.AIT_Bombers, S = AITypes.AIT_Spearmen;
		/// <summary>
		/// The armoured aliases appear only in the wave lists. The spawner's prefab list is built
		/// from the four plain types alone.
		/// </summary>
		const AITypes AA = AITypes.AIT_ArcherArmored, XA = AITypes.AIT_AxemenArmored, BA = AITypes.AIT_BombersArmored, SA = AITypes.AIT_SpearmenArmored;

		// Per level: cover points (3 or 5, Cover3 in the middle), a tower spawn point, enemy catapults, and the waves.
		class LevelValues { public int Covers; public bool Tower; public Vector3[] Catapults = new Vector3[0]; public AITypes[][] Waves; }
		/// <summary>
		/// Keyed by scene name: RegisterLevels makes one builder per key, and BuildLevel reads the
		/// entry back by the same name. Each inner Waves array lists one wave's units in order.
		/// CourtRoom_Lvl02, for example, spawns an archer and an axeman, then an axeman and a
		/// bomber, then an archer, a bomber and an axeman. Catapults defaults to an empty array, so
		/// levels without catapults skip the catapult loop. Tower adds a fourth spawn point and two
		/// traverse points.
		/// </summary>
		static readonly Dictionary<string, LevelValues> s_Levels = new Dictionary<string, LevelValues>
		{
			{ "Tutorial_Level", new LevelValues { Covers = 3, Waves = new[] { new[] { A }, new[] { A, A }, new[] { A, A } } } },
			{ "CourtRoom_Lvl01", new LevelValues { Covers = 3, Waves = new[] { new[] { A, A }, new[] { A, X }, new[] { A, X, A } } } },
			{ "CourtRoom_Lvl02", new LevelValues { Covers = 3, Waves = new[] { new[] { A, X }, new[] { X, B }, new[] { A, B, X } } } },
			{ "CourtRoom_Lvl03", new LevelValues { Covers = 5, Waves = new[] { new[] { AA }, new[] { B, S, A }, new[] { AA, X, S } } } },
			{ "CourtRoom_Lvl04", new LevelValues { Covers = 5, Tower = true, Waves = new[] { new[] { A, AA, S }, new[] { AA, X, B }, new[] { A, SA, XA, B } } } },
			{ "CourtRoom_Lvl05", new LevelValues { Covers = 5, Tower = true, Waves = new[] { new[] { AA, X, S }, new[] { B, SA, A }, new[] { AA, XA, BA, S } } } },
			{ "PalaceGrounds_Lvl01", new LevelValues { Covers = 3, Waves = new[] { new[] { A, X, A }, new[] { S, B }, new[] { AA, S, X } } } },
			{ "PalaceGrounds_Lvl02", new LevelValues { Covers = 5, Waves = new[] { new[] { A, X, B, S }, new[] { B, AA, S }, new[] { XA, B, A, S } } } },
			{ "PalaceGrounds_Lvl03", new LevelValues { Covers = 5, Tower = true, Waves = new[] { new[] { AA, S, B }, new[] { XA, A, SA }, new[] { AA, BA, X, S } } } },
			{ "PalaceGrounds_Lvl04", new LevelValues { Covers = 5, Catapults = new[] { new Vector3(-6f, 0f, 28f) }, Waves = new[] { new[] { A, X }, new[] { S, B, A } } } },
			{ "PalaceGrounds_Lvl05", new LevelValues { Covers = 5, Tower = true, Catapults = new[] { new Vector3(-8f, 0f, 28f), new Vector3(8f, 0f, 28f) }, Waves = new[] { new[] { AA, X }, new[] { SA, B, A } } } },
		};

		/// <summary>
		/// The three ROA clips share this array. AddClips copies each tuple into a new
		/// AnimationEvent, so sharing it puts no shared state on the clips. The last event, at 2
		/// seconds, falls on the clips' 2-second length, so it fires as the animation ends.
		/// </summary>
		static readonly (float, string, int)[] RoaEvents =
		{
			(0.2f, "PlayROA_Audio", 0), (0.4f, "SetBowRotation", 0), (0.5f, "SetArrowRotation", 0), (0.8f, "SetCamFollowROA", 0),
			(0.9f, "ChangeArrowState", 0), (2f, "ROAAinmCompletedEvent", 0),
		};

		// Clip data in place of the animation assets: length, looping, and events (time, receiver, int argument).
		// The shot, get-up and rapid-fire-blend clips end in ChangePlayerState(Aim): nothing else leads those states back.
		static readonly Dictionary<string, (float length, bool loop, (float t, string fn, int arg)[] events)> s_Clips = new Dictionary<string, (float, bool, (float, string, int)[])>
		{
			// hero
			{ "AimIdle", (2f, true, null) }, { "IntroRunDive", (1f, true, null) }, { "KCDN_GetHit_Shortened", (0.6f, false, null) },
			{ "RajiniShoot", (0.8f, false, new[] { (0.3f, "ChangeArrowState", 0), (0.8f, "ChangePlayerState", (int)KCDNController.CharacterState.Aim) }) },
			{ "RajiniSplitShoot", (0.8f, false, new[] { (0.3f, "ChangeArrowState", 1), (0.8f, "ChangePlayerState", (int)KCDNController.CharacterState.Aim) }) },
			{ "RajiniRShoot", (0.4f, true, new[] { (0.05f, "WaitingForApproval", 0), (0.1f, "ChangeArrowState", 0), (0.1f, "PlayRapidFireAudio", 0), (0.3f, "SpawnNewArrow", 0) }) },
			{ "RapidShootBlend", (0.4f, false, new[] { (0.4f, "ChangePlayerState", (int)KCDNController.CharacterState.Aim) }) },
			{ "RajiniCrouch", (0.5f, false, new[] { (0.5f, "CoverIdleAnims", 1) }) }, { "RajiniLCover", (0.5f, false, new[] { (0.5f, "CoverIdleAnims", 2) }) },
			{ "RajiniRCover", (0.5f, false, new[] { (0.5f, "CoverIdleAnims", 3) }) },
			{ "CrouchBreath", (2f, true, null) }, { "LCoverIdle", (2f, true, null) }, { "RCoverIdle", (2f, true, null) },
			{ "RajiniGetUp", (0.5f, false, new[] { (0.5f, "ChangePlayerState", (int)KCDNController.CharacterState.Aim) }) },
			{ "RajiniLGetout", (0.5f, false, new[] { (0.5f, "ChangePlayerState", (int)KCDNController.CharacterState.Aim) }) },
			{ "RajiniRGetout", (0.5f, false, new[] { (0.5f, "ChangePlayerState", (int)KCDNController.CharacterState.Aim) }) },
			{ "SprintRun", (0.8f, true, null) }, { "RajiniDiveRoll", (0.8f, true, null) }, { "RajiniRoll", (0.8f, true, null) }, { "Rajinirun", (0.8f, true, null) },
			{ "RajiniSwatTrunL", (0.8f, true, null) }, { "RajiniSwatTrunR", (0.8f, true, null) }, { "Cartwheel", (0.8f, true, null) },
			{ "ROA_C", (2f, false, RoaEvents) }, { "ROA_L", (2f, false, RoaEvents) }, { "ROA_R", (2f, false, RoaEvents) },
			{ "Victory_A", (2f, false, new[] { (2f, "VictoryAnimationCompleted", 0) }) },
			{ "Defeated", (2f, false, new[] { (2f, "DefeatedAnimationCompleted", 0) }) },
			// bow, victory/defeat cameras
			{ "Bownormal", (1f, true, null) }, { "BowShoot", (0.6f, false, null) }, { "Strech", (0.5f, false, null) },
			{ "Bow_ROA_C", (2f, false, null) }, { "Bow_ROA_R", (2f, false, null) }, { "RapidFire", (0.4f, true, null) }, { "Take 001", (3f, false, null) },
			// enemies
			{ "AR_Idle", (2f, true, null) }, { "AR_Run", (0.8f, true, null) }, { "AR_Crouch", (2f, true, null) }, { "AR_GetUp", (0.5f, false, null) },
			{ "AR_GetHit", (0.5f, false, null) }, { "AR_Shoot", (1f, false, new[] { (0.6f, "Shoot", 0), (0.8f, "SpawnWeapon", 0) }) },
			{ "Archer_Full_Cover", (2f, true, null) }, { "Archer_L_Cover", (2f, true, null) }, { "Archer_R_Cover", (2f, true, null) },
			{ "Archer_L_Get_Out", (0.8f, false, new[] { (0.1f, "BeginPosReduction", 0), (0.4f, "EndPosReduction", 0), (0.5f, "DisableFirstCover", 0) }) },
			{ "Archer_R_Get_Out", (0.8f, false, new[] { (0.1f, "BeginPosIncrease", 0), (0.4f, "EndPosIncrease", 0), (0.5f, "DisableFirstCover", 0) }) },
			{ "AR_Death", (2f, false, new[] { (1.9f, "KillUnit", 0) }) },
			{ "AX_Idle", (2f, true, null) }, { "AX_Run", (0.8f, true, null) }, { "AX_GetHit", (0.5f, false, null) }, { "AX_RunGetHit", (0.5f, false, null) },
			{ "AX_Throw", (1.2f, false, new[] { (0.4f, "ShootL", 0), (0.6f, "ShootR", 0), (1f, "SpawnWeaponL", 0), (1.1f, "SpawnWeaponR", 0) }) },
			{ "Axe_Rotate", (0.5f, true, null) },
			{ "BM_Idle", (2f, true, null) }, { "BM_Run", (0.8f, true, null) }, { "BM_Crouch", (2f, true, null) }, { "BM_GetUp", (0.5f, false, null) },
			{ "BM_GetHit", (0.5f, false, null) }, { "BM_Throw", (1.2f, false, new[] { (0.6f, "Shoot", 0), (1f, "SpawnWeapon", 0) }) },
			{ "SP_Idle", (2f, true, null) }, { "SP_Run", (0.8f, true, null) }, { "SP_Crouch", (2f, true, null) }, { "SP_GetUp", (0.5f, false, null) },
			{ "SP_GetHit", (0.5f, false, null) }, { "SP_Shoot", (1.2f, false, new[] { (0.6f, "Shoot", 0), (1f, "SpawnWeapon", 0) }) },
			{ "Throw", (1.5f, false, new[] { (0.8f, "ThrowBoulder", 0) }) }, { "Dismantle", (2f, false, new[] { (2f, "DismantleDestroy", 0) }) },
			{ "DB_Run", (0.6f, true, null) },
		};

		/// <summary>
		/// The loop copies the key into a local before the lambda captures it. Each stored builder
		/// therefore builds its own scene, not whichever name the loop held last.
		/// </summary>
		static partial void RegisterLevels()
		{
			foreach (var name in s_Levels.Keys) { string scene = name; s_Builders[scene] = () => BuildLevel(scene); }
		}

		/// <summary>
		/// Builds clips from s_Clips rather than loading them, and a name missing from s_Clips
		/// throws KeyNotFoundException. An existing Animation component is reused, so several calls
		/// on one object add to the same component. A null events entry counts as no events.
		/// Looping clips get WrapMode.Loop and the others WrapMode.Once. Each clip is registered
		/// under its own name, which is the name the level code plays.
		/// </summary>
		static void AddClips(GameObject go, params string[] names)
		{
			var anim = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
			foreach (var n in names)
			{
				var data = s_Clips[n];
				var clip = new AnimationClip { name = n, length = data.length, wrapMode = data.loop ? WrapMode.Loop : WrapMode.Once };
				foreach (var e in data.events ?? new (float, string, int)[0]) clip.AddEvent(new AnimationEvent { time = e.t, functionName = e.fn, intParameter = e.arg });
				anim.AddClip(clip, n);
			}
		}

		/// <summary>
		/// Adds the component, runs the optional setter on it and returns it, so a component and
		/// its field values fit in one expression. The setter runs after AddComponent returns, so
		/// on an active object the component has already woken before its fields are set. Callers
		/// that need the fields in place first deactivate the object.
		/// </summary>
		static T Add<T>(GameObject go, Action<T> set = null) where T : Component
		{
			var c = go.AddComponent<T>();
			if (set != null) set(c);
			return c;
		}

		/// <summary>
		/// Makes the object under the parent and sets its local position. With a null parent, the
		/// local position is the world position.
		/// </summary>
		static GameObject At(string name, Transform parent, Vector3 local, params Type[] components)
		{
			var go = Make(name, parent, components);
			go.transform.localPosition = local;
			return go;
		}

		// A chain of named children, each under the one before; returns the last.
		static Transform Chain(Transform parent, string path)
		{
			// Each segment is looked up under the current node and made only if absent, so chains
			// that share a prefix reuse the same nodes. Unit's hand chain builds Spine_03_J, and
			// the later Neck_J chain from that spine adds one child instead of a second spine.
			foreach (var n in path.Split('/')) parent = parent.Find(n) ?? Make(n, parent).transform;
			return parent;
		}

		/// <summary>
		/// Loads from the Resources folder's Level subfolder. The cast gives null when nothing is
		/// found there.
		/// </summary>
		static Texture LevelArt(string name) { return (Texture)Resources.Load("Level/" + name); }

		/// <summary>
		/// The factory names its object after the text following the last slash, so
		/// "Level/AreaMarker" gives an object named AreaMarker. For a path without a slash,
		/// LastIndexOf gives -1, the start index becomes 0, and the whole path is kept.
		/// </summary>
		static GameObject Pfx(string path, params Type[] components) { return Engine.Prefab(path, () => Make(path.Substring(path.LastIndexOf('/') + 1), null, components)); }

		/// <summary>
		/// Builds in a fixed order: look and ground, covers, cameras, enemy paths and scenery, the
		/// spawner, then hero, HUD and controllers, the health bar, the catapults and the
		/// tutorial's hold. Later steps find earlier objects by tag or type, so reordering breaks
		/// those lookups. The scene must be a key of s_Levels, and RegisterLevels registers only
		/// those keys.
		/// </summary>
		static void BuildLevel(string scene)
		{
			LevelValues v = s_Levels[scene];

			var look = new GameObject("EnvironmentLook");
			// Both level families' materials and textures are set on every level. Each normal
			// texture doubles as its material's main texture, and the grey one is the alternate.
			Add<ChangeEnvironmentToGrey>(look, g =>
			{
				g.courtRoomMaterial = new Material(Shader.Find("Diffuse")) { name = "CourtRoom", mainTexture = LevelArt("CourtRoom") };
				g.courtRoomNormalTexture = LevelArt("CourtRoom");
				g.courtRoomGreyTexture = LevelArt("CourtRoomGrey");
				g.palaceGroundMaterial = new[] { new Material(Shader.Find("Diffuse")) { name = "PalaceGrounds", mainTexture = LevelArt("PalaceGrounds") } };
				g.palaceGroundNormalTexture = new[] { LevelArt("PalaceGrounds") };
				g.palaceGroundGreyTexture = new[] { LevelArt("PalaceGroundsGrey") };
			});
			// A 120 by 1 by 120 box centred at y -0.5 puts its top face at y 0, where covers and
			// units stand. Centred at z 10, it spans z -50 to 70, past the farthest spawn point at
			// z 32.
			Add<BoxCollider>(At("Ground", null, new Vector3(0f, -0.5f, 10f)), c => c.size = new Vector3(120f, 1f, 120f));

			// Cover points along x, Cover3 at the origin, each linked to its neighbours.
			var covers = new List<Transform>();
			// With 3 covers the numbers run 2 to 4, and with 5 they run 1 to 5, so Cover3 is the
			// middle one in both cases. The x position is (n - 3) * 4, so five covers sit at -8,
			// -4, 0, 4 and 8.
			int first = v.Covers == 3 ? 2 : 1;
			for (int n = first; n < first + v.Covers; n++)
			{
				var cover = At("Cover" + n, null, new Vector3((n - 3) * 4f, 0f, 0f), typeof(CoverTrigger1));
				// Layer 2 is Unity's built-in Ignore Raycast layer, so raycasts with the default
				// mask pass through the cover triggers.
				cover.layer = 2;
				Add<BoxCollider>(cover, c => { c.isTrigger = true; c.center = new Vector3(0f, 0.5f, 0f); c.size = new Vector3(1f, 1f, 1f); });
				covers.Add(cover.transform);
			}
			for (int i = 0; i < covers.Count; i++)
			{
				var t = covers[i].GetComponent<CoverTrigger1>();
				// Offsetting the index by first makes this match the number in the object's name.
				t.coverPointNum = first + i;
				t._minAngle = -40; t._maxAngle = 40;
				// The end covers have no neighbour on their outer side, so the field is null
				// there.
				t._prevCoverPoint = i > 0 ? covers[i - 1] : null;
				t._nextCoverPoint = i < covers.Count - 1 ? covers[i + 1] : null;
				// The same index picks both the cover and the get-out animation. With 3 covers,
				// numbers 2, 3 and 4 give 2, 0 and 1. With 5 covers, numbers 1 to 5 give 1, 2, 0,
				// 1 and 2.
				t._coverAnimation = (CoverTrigger1.CPtsCoverAnims)((first + i) % 3);
				t._unCoverAnimation = (CoverTrigger1.CPtsUnCoverAnims)((first + i) % 3);
				// Integer halving decides the side. With 3 covers, only the first offsets its
				// camera left. With 5, the first two go left, and the middle one joins the right.
				t._camOffsetSide = i < covers.Count / 2 ? CoverTrigger1.CameraOffsetSide.Left : CoverTrigger1.CameraOffsetSide.Right;
				// Both traversal moves alternate by list position, so neighbouring covers never
				// share the same move in one direction.
				t._AnimToPrevCPoint = i % 2 == 0 ? CoverTrigger1.CPtsTraversalAnims.Rajinirun : CoverTrigger1.CPtsTraversalAnims.Cartwheel;
				t._AnimToNextCPoint = i % 2 == 0 ? CoverTrigger1.CPtsTraversalAnims.RajiniDiveRoll : CoverTrigger1.CPtsTraversalAnims.SprintRun;
			}

			// Tagged MainCamera so Camera.main resolves to it. It stands 9 units behind the cover
			// line and 2 above it.
			var cam = At("Main Camera", null, new Vector3(0f, 2f, -9f), typeof(Camera));
			cam.tag = "MainCamera";
			cam.GetComponent<Camera>().fieldOfView = 55f;
			// Made with its component at the origin. Nothing here keeps a reference to it.
			new GameObject("TapAndShootCamera", typeof(TapAndShootCamera));

			// Where the enemies come from, where they take cover, and how far each type may come.
			var spawns = new List<Transform> { At("SpawnPoint1", null, new Vector3(-12f, 0f, 30f)).transform, At("SpawnPoint2", null, new Vector3(0f, 0f, 32f)).transform, At("SpawnPoint3", null, new Vector3(12f, 0f, 30f)).transform };
			// Every wave shares these spawn points. The tower's point sits 6 units up, the same
			// height as the tower traverse points.
			if (v.Tower) spawns.Add(At("TowerSpawnPoint", null, new Vector3(0f, 6f, 26f)).transform);
			var points = new List<Vector3>();
			// Six rows by three columns give 18 points. Every listed z leaves 2 when divided by 3,
			// so each x shifts by 2 and the columns fall at -6, 2 and 10.
			foreach (float z in new[] { 8f, 11f, 14f, 17f, 20f, 23f }) foreach (float x in new[] { -8f, 0f, 8f }) points.Add(new Vector3(x + z % 3f, 0f, z));
			// Two on the tower: a wave's spawns alternate points, so two of its units may come to the tower.
			if (v.Tower) foreach (float x in new[] { 0f, 3f }) points.Add(new Vector3(x, 6f, 26f));
			// A point's index fixes its flags. With a tower, its two points take indices 18 and
			// 19.
			for (int i = 0; i < points.Count; i++)
			{
				var p = At("TraversePoint" + i, null, points[i], typeof(TraversalTrigger));
				p.tag = "ArcherTraversePoint";
				var t = p.GetComponent<TraversalTrigger>();
				// Indices 1, 5, 9, 13 and 17 are full-body points. The tower's 18 and 19 are not.
				t.m_IsFullbody = i % 4 == 1;
				// Types cycle 0, 1, 2 through the indices, so the tower's points get 0 and 1.
				t.m_TraversalPointType = (TraversalPointType)(i % 3);
			}
			// Makes one line per enemy type, tagged with its own name. Each line runs across x -20
			// to 20 and starts at z 27. It ends nearer the cover line: at z 12 for archers, 9 for
			// bombers, and 6 for axemen and spearmen.
			foreach (var d in new[] { ("ArcherDistance", 27f, 12f), ("AxemenDistance", 27f, 6f), ("BomberDistance", 27f, 9f), ("SpearmenDistance", 27f, 6f) })
			{
				var go = new GameObject(d.Item1, typeof(DistanceTool)) { tag = d.Item1 };
				go.GetComponent<DistanceTool>().startPoint = new Vector3(-20f, 0f, d.Item2);
				go.GetComponent<DistanceTool>().endPoint = new Vector3(20f, 0f, d.Item3);
			}
			// Three emitters stand 12 units up across the field, tagged ROA_Tag.
			foreach (float x in new[] { -10f, 0f, 10f }) At("ROA_Particles", null, new Vector3(x, 12f, 18f), typeof(ParticleSystem)).tag = "ROA_Tag";

			// The scenery that lives on its own: a circling vulture, a dog, a crate that shatters.
			At("Vulture", null, new Vector3(0f, 15f, 25f), typeof(Vulture));
			var dog = At("Doberman", null, new Vector3(15f, 0f, 20f), typeof(NavMeshAgent));
			// The clip goes on before Dboerman is added, so it is already on the dog when that
			// component wakes.
			AddClips(dog, "DB_Run");
			Add<Dboerman>(dog);
			// The crate's mesh is the box built by CrateMesh.
			var crate = At("Crate", null, new Vector3(-14f, 0.5f, 12f), typeof(MeshFilter), typeof(MeshRenderer));
			crate.GetComponent<MeshFilter>().mesh = CrateMesh();
			crate.AddComponent<Destroy>();

			// The tag lets BuildTutorial, which runs later inside BuildLevelHud, find the spawner.
			var spawner = new GameObject("AISpawn") { tag = "AISpawn" };
			Add<AISpawnSystem>(spawner, s =>
			{
				// Prefabs in the order archer, axeman, bomber, spearman, each built by Unit.
				s.m_AIPrefabs = new[] { Unit("Archer", A), Unit("Axemen", X), Unit("Bomber", B), Unit("Spearmen", S) };
				// Makes one Waves entry per inner array of the level's table. The first wave waits
				// 3 seconds and later ones wait 2. Each unit is named by its enum value's
				// ToString. Tutorial_Level yields Wave 1 with one archer, and Waves 2 and 3 with
				// two archers each. Every wave gets the same spawn transforms.
				s.m_AIWaves = v.Waves.Select((w, i) => new Waves
				{
					m_WaveName = "Wave " + (i + 1), m_WaveSpawnDelay = i == 0 ? 3f : 2f,
					m_NumberOfAI = w.Select(t => new AIUnitProperties { m_AIName = t.ToString(), m_AIType = t }).ToArray(),
					m_SpawnPoint = spawns.ToArray(),
				}).ToArray();
			});

			// The HUD finds the hero; the hero's controllers find the HUD when they wake, so they are added asleep after it.
			var hero = BuildHero();
			// Needs the hero in place, because it looks the hero up by the Player tag. It also
			// makes the UI camera the health bar hangs from.
			BuildLevelHud(scene);
			// While the hero is inactive, the components added next do not wake until Add's setter
			// has filled their fields. Reactivating then wakes the controller and camera
			// controller together, with their fields in place.
			hero.SetActive(false);
			AddControllers(hero, covers);
			hero.SetActive(true);
			// Must follow BuildLevelHud, because the UI camera is found by the UIHealthCam tag
			// that method sets. A null result here would throw on .transform.
			BuildHealthBar(GameObject.FindGameObjectWithTag("UIHealthCam").transform);

			// The enemy catapults find the hero when they wake.
			for (int i = 0; i < v.Catapults.Length; i++)
			{
				// Numbering starts at 4, or at 5 on level 05. PalaceGrounds_Lvl04's one catapult
				// is CatapultRefLvl4, and PalaceGrounds_Lvl05's two are CatapultRefLvl5 and
				// CatapultRefLvl6.
				var go = At("CatapultRefLvl" + (4 + i + (scene.EndsWith("05") ? 1 : 0)), null, v.Catapults[i]);
				// The object stays inactive while the Catapult's boulder and model are set, so the
				// component wakes with both.
				go.SetActive(false);
				Add<Catapult>(go, c => { c._boulder = BoulderPrefab(); c._catapultModel = CatapultModel(); });
				go.SetActive(true);
				// The name passed to Set is the object's name, so the spawner's member and this
				// object name must match.
				Set(spawner.GetComponent<AISpawnSystem>(), go.name, go);
			}
			// In the tutorial the spawner waits, inactive, until the comic ends (TutorialLvlMgr activates it).
			if (scene == "Tutorial_Level")
			{
				// The TutorialUIMgr exists by now, because BuildLevelHud builds the tutorial for
				// this scene.
				spawner.GetComponent<AISpawnSystem>().tutorialUIManager = UnityEngine.Object.FindObjectOfType<TutorialUIMgr>();
				// A wave's first archer reaches cover before the next one comes, so its power-up popup can show.
				spawner.GetComponent<AISpawnSystem>().m_SpawnDelayForEachAI = 4f;
				// Deactivating also keeps the spawner's components from running until
				// TutorialLvlMgr reactivates it.
				spawner.SetActive(false);
			}
		}

		// The hero: body, armour pieces, spine, bow and arrow attach points, hit collider.
		static GameObject BuildHero()
		{
			// Tagged Player for the HUD's lookup. Layer 8 is applied again to every child once
			// they all exist.
			var hero = new GameObject("Hero") { tag = "Player", layer = 8 };
			Add<CharacterController>(hero, c => { c.center = new Vector3(0f, 1f, 0f); c.radius = 0.3f; c.height = 2f; });
			// Every s_Clips key listed before Bownormal becomes a hero clip. This depends on the
			// dictionary enumerating keys in the order they are written, so hero clips must stay
			// above the bow section, and bow and enemy clips below it.
			AddClips(hero, s_Clips.Keys.TakeWhile(k => k != "Bownormal").ToArray());
			hero.AddComponent<AudioSource>();
			var geometry = Make("Geometry", hero.transform);
			foreach (var n in new[] { "Lt_hand_Armour1", "Rt_hand_Armour1", "Lt_leg_Armour", "Rt_leg_Armour", "Lt_hand_Armour2", "Rt_hand_Armour2", "Armour1" })
				Make(n, geometry.transform, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>().enabled = false;
			// Creates the spine nodes by name. Root_J is then raised to y 1, the middle of the
			// 2-unit-tall character controller.
			Chain(hero.transform, "Root_J/Spline_01_J/Spline_02_J");
			hero.transform.Find("Root_J").localPosition = new Vector3(0f, 1f, 0f);
			var bowPt = At("BowAttachPt", hero.transform, new Vector3(0.3f, 1.4f, 0.4f));
			// The bow sits under its attach point. AddControllers finds it there by the path
			// BowAttachPt/Bow.
			var bow = Make("Bow", bowPt.transform);
			Make("Bow1", bow.transform);
			Make("Bow2", bow.transform);
			// The clips go on before LL_Bow is added, so they exist when it wakes.
			AddClips(bow, "Bownormal", "BowShoot", "Strech", "Bow_ROA_C", "Bow_ROA_R", "RapidFire");
			bow.AddComponent<LL_Bow>();
			At("ArrowAttachPt", hero.transform, new Vector3(-0.3f, 1.4f, 0.3f));
			var hit = Make("HitCollider", hero.transform, typeof(KCDN_Collision));
			// A trigger capsule slightly shorter than the character controller, on the child that
			// holds KCDN_Collision.
			Add<CapsuleCollider>(hit, c => { c.isTrigger = true; c.center = new Vector3(0f, 1f, 0f); c.radius = 0.3f; c.height = 1.8f; });
			// The true argument includes inactive children, and the hero itself is in the returned
			// list too.
			foreach (var t in hero.GetComponentsInChildren<Transform>(true)) t.gameObject.layer = 8;
			// BuildLevelHud later finds this component and sets its fields instead of adding
			// another.
			hero.AddComponent<PlayerGratification>();
			return hero;
		}

		static void AddControllers(GameObject hero, List<Transform> covers)
		{
			// Made by path; its returned object is not kept here.
			Engine.Prefab("Prefabs/CameraFollowingArrow", () => Make("CameraFollowingArrow", null, typeof(Camera), typeof(CameraFollowArrow)));
			// Registers a 1-second AudioClip under its own name.
			Engine.AddAsset("Bow_SupportCall", new AudioClip { name = "Bow_SupportCall", length = 1f });
			// The hero uses the same arrow prefab that archers shoot.
			var arrow = ArrowPrefab();
			Add<KCDNController>(hero, k =>
			{
				k.Arrow = arrow.transform;
				// These paths match the children BuildHero made. A renamed child would make Find
				// return null.
				k.BowAttachPt = hero.transform.Find("BowAttachPt"); k.ArrowAttachPt = hero.transform.Find("ArrowAttachPt"); k.BowSpawned = hero.transform.Find("BowAttachPt/Bow");
				// Each cover is stored under its own name, Cover1 to Cover5, so the cover names
				// and the controller's members must agree.
				foreach (var c in covers) Set(k, c.name, c);
				k._areaMarkerModel = Pfx("Level/AreaMarker", typeof(Rotate)).transform;
				// The player's catapult gets the same boulder and model setup as the enemy
				// catapults.
				k._catapultPrefab = Engine.Prefab("Level/PlayerCatapult", () => { var g = Make("PlayerCatapult"); Add<Catapult>(g, c => { c._boulder = BoulderPrefab(); c._catapultModel = CatapultModel(); }); return g; }).transform;
				k._victoryCamAnimObjectRef = CamAnim("Level/VictoryCam").transform;
				k._defeatedCamAnimObjectRef = CamAnim("Level/DefeatedCam").transform;
				k.m_RainOfArrowsLaunchParticlePrefab = Pfx("Level/ROALaunch", typeof(ParticleSystem), typeof(PFX_Script));
				k.m_RainOfArrowsLaunchTrailParticlePrefab = Pfx("Level/ROATrail", typeof(ParticleSystem), typeof(PFX_Script));
				k.m_RainOfArrowsPrefab = Pfx("Level/RainArrow", typeof(RainOfArrows_Arrow));
				// Rain of arrows uses 20 arrows, a 2-second rain and a 1-second wait after its
				// animation.
				k.m_ParticleMethod = true; k.m_TimeForRainOfArrows = 2f; k.m_DelayAfterROAAnimation = 1f; k.m_NumberOfArrows = 20;
				// Per-weapon damage values, rising from 3 for arrows to 15 for catapults.
				k.m_DamageFromArrows = 3f; k.m_DamageFromAxes = 5f; k.m_DamageFromSpears = 8f; k.m_DamageFromBombs = 10f; k.m_DamageFromCatapults = 15f;
			});
			// Added while the hero is still inactive, so it wakes together with KCDNController.
			hero.AddComponent<KCDNCameraController>();
		}

		// The hero's health bar in the UI camera's view: the red and yellow bars for the first 100, the white bar and
		// armour base above 100, the scar.
		static void BuildHealthBar(Transform uiCam)
		{
			// The UI camera views 200 units high, so y 85 is near its top edge. z 50 puts the bar
			// in the same plane as the HUD container.
			var bar = At("HealthBar", uiCam, new Vector3(-150f, 85f, 50f));
			// Reading .material gives each renderer its own material instance, so setting one
			// part's texture changes no other renderer.
			Func<string, Texture, GameObject> part = (n, tex) => { var g = Make(n, bar.transform, typeof(MeshRenderer)); g.GetComponent<Renderer>().material.mainTexture = tex; return g; };
			// The white bar, scar and armour base start with no texture.
			GameObject red = part("RedBar", LevelArt("HealthRed")), yellow = part("YellowBar", LevelArt("HealthYellow")), white = part("WhiteBar", null), scar = part("Scar", null), armour = part("ArmourBase", null);
			Add<healthControl>(bar, h =>
			{
				// healthControl receives each part as a transform, and the red and yellow parts
				// also as their material instances.
				h.redBar = red.transform; h.yellbar = yellow.transform; h.whitebar = white.transform; h.scarObj = scar.transform; h.armbase = armour.transform;
				h.armbaseRender = armour.GetComponent<Renderer>(); h.scarRender = scar.GetComponent<Renderer>(); h.anyObj = bar;
				h.redHealthMat = red.GetComponent<Renderer>().material; h.yelloHealthMat = yellow.GetComponent<Renderer>().material;
			});
		}

		/// <summary>
		/// Substring(6) drops the six characters of "Level/", so "Level/VictoryCam" makes an object
		/// named VictoryCam. Paths given here must carry that prefix.
		/// </summary>
		static GameObject CamAnim(string path)
		{
			return Engine.Prefab(path, () =>
			{
				var g = Make(path.Substring(6));
				AddClips(g, "Take 001");
				// The animated camera joint sits 1.5 to the side, 2 up and 3 behind the rig's
				// origin.
				At("Death_Camera_J", Make("Death_Camera_Root", g.transform).transform, new Vector3(1.5f, 2f, -3f));
				return g;
			});
		}

		// The arrow the hero and the archers shoot: it flies to its target guider; its trigger is long enough
		// to meet what it flies into on the frame it arrives.
		static GameObject ArrowPrefab() { return WeaponPrefab("Arrow", null); }

		/// <summary>
		/// Shared by arrows, which get no clip, and axes, which get the looping Axe_Rotate clip.
		/// Both carry HL_Arrow. The body is kinematic and gravity-free, so only code moves it, yet
		/// Unity still reports its trigger contacts because a rigidbody is involved.
		/// </summary>
		static GameObject WeaponPrefab(string name, string clip)
		{
			return Engine.Prefab("Level/" + name, () =>
			{
				var g = Make(name, null, typeof(TrailRenderer));
				g.tag = "Weapon";
				Add<BoxCollider>(g, c => { c.isTrigger = true; c.size = new Vector3(0.2f, 0.2f, 2f); });
				Add<Rigidbody>(g, r => { r.isKinematic = true; r.useGravity = false; });
				if (clip != null) AddClips(g, clip);
				Make("Arrow", g.transform, typeof(SkinnedMeshRenderer));
				// The front node and the Fx child start inactive.
				Make("Arrow_front", g.transform).SetActive(false);
				Make("Fx", g.transform).SetActive(false);
				Chain(g.transform, "Arrow_J/mh_Frntnode");
				// Added after the children exist. It gets one effect prefab for each arrow kind:
				// explosion, explosive, rapid and split.
				Add<HL_Arrow>(g, a =>
				{
					a.TargetGuider = Pfx("Level/TargetGuider").transform;
					a._explosonPFX = Pfx("Level/Explosion", typeof(ParticleSystem), typeof(AudioSource), typeof(ExplosionPFX), typeof(PFX_Script)).transform;
					a._explosiveArrowPFX = Pfx("Level/ExplosiveArrowFx", typeof(ParticleSystem)).transform;
					a._rapidArrowPFX = Pfx("Level/RapidArrowFx", typeof(ParticleSystem), typeof(rotateSimple)).transform;
					a._splitArrowPFX = Pfx("Level/SplitArrowFx", typeof(ParticleSystem)).transform;
				});
				return g;
			});
		}

		// A weapon held in hand that is thrown as a projectile (bombs, spears).
		static GameObject ThrownPrefab(string name, string tag)
		{
			// Builds two prefabs: the outer "InHand" one holding HL_Projectile, and the flying one
			// made inside its factory. Bombs pass a null tag and stay untagged, while spears are
			// tagged AIWeapon.
			return Engine.Prefab("Level/" + name + "InHand", () =>
			{
				var flying = Engine.Prefab("Level/" + name, () =>
				{
					var g = Make(name, null, typeof(TrailRenderer));
					if (tag != null) g.tag = tag;
					Add<SphereCollider>(g, c => { c.isTrigger = true; c.radius = 0.3f; });
					// This Rigidbody keeps Unity's defaults, gravity on and not kinematic, unlike
					// the arrow's and the boulder's.
					g.AddComponent<Rigidbody>();
					return g;
				});
				var hand = Make(name + "InHand");
				// The in-hand object refers to the flying prefab's own Rigidbody.
				Add<HL_Projectile>(hand, p => { p.m_Projectile = flying.GetComponent<Rigidbody>(); p.m_BombExplosion = BombBlast(); });
				return hand;
			});
		}

		/// <summary>
		/// Both the thrown bomb and the Bomber unit itself use this blast.
		/// </summary>
		static ParticleSystem BombBlast() { return Pfx("Level/BombBlast", typeof(ParticleSystem), typeof(BombBlastPFX)).GetComponent<ParticleSystem>(); }

		/// <summary>
		/// A trigger sphere of radius 0.6 on a kinematic, gravity-free body. Its debris effect is a
		/// separate prefab.
		/// </summary>
		static Transform BoulderPrefab()
		{
			return Engine.Prefab("Level/Boulder", () =>
			{
				var g = Make("Boulder", null, typeof(MeshRenderer), typeof(ParticleSystem));
				Add<SphereCollider>(g, c => { c.isTrigger = true; c.radius = 0.6f; });
				Add<Rigidbody>(g, r => { r.isKinematic = true; r.useGravity = false; });
				Add<Boulder>(g, b => b.m_BoudlerDebris = Pfx("Level/BoulderDebris", typeof(ParticleSystem), typeof(PFX_Script)));
				return g;
			}).transform;
		}

		// The enemy catapult model: its throw and dismantle clips call back ThrowBoulder and DismantleDestroy.
		static Transform CatapultModel()
		{
			return Engine.Prefab("Level/CatapultModel", () =>
			{
				var g = Make("CatapultModel");
				g.tag = "EnemyCatapult";
				// A 3 by 3 by 4 trigger box centred 1.5 up, so its base rests at the model's
				// origin.
				Add<BoxCollider>(g, c => { c.isTrigger = true; c.center = new Vector3(0f, 1.5f, 0f); c.size = new Vector3(3f, 3f, 4f); });
				AddClips(g, "Throw", "Dismantle");
				// Sets the model's health and the damage it takes from each weapon.
				Add<Catapult_AI>(g, c => { c.m_MaxHealth = 100f; c.m_DamageFromArrows = 10f; c.m_DamageFromExplosiveArrows = 40f; c.m_DamageFromPlayerCatapult = 50f; });
				// The stone joint sits 3 up and 1.5 forward under Root_J.
				At("Catapult_Stone_J", Make("Root_J", g.transform).transform, new Vector3(0f, 3f, 1.5f));
				// The health bar floats 4.5 up, above the 3-unit-tall box.
				var bar = At("HealthBar", g.transform, new Vector3(0f, 4.5f, 0f), typeof(CatapultHealthhandler));
				Make("Fill", bar.transform, typeof(MeshRenderer));
				return g;
			}).transform;
		}

		// An enemy: its rig (named bones and weapon nodes), head and body trigger colliders, helmet, clips and weapon.
		static GameObject Unit(string name, AITypes type)
		{
			// Makes one prefab per enemy name. Unit is called only with the four plain types, each
			// of which has a case below, so the head and body collider types always get set.
			return Engine.Prefab("Level/" + name, () =>
			{
				var g = Make(name, null, typeof(NavMeshAgent), typeof(AITraversal), typeof(AudioSource));
				g.tag = "AIUnit";
				// Builds the whole right-arm chain. The spine and right shoulder found below are
				// nodes this chain made, so it must run first.
				var hand = Chain(g.transform, "Root/Chr_Root_J/Spine_01_J/Spine_02_J/Spine_03_J/R_Clavicle_J/R_Shoulder_J/R_Elbow_J/R_Wrist_J/R_Middle_01_J");
				var spine = g.transform.Find("Root/Chr_Root_J/Spine_01_J/Spine_02_J/Spine_03_J");
				// The neck and left shoulder hang off the same spine node as the right arm.
				Chain(spine, "Neck_J").localPosition = new Vector3(0f, 0.6f, 0f);
				Chain(spine, "L_Clavicle_J/L_Shoulder_J").localPosition = new Vector3(-0.25f, 0.5f, 0f);
				spine.Find("R_Clavicle_J/R_Shoulder_J").localPosition = new Vector3(0.25f, 0.5f, 0f);
				g.transform.Find("Root").localPosition = new Vector3(0f, 1f, 0f);
				hand.localPosition = new Vector3(0.1f, -0.1f, 0.1f);
				// Only archers get a mesh named Archer. Axemen, bombers and spearmen all get
				// AxeMan.
				var mesh = Make(type == A ? "Archer" : "AxeMan", g.transform, typeof(SkinnedMeshRenderer));
				var helmet = At("Helmet", mesh.transform, new Vector3(0f, 1.9f, 0f), typeof(Rigidbody), typeof(Helmets));
				var head = At("AI_HeadCollider", g.transform, new Vector3(0f, 1.75f, 0f));
				var body = At("AI_BodyCollider", g.transform, new Vector3(0f, 1f, 0f));
				// A head capsule 0.4 tall at y 1.75 and a body capsule 1.1 tall at y 1, both
				// triggers.
				var headCol = Add<CapsuleCollider>(head, c => { c.isTrigger = true; c.radius = 0.2f; c.height = 0.4f; });
				var bodyCol = Add<CapsuleCollider>(body, c => { c.isTrigger = true; c.radius = 0.35f; c.height = 1.1f; });
				// Head and body share one blood emitter.
				var blood = Pfx("Level/BloodSplatter", typeof(ParticleEmitter), typeof(PFX_Script)).GetComponent<ParticleEmitter>();
				Type headType = null, bodyType = null;
				switch (type)
				{
					case A:
						// Axemen, bombers and spearmen below also reuse the AR_Death clip.
						AddClips(g, "AR_Idle", "AR_Run", "AR_Crouch", "AR_GetUp", "AR_GetHit", "AR_Shoot", "Archer_Full_Cover", "Archer_L_Cover", "Archer_R_Cover", "Archer_L_Get_Out", "Archer_R_Get_Out", "AR_Death");
						// The arrow node is made before Rig runs, because Rig finds the rig root
						// that this chain creates.
						Chain(g.transform, "AI_Archer_Rig/Main_Ctrl/Transform/Cntrls_Grp/R_Thumb_01_Ctrl_Grp/ArrowNode");
						Rig(g, "AI_Archer_Rig");
						Add<Archer>(g, u => { u.m_ArrowObject = ArrowPrefab(); u.m_ArmoredMaterial = Armour(); });
						headType = typeof(ArcherHeadCollider); bodyType = typeof(ArcherBodyCollider);
						break;
					case X:
						AddClips(g, "AX_Idle", "AX_Run", "AX_GetHit", "AX_RunGetHit", "AX_Throw", "AR_Death");
						Chain(g.transform, "AI_AxeMan_Rig/Main_Ctrl/Transform/Cntrls_Grp/L_Thumb_01_Ctrl_Grp/AxeL_Node");
						Chain(g.transform, "AI_AxeMan_Rig/Main_Ctrl/Transform/Cntrls_Grp/R_Thumb_01_Ctrl_Grp/AxeR_Node");
						Rig(g, "AI_AxeMan_Rig");
						// Axes come from the arrow builder with the spinning clip, under the
						// prefab path Level/Axe.
						Add<Axemen>(g, u => { u.m_ArrowObject = WeaponPrefab("Axe", "Axe_Rotate"); u.m_ArmoredMaterial = Armour(); });
						headType = typeof(AxemanHeadCollider); bodyType = typeof(AxemanBodyCollider);
						break;
					case B:
						AddClips(g, "BM_Idle", "BM_Run", "BM_Crouch", "BM_GetUp", "BM_GetHit", "BM_Throw", "AR_Death");
						// BombNode, like SpearNode, hangs off the right-hand node the arm chain
						// returned.
						Make("BombNode", hand);
						// The unit gets the same blast prefab as its in-hand projectile.
						Add<Bomber>(g, u => { u.m_ArrowObject = ThrownPrefab("Bomb", null); u.m_BombExplosion = BombBlast(); u.m_ArmoredMaterial = Armour(); });
						headType = typeof(BomberHeadCollider); bodyType = typeof(BomberBodyCollider);
						break;
					case S:
						AddClips(g, "SP_Idle", "SP_Run", "SP_Crouch", "SP_GetUp", "SP_GetHit", "SP_Shoot", "AR_Death");
						Make("SpearNode", hand);
						Add<Spearmen>(g, u => { u.m_ArrowObject = ThrownPrefab("Spear", "AIWeapon"); u.m_ArmoredMaterial = Armour(); });
						// The spearman's head takes every hit, so his helmet has its own trigger, which meets the arrow
						// first; it ignores raycasts, so a tap on the head still aims at the head.
						Add<SphereCollider>(helmet, c => { c.isTrigger = true; c.radius = 0.25f; });
						helmet.layer = 2;
						headType = typeof(SpearmanHeadCollider); bodyType = typeof(SpearmanBodyCollider);
						break;
				}
				// The non-generic AddComponent returns a plain Component, so the fields below are
				// set through Set by name.
				var hc = head.AddComponent(headType);
				var bc = body.AddComponent(bodyType);
				// Head and body each get the other's collider plus the shared blood emitter.
				Set(hc, "m_BloodSplatter", blood); Set(hc, "m_OtherCollider", bodyCol);
				Set(bc, "m_BloodSplatter", blood); Set(bc, "m_OtherCollider", headCol);
				// Four health textures; the display attaches to the head's transform.
				Add<AIHealth>(g, h => { h.m_Textures = new[] { LevelArt("EnemyHealth"), LevelArt("EnemyHealthHalf"), LevelArt("EnemyHealthLow"), LevelArt("EnemyHeadshot") }; h.m_TransformToAttachTo = head.transform; });
				return g;
			});
		}

		// The rig's hand nodes sit about a tenth of their local offsets from the unit, at hand height.
		static void Rig(GameObject unit, string rig)
		{
			// Find returns null when the rig root is absent, and the next line would then throw.
			// With the 0.1 scale, a node at local (2, 5, 0) ends 0.2 across and 1.5 up from the
			// unit, since the rig itself sits 1 up.
			var t = unit.transform.Find(rig);
			t.localPosition = new Vector3(0f, 1f, 0f);
			t.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		}

		/// <summary>
		/// Each call makes a new material, so every unit prefab gets its own armoured material.
		/// </summary>
		static Material Armour() { return new Material(Shader.Find("Diffuse")) { name = "Armoured" }; }

		// A box of twelve triangles for the crate that breaks.
		static Mesh CrateMesh()
		{
			var m = new Mesh();
			// A unit cube centred on the origin. Corners 0 to 3 lie on z -0.5 and corners 4 to 7
			// on z 0.5.
			m.vertices = new[] { new Vector3(-0.5f, -0.5f, -0.5f), new Vector3(0.5f, -0.5f, -0.5f), new Vector3(0.5f, 0.5f, -0.5f), new Vector3(-0.5f, 0.5f, -0.5f), new Vector3(-0.5f, -0.5f, 0.5f), new Vector3(0.5f, -0.5f, 0.5f), new Vector3(0.5f, 0.5f, 0.5f), new Vector3(-0.5f, 0.5f, 0.5f) };
			// The uv and tangent arrays match the eight vertices, since a Mesh needs these lengths
			// to be equal.
			m.uv = new Vector2[8];
			m.tangents = new Vector4[8];
			// 36 indices make two triangles per face. They are set after the vertices, because
			// each index must refer to an existing vertex.
			m.triangles = new[] { 0, 2, 1, 0, 3, 2, 4, 5, 6, 4, 6, 7, 0, 1, 5, 0, 5, 4, 3, 7, 6, 3, 6, 2, 0, 4, 7, 0, 7, 3, 1, 2, 6, 1, 6, 5 };
			return m;
		}
	}
}
