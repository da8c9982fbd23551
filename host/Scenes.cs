// The scenes (stand-in for Unity's scene files, not the game's art): each builder creates the
// objects that a scene holds, with the fields that its scripts read and blank placeholder art
// (materials, sprites, clips and meshes named after what they stand for).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each scene's objects in code. Register gives Player one builder per scene name, and each
/// builder lays out the managers, cameras, scripts and fields that scene needs. Its art carries
/// only a name, and those names are what Host.Look prints.
/// </summary>
public static class Scenes
{
	/// <summary>Where the buttons stand: before the GUI Camera, far from the world.</summary>
	static readonly Vector3 gui = new Vector3(100, 0, 0);

	/// <summary>
	/// Host.Start calls this before its first Player.Load, so every scene name must be registered
	/// here first. The three play scenes share Play and differ only by the kind string it is given.
	/// </summary>
	public static void Register()
	{
		Player.Register("Title", Title);
		Player.Register("MapScene", MapScene);
		Player.Register("PlayScene", () => Play("PlayScene"));
		Player.Register("TutorialLevel", () => Play("TutorialLevel"));
		Player.Register("FinalLevel", () => Play("FinalLevel"));
		Player.Register("Ending", Ending);
		Player.Register("LevelEditor", LevelEditorScene);
		Player.Register("LevelsLayout", LevelsLayout);
		Player.Register("QRCode", QRCode);
	}

	#region Helpers
	/// <summary>
	/// The parent is set before the position, and in Unity transform.position is a world position.
	/// So the position passed in is always a world position, even for a child, which is why child
	/// buttons below add gui themselves.
	/// </summary>
	static GameObject Make(string name, Vector3 position, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = position;
		// Only deactivates the object. Components the caller adds afterwards sit on an inactive
		// object until something activates it.
		if (!active) go.SetActive(false);
		return go;
	}

	/// <summary>
	/// The material takes the object's name, which is what Host.Look prints for a renderer that is
	/// not a sprite.
	/// </summary>
	static GameObject Mesh(string name, Vector3 position, Transform parent = null, bool active = true)
	{
		GameObject go = Make(name, position, parent, active);
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material(name);
		return go;
	}

	static SpriteRenderer Sprite(GameObject go, string sprite)
	{
		SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
		sr.sprite = new Sprite(sprite);
		return sr;
	}

