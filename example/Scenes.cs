// The host's part of the scenes: Unity would load them from the project's scene files, which are
// not here. Every level name builds the same level layout; art is a blank, named placeholder.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each scene in code when the engine loads a level: Start registers the names and a
/// builder, and Menu or Level then makes the objects and fills the scripts' public fields, as the
/// scene files would.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The order is the build order: Application.LoadLevel(int) indexes this array, and loadedLevel
	/// is found again with Array.IndexOf, so index 0 must stay the menu that Start loads.
	/// </summary>
	public static readonly string[] Levels = { "MainMenuScene", "PH_ATRIUM", "PH_hallway", "PH_4", "DebugMainScene" };

	/// <summary>The objects kept across loads: built with the first menu only.</summary>
	static GameObject kept;

	/// <summary>Registers the levels and loads the menu on the next frame.</summary>
	public static void Start()
	{
		Engine.levels = Levels;
		// Engine.LoadLevel calls this after it has killed the old root objects, so each builder
		// starts in an emptied scene, except for objects marked as kept on load; only the exact
		// name "MainMenuScene" gets the menu.
		Engine.buildLevel = name => { if (name == "MainMenuScene") Menu(); else Level(); };
		// Only sets the pending name: nothing is built until the host's first Session.Frame, at
		// whose start Engine.Frame loads it.
		Application.LoadLevel(0);
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent; with no
	/// parent they are world coordinates.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// A blank texture with a name and a size only; the host prints the name where the game shows
	/// the art.
	/// </summary>
	static Texture Art(string name, int width = 64, int height = 64) { return new Texture { name = name, width = width, height = height }; }
	/// <summary>
	/// Every clip gets the same 0.4 s length.
	/// </summary>
	static AudioClip Sound(string name) { return new AudioClip { name = name, length = 0.4f }; }

	/// <summary>A GUITexture whose screen rect is x, y, width, height (pixels from the bottom left).</summary>
	static GUITexture Button(string name, Transform parent, float x, float y, float width, float height, string art = null)
	{
		// As built, every holder sits at the origin, so GetScreenRect equals the inset: Start at
		// (540, 300, 200, 60) spans x 540 to 740, centred on the 1280-pixel width.
		GUITexture t = Make(name, parent).AddComponent<GUITexture>();
		// The texture is named after the button unless other art is given; Screen prints the art
		// name only when it differs, as "Level02 ... Level02Locked".
		t.texture = Art(art ?? name);
		t.pixelInset = new Rect(x, y, width, height);
		return t;
	}

	static GUIText Label(string name, Transform parent, float x, float y, float width, float height)
	{
		GUIText t = Make(name, parent).AddComponent<GUIText>();
		// No text is set, so labels start with the GUIText default of an empty string.
		t.pixelInset = new Rect(x, y, width, height);
		return t;
	}

	static SphereCollider Sphere(GameObject go, float radius, float centerY = 0, bool trigger = false)
	{
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = radius;
		// The centre is raised by centerY, so a sphere of radius 0.7 at centerY 1 covers heights
		// 0.3 to 1.7 above the object.
		c.center = new Vector3(0, centerY, 0);
		c.isTrigger = trigger;
		return c;
	}

	static GameObject Prefab(string name, float destroyAfter = 0, bool random = false)
	{
		GameObject go = Make(name);
		// A DestroyObjectTimer is added only when the object is to die: Decal (5) and HitParticle
		// (1) get a fixed time, Blood (0, random) a random one between 0.5 and 1.5, and Shell and
		// Money none.
		if (destroyAfter > 0 || random)
		{
			DestroyObjectTimer timer = go.AddComponent<DestroyObjectTimer>();
			timer.destroyAfter = destroyAfter;
			timer.destroyRandom = random;
			timer.randomMin = 0.5f;
			timer.randomMax = 1.5f;
		}
		// Marked last, after its components are set, so the whole tree is left out of the frame
		// and only its clones run.
		return Engine.Prefab(go);
	}

	static void Menu()
	{
		MainMenuManager m = Make("MainMenuManager").AddComponent<MainMenuManager>();
		m.menuAudioSource = m.gameObject.AddComponent<AudioSource>();
		m.menuInteractionAudio = Sound("menuClick");

		m.MainMenuHolder = Make("MainMenu").transform;
		m.startBttn = Button("Start", m.MainMenuHolder, 540, 300, 200, 60);
		m.optionsBttn = Button("Options", m.MainMenuHolder, 540, 220, 200, 60);
		m.creditsBttn = Button("Credits", m.MainMenuHolder, 540, 140, 200, 60);
		m.exitBttn = Button("Exit", m.MainMenuHolder, 540, 60, 200, 60);

		m.ExitMenuHolder = Make("ExitMenu").transform;
		m.confirmQuitBttn = Button("ConfirmQuit", m.ExitMenuHolder, 300, 100, 200, 60);
		m.declineQuitBttn = Button("DeclineQuit", m.ExitMenuHolder, 780, 100, 200, 60);

		m.LevelMenuHolder = Make("LevelMenu").transform;
		m.beginBttn = Button("Begin", m.LevelMenuHolder, 1040, 40, 200, 60);
		m.backBttn = Button("Back", m.LevelMenuHolder, 40, 40, 200, 60);
		m.backwardBttn = Button("Backward", m.LevelMenuHolder, 40, 300, 80, 80);
		m.forwardBttn = Button("Forward", m.LevelMenuHolder, 1160, 300, 80, 80);
		m.currentBalance = Label("Balance", m.LevelMenuHolder, 440, 640, 400, 40);
		m.levelSet01 = Make("LevelSet01", m.LevelMenuHolder).transform;
		m.levelSet02 = Make("LevelSet02", m.LevelMenuHolder).transform;
		// The second page of levels starts hidden; only LevelSet01's buttons are seen at first.
		m.levelSet02.gameObject.SetActive(false);
		// Level 4 takes level 1's place on page 2, and lights the first highlight.
		m.level01Bttn = Button("Level01", m.levelSet01, 140, 420, 300, 160);
		// Levels 2 to 4 start with art named "...Locked"; the plain level textures are held apart
		// in level01Txt to level04Txt.
		m.level02Bttn = Button("Level02", m.levelSet01, 490, 420, 300, 160, "Level02Locked");
		m.level03Bttn = Button("Level03", m.levelSet01, 840, 420, 300, 160, "Level03Locked");
		m.level04Bttn = Button("Level04", m.levelSet02, 140, 420, 300, 160, "Level04Locked");
		m.level01Txt = Art("Level01");
		m.level02Txt = Art("Level02");
		m.level03Txt = Art("Level03");
		m.level04Txt = Art("Level04");
		// Each highlight is 10 pixels larger on every side than its level button: Highlight01 at
		// (130, 410, 320, 180) frames Level01 at (140, 420, 300, 160).
		m.levelHighlight01 = Button("Highlight01", m.LevelMenuHolder, 130, 410, 320, 180);
		m.levelHighlight02 = Button("Highlight02", m.LevelMenuHolder, 480, 410, 320, 180);
		m.levelHighlight03 = Button("Highlight03", m.LevelMenuHolder, 830, 410, 320, 180);
		foreach (GUITexture h in new[] { m.levelHighlight01, m.levelHighlight02, m.levelHighlight03 }) h.gameObject.SetActive(false);

		m.CreditMenuHolder = Make("CreditsMenu").transform;
		m.creditsBack = Button("CreditsBack", m.CreditMenuHolder, 40, 640, 200, 60);
		m.OptionsMenuHolder = Make("OptionsMenu").transform;
		m.optionsBackBttn = Button("OptionsBack", m.OptionsMenuHolder, 1040, 640, 200, 60);
		m.SplashScreenHolder = Make("SplashScreen").transform;
		// Full screen, 1280 by 720, and kept in no manager field; it is found only through its
		// SplashScreen holder.
		Button("Splash", m.SplashScreenHolder, 0, 0, 1280, 720);

		// Made after the menu, so that the loading screen sees a load the menu starts in the same frame.
		if (kept == null)
		{
			// The static field outlives the scene, so returning to the menu while it is set does
			// not build a second loading screen or points controller.
			kept = Make("Persistent");
			kept.AddComponent<LoadingScreen>().loadingTexture = Art("Loading", 1280, 720);
			kept.AddComponent<PlayerPointsController>();
		}
	}

	static void Level()
	{
		GameObject player = Make("Player", null, "Player");
		// Layer 8 is the player's layer: the hitbox joins it, and weaponLayerMask below leaves it
		// out.
		player.layer = 8;
		player.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
		CharacterMotor motor = player.AddComponent<CharacterMotor>();
		FPSInputController fps = player.AddComponent<FPSInputController>();
		MouseLook look = player.AddComponent<MouseLook>();
		player.AddComponent<Rigidbody>().isKinematic = true;
		SurvivorController s = player.AddComponent<SurvivorController>();
		TouchInputControls t = player.AddComponent<TouchInputControls>();
		s.footstepSource = player.AddComponent<AudioSource>();
		GameObject hitbox = Make("Hitbox", player.transform, "Hitbox");
		hitbox.layer = 8;
		// A radius-2 sphere centred 1 up, wider than the body, on a child tagged Hitbox.
		Sphere(hitbox, 2, 1);
		Make("Survivor", player.transform, "Survivor");

		// Eye height 1.6; the camera and every weapon holder below hang in one chain under this
		// pivot, so each holder's offset or animation adds to those above it.
		t.cameraPivot = Make("CameraPivot", player.transform, y: 1.6f).transform;
		s.cameraRecoilHolder = Make("CameraRecoil", t.cameraPivot).transform;
		s.playerCamera = Make("Camera", s.cameraRecoilHolder).transform;
		s.playerCamera.gameObject.AddComponent<Camera>();
		// A second MouseLook on the camera itself; the pause manager gets it as the secondary look
		// next to the body's.
		MouseLook cameraLook = s.playerCamera.gameObject.AddComponent<MouseLook>();
		s.weaponWalkHolder = Make("WeaponWalk", s.playerCamera).transform;
		s.weaponWalkHolder.gameObject.AddComponent<Animation>();
		s.weaponJumpHolder = Make("WeaponJump", s.weaponWalkHolder).transform;
		s.weaponJumpHolder.gameObject.AddComponent<Animation>();
		s.weaponSwayHolder = Make("WeaponSway", s.weaponJumpHolder).transform;
		s.weaponRecoilHolder = Make("WeaponRecoil", s.weaponSwayHolder).transform;
		s.weaponADSHolder = Make("WeaponADS", s.weaponRecoilHolder).transform;
		// Arguments after the holder: fire rate, damage, magazine, extra ammo, scope field of
		// view; the rifle fires every 0.1 s for 10 damage from 25 rounds with 100 spare, the
		// pistol every 0.25 s for 20 from 12 with 36.
		s.WeaponList.Add(Weapon("Rifle", s.weaponADSHolder, 0.1f, 10, 25, 100, 40));
		s.WeaponList.Add(Weapon("Pistol", s.weaponADSHolder, 0.25f, 20, 12, 36, 50));
		// 1 << 8 is 256; the complement keeps every layer but 8, so weapon hits pass through the
		// player and its hitbox.
		s.weaponLayerMask = ~(1 << 8);

		s.hudBullet = Art("HudBullet", 5, 14);
		s.vingetteTexture = Art("Vignette", 1280, 720);
		s.hitMarker = Art("HitMarker", 32, 32);
		s.crosshair = Art("Crosshair", 32, 32);
		s.damageTexture = Art("Damage", 1280, 720);
		s.defaultDecal = Prefab("Decal", 5).transform;
		s.hitPartical = Prefab("HitParticle", 1).transform;
		s.hitBloodPartical = Prefab("Blood", 0, true).transform;
		s.defaultFootstep = Sound("footstep");
		s.grunt00 = Sound("grunt00");
		s.grunt01 = Sound("grunt01");
		s.pickup00 = Sound("pickup");

		Transform hud = Make("HUD").transform;
		// The negative insets centre both pads on the point the HUD's position maps to; at the
		// origin that is the bottom-left corner, so the outline spans -64 to 64 on each axis.
		t.moveOutline = Button("MoveOutline", hud, -64, -64, 128, 128);
		t.movePad = Button("MovePad", hud, -32, -32, 64, 64);
		t.shootButton = Button("Shoot", hud, 1130, 40, 120, 120);
		t.aimButton = Button("Aim", hud, 990, 40, 120, 120);
		t.reloadButton = Button("Reload", hud, 1130, 180, 120, 80);
		t.weaponNameHUD = Label("WeaponName", hud, 40, 660, 240, 40);
		t.weaponAmmoHUD = Label("Ammo", hud, 40, 610, 240, 40);
		t.playerHealth = Label("Health", hud, 40, 560, 240, 40);
		t.playerPoints = Label("Points", hud, 980, 660, 180, 40);
		t.timer = Label("Timer", hud, 600, 660, 80, 40);

		PauseMenuManager p = Make("PauseMenuManager").AddComponent<PauseMenuManager>();
		p.pauseButton = Button("Pause", p.transform, 1180, 640, 80, 60);
		p.resumeButton = Button("Resume", p.transform, 1060, 520, 200, 60);
		p.exitButton = Button("ExitToMenu", p.transform, 1060, 440, 200, 60);
		p.retryButton = Button("Retry", p.transform, 1060, 360, 200, 60);
		p.gameOver = Button("GameOver", p.transform, 440, 560, 400, 80);
		p.menuSkin = new GUIStyle();
		p.gameOverMenuLabelSkin = new GUIStyle();
		// The pause manager is handed the player's look and movement scripts made above, the
		// body's look as primary and the camera's as secondary.
		p.primaryMouseLook = look;
		p.secondaryMouseLook = cameraLook;
		p.primaryCharacterMotor = motor;
		p.primaryFPSInputController = fps;

		GameManager g = Make("GameManager").AddComponent<GameManager>();
		g.infectedPrefabs = new[] { Infected() };
		// Three spawn points, found only by their InfectedSpawn tag: left and right at z 15, the
		// middle further off at z 20.
		Make("InfectedSpawn", null, "InfectedSpawn", -10, 0, 15);
		Make("InfectedSpawn", null, "InfectedSpawn", 0, 0, 20);
		Make("InfectedSpawn", null, "InfectedSpawn", 10, 0, 15);
		// An untagged, non-trigger sphere of radius 5, 30 ahead at eye height.
		Sphere(Make("Wall", null, "Untagged", 0, 1.6f, 30), 5);

		Make("InfectedKillController").AddComponent<InfectedKillController>().moneySprite = Prefab("Money").transform;
		// DifficultyManager sets its static instance in OnEnable; the engine runs every new
		// behaviour's OnEnable before any Start of the same frame, so the zombie's Start already
		// finds it.
		Make("DifficultyManager").AddComponent<DifficultyManager>();
		// Not a prefab: it runs from the first frame, and its Infected tag makes the host print
		// it.
		GameObject zombie = Make("Zombie", null, "Infected", -15, 0, 0);
		zombie.AddComponent<Rigidbody>();
		Sphere(zombie, 0.7f, 1);
		Sphere(Make("ZombieHead", zombie.transform, "InfectedCritical", 0, 1.85f, 0), 0.25f);
		zombie.AddComponent<ZombieController>();

		ObjectPool pool = Make("ObjectPool").AddComponent<ObjectPool>();
		// Three Shell clones are asked for; the prefab has no timer.
		pool.Entries = new[] { new ObjectPool.ObjectPoolEntry { Prefab = Prefab("Shell"), Count = 3 } };
	}

	/// <summary>
	/// Builds a weapon under the holder with a spawn point 0.5 ahead and a muzzle flash under it
	/// that starts inactive; the magazine starts full and the spare ammo at its maximum.
	/// </summary>
	static WeaponInfo Weapon(string name, Transform holder, float fireRate, float damage, int magazine, int extra, float scopeFov)
	{
		GameObject w = Make(name, holder);
		w.AddComponent<Animation>();
		GameObject spawn = Make(name + "SpawnPoint", w.transform, z: 0.5f);
		spawn.AddComponent<AudioSource>();
		GameObject flash = Make(name + "MuzzleFlash", spawn.transform);
		flash.SetActive(false);
		return new WeaponInfo
		{
			name = name, fireRate = fireRate, damage = damage,
			magazineSize = magazine, currentMagazine = magazine, currentExtraAmmo = extra, maxExtraAmmo = extra,
			reloadAnimString = "Reload", reloadEmptyString = "ReloadEmpty",
			fireSound = Sound(name + "Fire"), dryFireSound = Sound("dryFire"), reloadSound = Sound(name + "Reload"),
			weaponTransform = w.transform, spawnPoint = spawn.transform, muzzleFlash = flash,
			recoilRotation = new Vector3(-1, 0.5f, 0), recoilKickback = new Vector3(0.01f, 0.01f, 0.05f),
			Scopes = new List<WeaponScope> { new WeaponScope { name = name + "Scope", fov = scopeFov, adsPosition = new Vector3(0, -0.1f, 0.2f) } },
		};
	}

	/// <summary>
	/// The same body and head spheres as the scene's zombie, plus a nav agent and its own blood and
	/// pickup prefabs, all marked as a prefab at the end.
	/// </summary>
	static GameObject Infected()
	{
		GameObject go = Make("Infected", null, "Infected");
		InfectedController i = go.AddComponent<InfectedController>();
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<Animation>();
		go.AddComponent<Rigidbody>();
		Sphere(go, 0.7f, 1);
		i.infectedAudioSource = go.AddComponent<AudioSource>();
		GameObject head = Make("Head", go.transform, "InfectedCritical", 0, 1.85f, 0);
		Sphere(head, 0.25f);
		i.infectedHeadTransform = head.transform;
		i.infectedBloodSpout = Prefab("BloodSpout", 2).transform;
		i.healthPickup = Pickup("HealthPickup", true);
		i.ammoPickup = Pickup("AmmoPickup", false);
		i.infectedHeadshotAudio = Sound("headshot");
		i.infectedAttackAudio = Sound("infectedAttack");
		i.walkAnimString = "Walk";
		i.limpAnimString = "Limp";
		i.runAnimString = "Run";
		i.attackAnimString = "Attack";
		i.idleAnimString = "Idle";
		return Engine.Prefab(go);
	}

	/// <summary>
	/// isHealth and isAmmo are always opposite, and the trigger sphere of radius 0.5 sits 0.5 up so
	/// it rests on the ground.
	/// </summary>
	static GameObject Pickup(string name, bool health)
	{
		GameObject go = Make(name);
		ObjectPickup p = go.AddComponent<ObjectPickup>();
		p.isHealth = health;
		p.isAmmo = !health;
		Sphere(go, 0.5f, 0.5f, true);
		return Engine.Prefab(go);
	}
}