	/// <summary>
	/// One name serves both the object and its sprite, so the name typed in a tap command and the
	/// sprite name Look prints agree.
	/// </summary>
	static GameObject SpriteObject(string name, Vector3 position, Transform parent = null, bool active = true)
	{
		GameObject go = Make(name, position, parent, active);
		Sprite(go, name);
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 size, Vector3 center = default(Vector3))
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.center = center;
		return box;
	}

	/// <summary>A sprite with a collider and the script that answers its touches.</summary>
	static T Button<T>(string name, Vector3 position, Transform parent = null) where T : Component, new()
	{
		GameObject go = SpriteObject(name, position, parent);
		// The collider is 2 by 0.8 with a zero centre. Host.ScreenPoint aims touches at the
		// collider's bounds centre, which here is the object's own position.
		Box(go, new Vector3(2, 0.8f, 0.1f));
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Index i holds the sprite named i, so numbers[7] is the sprite "7". There are ten entries, 0
	/// to 9.
	/// </summary>
	static Sprite[] Digits() { return Enumerable.Range(0, 10).Select(i => new Sprite(i.ToString())).ToArray(); }

	/// <summary>
	/// Always four materials, suffixed -S0 to -S3; for example, "Cells-S2" sits at index 2.
	/// </summary>
	static Material[] Materials(string name) { return Enumerable.Range(0, 4).Select(s => new Material(name + "-S" + s)).ToArray(); }

	/// <summary>
	/// Events are spread evenly, and the last falls at the clip's end. "ClearIntro", 2 s long with
	/// four events, fires them at 0.5, 1, 1.5 and 2 s. With no events the array is empty and no
	/// division happens.
	/// </summary>
	static AnimationClip Clip(string name, float length, params string[] events)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length };
		clip.events = events.Select((e, i) => new AnimationEvent { functionName = e, time = length * (i + 1) / events.Length }).ToArray();
		return clip;
	}

	static Animator Animate(GameObject go, params AnimationClip[] clips)
	{
		Animator animator = go.AddComponent<Animator>();
		animator.clips = clips;
		return animator;
	}

	/// <summary>
	/// The four corners of a unit square centred on the origin in the XY plane; no triangles are
	/// set.
	/// </summary>
	static Mesh Quad(string name)
	{
		return new Mesh(name) { vertices = new[] { new Vector3(-.5f, -.5f, 0), new Vector3(.5f, -.5f, 0), new Vector3(-.5f, .5f, 0), new Vector3(.5f, .5f, 0) } };
	}

	/// <summary>
	/// One clip per enum name, each named after it and in the order Enum.GetNames gives, all of the
	/// same length.
	/// </summary>
	static AudioClip[] Clips(Type sounds, float length)
	{
		return Enum.GetNames(sounds).Select(n => new AudioClip(n, length)).ToArray();
	}

	/// <summary>
	/// Every builder calls this. ApplicationManager and IAPHandler keep their first instance across
	/// loads and destroy the whole object of any later copy. So in later scenes this new Managers
	/// object, AudioManager included, is removed at once and the first one stays.
	/// </summary>
	static void Managers()
	{
		GameObject go = Make("Managers", Vector3.zero);
		AudioManager audio = go.AddComponent<AudioManager>();
		audio.music = Clips(typeof(MusicTracks), 120);
		audio.menuSounds = Clips(typeof(MenuSounds), 1);
		audio.gameSounds = Clips(typeof(GameSounds), 1);
		go.AddComponent<ApplicationManager>();
		go.AddComponent<IAPHandler>();
	}

	static Camera MainCamera(Vector3 position, Vector3 euler)
	{
		// Unity's Camera.main finds cameras by this tag.
		GameObject go = Make("Main Camera", position);
		go.tag = "MainCamera";
		go.transform.rotation = Quaternion.Euler(euler);
		return go.AddComponent<Camera>();
	}

	/// <summary>
	/// Sits at gui, 100 units along x, with no rotation. It therefore looks along +z at the GUI
	/// sprites placed at z 2 to 10 in front of it, away from the world the main camera shows.
	/// </summary>
	static Camera GuiCamera()
	{
		GameObject go = Make("GUI Camera", gui);
		Camera cam = go.AddComponent<Camera>();
		go.AddComponent<GUIInputManager>();
		return cam;
	}

	/// <summary>
	/// x and y are offsets from gui. z defaults to 10, behind windows built nearer at 8 or 9.
	/// </summary>
	static GameObject Gui(string name, float x, float y, float z = 10, Transform parent = null, bool active = true)
	{
		return SpriteObject(name, gui + new Vector3(x, y, z), parent, active);
	}

	static GameObject GridCellPrefab()
	{
		GameObject cell = Make("GridCell", Vector3.zero);
		Sprite(cell, "GridCell");
		PreviewLevelGridCell grid = cell.AddComponent<PreviewLevelGridCell>();
		grid.holeCell = new Sprite("HoleCell");
		// Each sector array holds Normal, Virus and Blocked in that order; sector(2) gives
		// NormalCell-S2, VirusCell-S2 and BlockedCell-S2. S1Cells takes the -S0 set, and the
		// method returns what Player.Prefab hands back.
		Func<int, Sprite[]> sector = s => new[] { "Normal", "Virus", "Blocked" }.Select(t => new Sprite(t + "Cell-S" + s)).ToArray();
		grid.S1Cells = sector(0);
		grid.S2Cells = sector(1);
		grid.S3Cells = sector(2);
		grid.S4Cells = sector(3);
		return Player.Prefab(cell);
	}
	#endregion

	static void Title()
	{
		Managers();
		Camera main = MainCamera(new Vector3(0, 0, -10), Vector3.zero);
		main.gameObject.AddComponent<BladesTransition>().intensity = 1;
		GuiCamera();
		Mesh("Background", new Vector3(0, 0, 10)).AddComponent<ScrollMaterial>().speed = 0.1f;
		BrightMask logo = Mesh("Logo", new Vector3(0, 2, 0)).AddComponent<BrightMask>();
		logo.textureSpeed = 0.2f;
		logo.brightSpeed = 0.5f;

		// The store window starts inactive at z 8, in front of the z 10 buttons. Each button that
		// opens or closes it receives it in obj.
		GameObject store = Gui("StoreWindow", 0, 0, 8, null, false);
		Button<TitleButtons>("CloseWindowBtn", gui + new Vector3(3, 2, 8), store.transform).obj = new[] { store };
		Button<TitleButtons>("BuyBtn", gui + new Vector3(0, -1, 8), store.transform).obj = new GameObject[0];

		StartGame tap = Button<StartGame>("TapToBegin", gui + new Vector3(0, -2, 10));
		tap.windowStore = store;
		// The intro clip has one event, so AnimEnded fires at its end, 1.5 s in.
		Animate(tap.gameObject, Clip("TapToBeginIdle", 1), Clip("TapToBeginIntro", 1.5f, "AnimEnded"));

		Button<TitleButtons>("Credits", gui + new Vector3(-8, -4.5f, 10)).obj = new[] { store };
		TitleButtons ending = Button<TitleButtons>("EnterEnding", gui + new Vector3(8, -4.5f, 10));
		// The two award sprites are children of this button and are listed ahead of the store
		// window.
		ending.obj = new[] { Gui("BombsAward", 7.4f, -3.9f, 10, ending.transform), Gui("StepsAward", 8.6f, -3.9f, 10, ending.transform), store };
		Button<TitleButtons>("StoreBtn", gui + new Vector3(8, 4.5f, 10)).obj = new[] { store };
		Button<DeleteSave>("DeleteSave", gui + new Vector3(-8, 4.5f, 10));
	}

	#region MapScene
	/// <summary>
	/// Sectors are 9.5 apart and levels 0.42 apart. Sector 0 runs from -2.5 to 5.48 (level 19), and
	/// sector 1 level 3 stands at 9.5 - 2.5 + 1.26 = 8.26.
	/// </summary>
	static Vector3 LevelPosition(int sector, int level)
	{
		return new Vector3(9.5f * sector - 2.5f + level * 0.42f, 0, 0);
	}

	static T MapLevel<T>(string name, int sector, int level, Vector3 position, LevelMapStatus status) where T : LevelMap, new()
	{
		GameObject go = Make(name, position);
		Box(go, new Vector3(0.36f, 0.3f, 0.36f));
		T map = go.AddComponent<T>();
		map.sector = sector;
		map.level = level;
		map.status = status;
		map.connections = new List<LevelToLevelConnection>();
		// Exactly one crystal starts active: locked, unlocked, or completed for any status after
		// UNLOCKED in the enum's order. The two rings start hidden.
		map.lockedCrystal = Mesh("LockedCrystal", position, go.transform, status == LevelMapStatus.LOCKED);
		map.unlockedCrystal = Mesh("UnlockedCrystal", position, go.transform, status == LevelMapStatus.UNLOCKED);
		map.completedCrystal = Mesh("CompletedCrystal", position, go.transform, status > LevelMapStatus.UNLOCKED);
		map.bombsRing = Mesh("BombsRing", position, go.transform, false);
		map.stepsRing = Mesh("StepsRing", position, go.transform, false);
		return map;
	}

	static void Connect(LevelMap a, LevelMap b)
	{
		// Both ends list each connection, so either level can reach the line and, through it, the
		// other level.
		GameObject go = Make("Connection " + a.name + " " + b.name, Vector3.zero);
		go.AddComponent<LineRenderer>().sharedMaterial = new Material("Connection");
		LevelToLevelConnection line = go.AddComponent<LevelToLevelConnection>();
		line.level1 = a;
		line.level2 = b;
		a.connections.Add(line);
		b.connections.Add(line);
	}

	static void MapScene()
	{
		Managers();
		Camera main = MainCamera(new Vector3(0, 6, -5), new Vector3(55, 0, 0));
		main.gameObject.AddComponent<MapCamera>();
		main.gameObject.AddComponent<MapInputManager>();
		Camera guiCamera = GuiCamera();
		SnapToBorder snap = Button<GUIMapButtons>("ExitMap", gui + new Vector3(0, 0, 10)).gameObject.AddComponent<SnapToBorder>();
		snap.border = CameraBorders.TOP_LEFT;
		snap.cam = guiCamera;
		snap.offset = new Vector3(1.2f, -0.6f, 0);

		Material data = new Material("LevelData");
		Material[] clear = { new Material("Cleared"), new Material("Closed"), new Material("Open") };
		List<LevelMap> all = new List<LevelMap>();
		// Gives every map button the same clear and data materials, adds it to all, and hands the
		// map back so the call can be chained.
		Func<LevelMap, LevelMap> art = map =>
		{
			LevelButtonArt look = map.gameObject.AddComponent<LevelButtonArt>();
			look.bombsRing = map.bombsRing.transform;
			look.stepsRing = map.stepsRing.transform;
			look.diamond = map.completedCrystal.GetComponent<Renderer>();
			look.clearMaterials = clear;
			look.dataMaterial = data;
			look.speed = 0.5f;
			all.Add(map);
			return map;
		};

		// previous threads one chain through the whole map: each level or portal is joined to the
		// one made just before it.
		LevelMap previous = null;
		LevelMap[][] sectors = new LevelMap[4][];
		PortalLevelMap[] portals = new PortalLevelMap[4];
		// s runs to 4 inclusive. Sectors 0 to 3 get 20 levels each, and s 4 gets a single level
		// that is not stored in sectors. Portal-1 to Portal-4 come before sectors 1 to 4.
		for (int s = 0; s <= 4; s++)
		{
			if (s > 0)
			{
				// The portal stands at 9.5s - 3.2, just left of its sector's first level at 9.5s -
				// 2.5, and joins the last level of the sector before it.
				PortalLevelMap portal = (PortalLevelMap)art(MapLevel<PortalLevelMap>("Portal-" + s, s, -1, new Vector3(9.5f * s - 3.2f, 0, 0), LevelMapStatus.LOCKED));
				portal.particleSystem = Make("Particles", portal.transform.position, portal.transform, false);
				portal.particleSystem.AddComponent<ParticleSystem>();
				// Hidden although the portal starts LOCKED, so a locked portal shows no crystal.
				portal.lockedCrystal.SetActive(false);
				Connect(previous, portal);
				previous = portals[s - 1] = portal;
			}
			int count = s < 4 ? 20 : 1;
			LevelMap[] levels = new LevelMap[count];
			for (int l = 0; l < count; l++)
			{
				Vector3 position = s < 4 ? LevelPosition(s, l) : new Vector3(9.5f * s - 1.5f, 0, 0);
				// Only level 0 of sectors 1 to 4 starts unlocked. The first level of sector 0
				// starts locked like the rest.
				bool open = l == 0 && s > 0;
				levels[l] = art(MapLevel<LevelMap>("Level-" + s + "-" + l, s, l, position, open ? LevelMapStatus.UNLOCKED : LevelMapStatus.LOCKED));
				// Skipped only for sector 0 level 0; the tutorial connection after the loop joins
				// that level.
				if (previous != null) Connect(previous, levels[l]);
				previous = levels[l];
			}
			if (s < 4) sectors[s] = levels;
		}
		// After the levels, so that it wakes once they have read the last level played.
		Connect(art(MapLevel<LevelMapTutorial>("Tutorial", 0, -1, new Vector3(-3.5f, 0, 0), LevelMapStatus.COMPLETED_ALL)), sectors[0][0]);

		GameObject shadowObject = Mesh("Shadow", new Vector3(5.9f, 0.5f, 0));
		// The box is 36 wide and centred 18 to the right of the object, so it spans world x 5.9 to
		// 41.9.
		Box(shadowObject, new Vector3(36, 0.2f, 20), new Vector3(18, 0, 0));
		HideLevelsShadow shadow = shadowObject.AddComponent<HideLevelsShadow>();
		// The positions are 9.5 apart, each between a sector's last level and the next portal; for
		// example, 5.9 lies between 5.48 and Portal-1 at 6.3. sector1Unlock is Portal-1, held in
		// portals[0].
		shadow.positions = new[] { 5.9f, 15.4f, 24.9f, 34.4f };
		shadow.sector1Unlock = portals[0];
		shadow.sector2Unlock = portals[1];
		shadow.sector3Unlock = portals[2];
		shadow.sector4Unlock = portals[3];
		for (int s = 0; s < 4; s++)
		{
			SectorBoundaries bounds = Make("Sector-" + s, Vector3.zero).AddComponent<SectorBoundaries>();
			bounds.levelsInSector = sectors[s];
			// The bounds start as a zero-size box at the sector's first level. Sector 0 is
			// unlocked by that level, and later sectors by their portal.
			bounds.bounds = new Bounds(sectors[s][0].transform.position, Vector3.zero);
			bounds.unlockedBy = new[] { s == 0 ? sectors[0][0] : portals[s - 1] };
		}

		// The window sits at z 2, nearer the GUI camera than any other GUI sprite.
		GameObject window = SpriteObject("PreviewWindow", gui + new Vector3(0, 0, 2));
		Box(window, new Vector3(0.3f, 0.3f, 0.01f));
		PreviewLevelWindow preview = window.AddComponent<PreviewLevelWindow>();
		preview.offset = new Vector3(0, 0, 1.2f);
		preview.previewLevelWindowCamera = guiCamera;
		// The grid starts 0.32 left of and above the window centre, the same offset LevelsLayout
		// uses for its grids.
		preview.grid = Make("Grid", window.transform.position + new Vector3(-0.32f, 0.32f, -0.01f), window.transform);
		preview.gridCellPrefab = GridCellPrefab();
		preview.bombsGlow = SpriteObject("BombsGlow", window.transform.position + new Vector3(-0.3f, -0.45f, 0), window.transform);
		preview.stepsGlow = SpriteObject("StepsGlow", window.transform.position + new Vector3(0.3f, -0.45f, 0), window.transform);
		preview.tutorialElements = SpriteObject("TutorialElements", window.transform.position, window.transform);
		preview.normalLevelElements = SpriteObject("NormalLevelElements", window.transform.position, window.transform);
		preview.portalElements = SpriteObject("PortalElements", window.transform.position, window.transform);
	}
	#endregion

	#region PlayScene, TutorialLevel, FinalLevel
	/// <summary>
	/// The cell's 1 by 1 collider matches its unit quad. The select and explosion children start
	/// hidden.
	/// </summary>
	static Cell CellPrefab()
	{
		GameObject go = Make("Cell", Vector3.zero);
		Box(go, new Vector3(1, 1, 0.1f));
		go.AddComponent<MeshRenderer>();
		go.AddComponent<MeshFilter>().sharedMesh = Quad("CellQuad");
		go.AddComponent<BaseDirt>();
		Cell cell = go.AddComponent<Cell>();
		cell.normalCellMaterial = new Material("Cell");
		cell.blockedCellMaterial = new Material("BlockedCell");
		cell.selectObject = SpriteObject("Select", Vector3.zero, go.transform, false);
		Animate(cell.selectObject, Clip("SelectSpriteAnimation", 1), Clip("SelectSpriteAnimationOnce", 0.5f));
		cell.explosion = SpriteObject("Explosion", Vector3.zero, go.transform, false);
		cell.explosion.AddComponent<LookAtCam>();
		// The single TurnOff event fires as the 0.5 s clip ends.
		Animate(cell.explosion, Clip("Explosion", 0.5f, "TurnOff"));
		Player.Prefab(go);
		return cell;
	}

	static Virus VirusPrefab(bool final)
	{
		if (!final)
		{
			GameObject virus = Mesh("Virus", Vector3.zero);
			Player.Prefab(virus);
			return virus.AddComponent<Virus>();
		}
		// The final virus has no mesh of its own. Its brain and tentacles each displace with their
		// own material and carry a particle child.
		GameObject go = Make("FinalVirus", Vector3.zero);
		FinalVirus boss = go.AddComponent<FinalVirus>();
		boss.brain = Mesh("Brain", Vector3.zero, go.transform);
		boss.tentacles = Mesh("Tentacles", Vector3.zero, go.transform);
		foreach (GameObject part in new[] { boss.brain, boss.tentacles })
		{
			VertexColorDisplace displace = part.AddComponent<VertexColorDisplace>();
			displace.displaceMaterial = part.GetComponent<Renderer>().sharedMaterial;
			displace.displaceScale = 0.1f;
			displace.displaceSpeed = 2;
			displace.brightSpeed = 0.5f;
			Make("Particles", Vector3.zero, part.transform).AddComponent<ParticleSystem>();
		}
		Player.Prefab(go);
		return boss;
	}

	static Bomb BombPrefab()
	{
		GameObject go = Make("Bomb", Vector3.zero);
		Bomb bomb = go.AddComponent<Bomb>();
		GameObject body = Mesh("BombBody", Vector3.zero, go.transform);
		body.AddComponent<MeshFilter>().sharedMesh = Quad("BombMesh");
		body.AddComponent<BaseDirt>();
		Mesh("BombLight", Vector3.zero, go.transform).AddComponent<BombLight>();
		Player.Prefab(go);
		return bomb;
	}

	/// <summary>A GameManager of the kind asked for, with the prefabs and materials of the play scenes.</summary>
	static T Manager<T>(bool final) where T : GameManager, new()
	{
		// Every call builds fresh cell, virus and bomb prefabs, so LevelEditorScene reads its
		// prefabs from the manager it gets.
		T manager = Make("GameManager", Vector3.zero).AddComponent<T>();
		manager.cellPrefab = CellPrefab();
		manager.virusPrefab = VirusPrefab(final);
		manager.bombPrefab = BombPrefab();
		// Each material array has four entries, -S0 to -S3.
		manager.cellsMaterials = Materials("Cells");
		manager.forbiddenCellsMaterials = Materials("BlockedCells");
		manager.backgroundMaterial = Materials("Background");
		manager.backgroundPillarsMaterial = Materials("BackgroundPillar");
		manager.background = Mesh("Background", new Vector3(0, -2, 0));
		manager.backgroundPillar = Mesh("BackgroundPillar", new Vector3(0, -3, 0));
		return manager;
	}

	static void Play(string kind)
	{
		Managers();
		Camera main = MainCamera(new Vector3(0, 10, -4), Vector3.zero);
		main.gameObject.AddComponent<CameraZoom>();
		Camera guiCamera = GuiCamera();

		// TutorialLevel pairs TutorialManager with a TutorialLevel, which TutorialManager.Start
		// casts its level to. FinalLevel pairs FinalLevelManager, given the FinalVirus prefab,
		// with FinalLevel. Any other kind gets GameManager and PlayLevel.
		GameManager manager = kind == "TutorialLevel" ? Manager<TutorialManager>(false)
			: kind == "FinalLevel" ? Manager<FinalLevelManager>(true) : (GameManager)Manager<GameManager>(false);
		GameObject level = Make("Level", Vector3.zero);
		if (kind == "TutorialLevel") level.AddComponent<TutorialLevel>();
		else if (kind == "FinalLevel") level.AddComponent<FinalLevel>();
		else level.AddComponent<PlayLevel>();
		// TutorialManager turns this object's GameObject off and on between steps, and the pause
		// and clear buttons get it in obj.
		GameObject input = Make("InputManager", Vector3.zero);
		input.AddComponent<InputManager>();

		GameObject scanner = Mesh("Scanner", new Vector3(0, 0.5f, 0), null, false);
		scanner.AddComponent<Scanner>();
		// ResetAll fires as the 1 s scan ends. The scanner starts hidden.
		Animate(scanner, Clip("Scan", 1, "ResetAll"));
		manager.scanner = scanner;
		manager.bombFingerExplosion = Mesh("BombFingerExplosion", Vector3.zero, null, false);

		// Both HUDs get unit boxes so touches can find them, and the bomb HUD shares the manager's
		// bomb prefab.
		BombHUD bombHud = Mesh("BombHUD", new Vector3(-6, 0.5f, -2)).AddComponent<BombHUD>();
		Box(bombHud.gameObject, Vector3.one);
		bombHud.bombPrefab = manager.bombPrefab;
		DetonatorHUD detonatorHud = Mesh("DetonatorHUD", new Vector3(6, 0.5f, -2)).AddComponent<DetonatorHUD>();
		Box(detonatorHud.gameObject, Vector3.one);
		detonatorHud.detonator = Mesh("Detonator", new Vector3(16, 0.5f, -2), detonatorHud.transform).AddComponent<Detonator>();

		// Only the plain play scene shows best and current counts, two digit sprites each, all
		// starting at "0".
		if (kind == "PlayScene")
		{
			SetBombsAndStepsNumbers numbers = Make("Numbers", gui + new Vector3(0, 4.5f, 10)).AddComponent<SetBombsAndStepsNumbers>();
			Func<string, float, SpriteRenderer> digit = (name, x) => Sprite(Make(name, gui + new Vector3(x, 4.5f, 10), numbers.transform), "0");
			numbers.bombLeftNumber = digit("BestBombs1", -3);
			numbers.bombRightNumber = digit("BestBombs2", -2.6f);
			numbers.yourBombLeftNumber = digit("YourBombs1", -1.8f);
			numbers.yourBombRightNumber = digit("YourBombs2", -1.4f);
			numbers.stepsLeftNumber = digit("BestSteps1", 1.4f);
			numbers.stepsRightNumber = digit("BestSteps2", 1.8f);
			numbers.yourStepsLeftNumber = digit("YourSteps1", 2.6f);
			numbers.yourStepsRightNumber = digit("YourSteps2", 3);
			numbers.bombsAward = Gui("BombsAward", -4, 4.5f, 10, numbers.transform);
			numbers.stepsAward = Gui("StepsAward", 4, 4.5f, 10, numbers.transform);
			numbers.numbers = Digits();
		}

		GameObject open = Button<GUIPauseMenuButtons>("ButtonOpenMenu", gui + new Vector3(8, 4.5f, 10)).gameObject;
		manager.openPause = open;
		// The panel never moves here, so its buttons stand at the left edge, clear of the board.
		GameObject panel = Gui("PausePanel", -8.5f, 0, 9.5f);
		Animate(panel, Clip("GUIPauseEnter", 0.5f), Clip("GUIPauseExit", 0.5f));
		open.GetComponent<GUIPauseMenuButtons>().obj = new[] { input, panel };
		// The close button also gets the open button, which the open button's own list does not
		// hold.
		Button<GUIPauseMenuButtons>("ButtonClose", gui + new Vector3(-8.5f, 2, 9.5f), panel.transform).obj = new[] { input, panel, open };
		Button<GUIPauseMenuButtons>("ButtonRepeat", gui + new Vector3(-8.5f, 0, 9.5f), panel.transform).obj = new[] { input, panel };
		Button<GUIPauseMenuButtons>("ButtonExit", gui + new Vector3(-8.5f, -2, 9.5f), panel.transform);

		// The clear window starts hidden at z 9, in front of the z 10 GUI. Its intro fires the
		// four ReproduceSound events at 0.5, 1, 1.5 and 2 s.
		GameObject clear = Gui("ClearStage", 0, 0, 9, null, false);
		manager.clearStage = clear;
		Animate(clear, Clip("ClearIntro", 2, "ReproduceSound1", "ReproduceSound2", "ReproduceSound3", "ReproduceSound4"));
		SetAreaClearValues values = clear.AddComponent<SetAreaClearValues>();
		Func<string, float, float, SpriteRenderer> clearDigit = (name, x, y) => Sprite(Make(name, gui + new Vector3(x, y, 9), clear.transform), "0");
		values.yourBombLeftNumber = clearDigit("YourBombs1", -2, 1);
		values.yourBombRightNumber = clearDigit("YourBombs2", -1.6f, 1);
		values.bombsSlash = clearDigit("BombsSlash", -1.2f, 1);
		values.bombLeftNumber = clearDigit("BestBombs1", -0.8f, 1);
		values.bombRightNumber = clearDigit("BestBombs2", -0.4f, 1);
		values.yourStepsLeftNumber = clearDigit("YourSteps1", -2, 0);
		values.yourStepsRightNumber = clearDigit("YourSteps2", -1.6f, 0);
		values.stepsSlash = clearDigit("StepsSlash", -1.2f, 0);
		values.stepsLeftNumber = clearDigit("BestSteps1", -0.8f, 0);
		values.stepsRightNumber = clearDigit("BestSteps2", -0.4f, 0);
		// Both slashes share one sprite, replacing the "0" that clearDigit gave them.
		values.bombsSlash.sprite = values.stepsSlash.sprite = new Sprite("Slash");
		values.bombRing = Gui("BombsRing", 1, 1, 9, clear.transform);
		values.stepsRing = Gui("StepsRing", 1, 0, 9, clear.transform);
		values.bombMedal = Gui("BombsMedal", 2, 1, 9, clear.transform);
		values.stepsMedal = Gui("StepsMedal", 2, 0, 9, clear.transform);
		values.numbers = Digits();
		Button<GUIAreaClearMenuButtons>("ContinueButton", gui + new Vector3(-3, -2.5f, 9), clear.transform).obj = new[] { input, clear };
		Button<GUIAreaClearMenuButtons>("RetryButton", gui + new Vector3(3, -2.5f, 9), clear.transform).obj = new[] { input, clear };

		// The plain play scene ends here. The tutorial and final level go on to add a text window
		// that carries a TextMesh beside TutorialText.
		if (kind == "PlayScene") return;
		GameObject textWindow = Gui("TutorialText", 0, -4, 8);
		textWindow.AddComponent<TextMesh>();
		TutorialText text = textWindow.AddComponent<TutorialText>();
		// The final level also receives the GUI camera's object as pauseCamera and gets no skip
		// button.
		if (kind == "FinalLevel")
		{
			((FinalLevelManager)manager).tt = text;
			((FinalLevelManager)manager).pauseCamera = guiCamera.gameObject;
			return;
		}
		((TutorialManager)manager).tt = text;
		// Only the tutorial gets a skip button, and it is given the text window.
		Button<GUITutorialSkipButton>("SkipButton", gui + new Vector3(8, -4.5f, 10)).obj = new[] { textWindow };
	}
	#endregion

	static void Ending()
	{
		Managers();
		MainCamera(new Vector3(0, 0, -10), Vector3.zero);
		GuiCamera();
		EndingScreen screen = Gui("EndingScreen", 0, 1).AddComponent<EndingScreen>();
		screen.bombsRing = Gui("BombsRing", -2, 2, 10, screen.transform);
		screen.stepsRing = Gui("StepsRing", 2, 2, 10, screen.transform);
		screen.lockedPrize = Gui("LockedPrize", 0, 0, 10, screen.transform);
		screen.unlockedPrize = Gui("UnlockedPrize", 0, 0, 10, screen.transform);
		screen.unqiueId = Make("UniqueID", gui + new Vector3(0, -1.5f, 10), screen.transform);
		screen.unqiueId.AddComponent<TextMesh>();
		screen.unqiueId.AddComponent<UniqueID>();
		Button<EndingButtons>("ContinueBtn", gui + new Vector3(-4, -4, 10));
		Button<EndingButtons>("GetPrizeBtn", gui + new Vector3(4, -4, 10));
	}

	/// <summary>
	/// This scene has no GUI camera; the main camera is pitched 62 degrees down onto the board.
	/// </summary>
	static void LevelEditorScene()
	{
		Managers();
		MainCamera(new Vector3(1, 10, -5), new Vector3(62, 0, 0));
		GameManager manager = Manager<GameManager>(false);
		// The editor uses a TutorialLevel and takes its cell and virus prefabs from the manager
		// built just above.
		Make("Level", Vector3.zero).AddComponent<TutorialLevel>();
		LevelEditor editor = Make("LevelEditor", Vector3.zero).AddComponent<LevelEditor>();
		editor.cellPrefab = manager.cellPrefab;
		editor.virusPrefab = manager.virusPrefab;
		Make("Painter", Vector3.zero).AddComponent<LevelEditorDragAndPaint>();
		string[] palette = { "Hole", "Enemy", "Normal", "Blocked", "PrintLevel" };
		for (int i = 0; i < palette.Length; i++)
		{
			// The palette buttons stand in a column at x 6.5 and z 3, 1.5, 0, -1.5 and -3, as flat
			// boxes in the XZ plane. Each name is also its sprite's name.
			GameObject button = SpriteObject(palette[i], new Vector3(6.5f, 0, 3 - i * 1.5f));
			Box(button, new Vector3(1.2f, 0.2f, 1.2f));
			button.AddComponent<LevelEditorGUI>();
		}
	}

	static void LevelsLayout()
	{
		Managers();
		Camera main = MainCamera(Vector3.zero, Vector3.zero);
		main.gameObject.AddComponent<MoveCamWithArrows>();
		// GUIInputManager sits on the main camera here, since this scene has no GUI camera.
		main.gameObject.AddComponent<GUIInputManager>();
		GameObject cellPrefab = GridCellPrefab();
		for (int i = 0; i < 20; i++)
		{
			// All 20 helpers are built at the same spot. Each box is offset 0.32 right and down,
			// so it is centred on x 0, y 0 and is 0.72 square.
			GameObject go = Make("LevelHelper-" + i, new Vector3(-0.32f, 0.32f, 1));
			Box(go, new Vector3(0.72f, 0.72f, 0.01f), new Vector3(0.32f, -0.32f, 0));
			SetLevelsDifficultyHelper helper = go.AddComponent<SetLevelsDifficultyHelper>();
			helper.grid = Make("Grid", go.transform.position, go.transform);
			// Every helper shares the one grid-cell prefab made above.
			helper.gridCellPrefab = cellPrefab;
		}
	}

	static void QRCode()
	{
		Managers();
		MainCamera(new Vector3(0, 0, -10), Vector3.zero);
		// Holds only the managers, a camera and the encoder object.
		Make("QRCode", Vector3.zero).AddComponent<QRStringEncoderDecoder>();
	}
}
