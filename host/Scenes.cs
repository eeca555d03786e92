// The example host's scenes: each builder creates a scene's objects from the game's classes and
// sets their fields as the scene would hold them. Art is blank placeholders.
using System;
using System.Linq;
using sniper;
using UnityEngine;
using zombiehunter;
using Lens = net.unity.vr.fxvrsdk.vrdistortion.VRDistortion;

public static class Scenes
{
	public static readonly string[] Names = { "Zombie_OPENING", "Zombie_GAME1", "Zombie_GAME2", "Zombie_GAME3", "Zombie_GAMEOVER", "Zombie_CLEAR", "MAIN" };

	/// <summary>Fills the engine's scene list in build order.</summary>
	public static void Register()
	{
		Application.levels.Clear();
		Application.levels.Add((Names[0], Opening));
		for (int i = 1; i <= 3; i++) { int index = i; Application.levels.Add((Names[i], () => Game(index))); }
		Application.levels.Add((Names[4], GameOver));
		Application.levels.Add((Names[5], Clear));
		Application.levels.Add((Names[6], () => { }));
	}

	/// <summary>Feeds both head sensors the head's yaw (degrees right) and pitch (degrees up).</summary>
	public static void Head(float yaw, float pitch)
	{
		Quaternion q = Quaternion.Euler(-pitch, yaw, 0);
		// The FXVR device reports in its own frame; SensorReader negates x and y back.
		net.unity.vr.fxvrsdk.sensor.SensorTracker.orientation = new Quaternion(-q.x, -q.y, q.z, q.w);
		// The stereo rig's sensor: pitch, then yaw counted leftwards, then roll.
		com.zalnemex.samovr.engine.OVRSensor.orientation = new[] { pitch, -yaw, 0f };
	}

	/// <summary>Where a thing sits at a yaw and pitch from a point.</summary>
	public static Vector3 At(Vector3 from, float yaw, float pitch, float distance) => from + Quaternion.Euler(-pitch, yaw, 0) * Vector3.forward * distance;

	static GameObject Make(string name, Transform parent = null, Vector3 position = default, string tag = null)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		g.transform.localPosition = position;
		if (tag != null) g.tag = tag;
		return g;
	}

	static TextMesh Text(string name, Transform parent, Vector3 position, string text)
	{
		GameObject g = Make(name, parent, position);
		g.AddComponent<MeshRenderer>();
		TextMesh t = g.AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	static Texture[] Frames(int count) => Enumerable.Range(0, count).Select(_ => (Texture)new Texture2D(1, 1)).ToArray();

	static T Prefab<T>(string name, string tag = null) where T : Component
	{
		GameObject g = Make(name, null, Vector3.zero, tag).AsPrefab();
		g.AddComponent<MeshRenderer>();
		return g.AddComponent<T>();
	}

	// ---- The menu scenes: the FXVR rig with a gaze script, and items to look at ----

	static readonly Vector3 MenuEye = new Vector3(0, 1, 0);

	/// <summary>The FXVR rig: SensorReader hands the head to CameraScript; each eye draws through VRDistortion.</summary>
	static GameObject FxvrRig()
	{
		// The lens figures of the headset: those of the stereo config's version 1.
		Lens.k0 = 1f;
		Lens.k1 = 0.06f;
		Lens.k2 = 0.07f;
		Lens.distortionOffset = (0.115f * 0.25f - 0.062f * 0.5f) * 2 / 0.115f;
		Lens.distortionScale = 1.1f;
		Lens.screenSizeScale = 1f;
		Lens.aspect = 0.0575f / 0.0646875f;
		GameObject head = Make("Main Camera", null, MenuEye);
		head.AddComponent<SensorReader>().listener = head.AddComponent<CameraScript>();
		foreach (bool left in new[] { true, false })
		{
			GameObject eye = Make(left ? "LeftEye" : "RightEye", head.transform, new Vector3(left ? -0.032f : 0.032f, 0, 0));
			eye.AddComponent<Camera>();
			eye.AddComponent<VRDistortion>().left = left;
		}
		return head;
	}

	static TextMesh Item(string name, float yaw, float pitch = 0)
	{
		TextMesh text = Text(name, null, At(MenuEye, yaw, pitch, 10), name);
		text.transform.rotation = Quaternion.LookRotation(text.transform.position - MenuEye);
		text.gameObject.AddComponent<BoxCollider>().size = new Vector3(3, 1, 0.2f);
		return text;
	}

	/// <summary>The title above the items, and a backdrop so that a gaze off the items resets.</summary>
	static TextMesh Backdrop(string title)
	{
		Make("Backdrop", null, new Vector3(0, 0, 40)).AddComponent<BoxCollider>().size = new Vector3(200, 200, 1);
		return Text("Title", null, At(MenuEye, 0, 20, 10), title);
	}

	static GameObject LoadView(GameObject head)
	{
		GameObject view = Text("Loading", head.transform, new Vector3(0, 0, 2), "Loading").gameObject;
		view.SetActive(false);
		return view;
	}

	static void Opening()
	{
		TextMesh title = Backdrop("Title");
		title.gameObject.AddComponent<Main>().Text = title;
		GameObject head = FxvrRig();
		MainRay ray = head.AddComponent<MainRay>();
		ray.GameStart = Item("Start", 0);
		ray.GameExit = Item("Exit", 30);
		ray.loadView = LoadView(head);
		GameObject settings = Make("Settings");
		settings.AddComponent<NoSleep>();
		settings.AddComponent<SettingsScript>().screenNeverSleep = true;
	}

	static void GameOver()
	{
		TextMesh title = Backdrop("Game Over");
		title.gameObject.AddComponent<GameOver>().Text = title;
		GameObject head = FxvrRig();
		EndRay ray = head.AddComponent<EndRay>();
		ray.GameRetry = Item("Retry", 0);
		ray.GameMain = Item("Main", -30);
		ray.GameExit = Item("Exit", 30);
		ray.loadView = LoadView(head);
	}

	static void Clear()
	{
		Backdrop("Clear").gameObject.AddComponent<GameClear>();
		GameObject head = FxvrRig();
		// Below the line of sight, so that a gaze straight ahead picks nothing.
		ClearRay ray = head.AddComponent<ClearRay>();
		ray.GameRetry = Item("Retry", 0, -20);
		ray.GameMain = Item("Main", -30, -20);
		ray.GameExit = Item("Exit", 30, -20);
		ray.loadView = LoadView(head);

		// A straggler left on the field, and a trap that takes the helicopter's bullets.
		Vector3 straggler = new Vector3(8, 0, 25);
		Make("Straggler", null, straggler, "Zombie").AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
		Trap(null, straggler, new Vector3(4, 4, 4));

		// The helicopter: its body plays the ending, the gunship under it fires.
		GameObject body = Make("AH-64D", null, new Vector3(-6, 6, 20));
		body.AddComponent<Animation>().AddClip("AH-64D_Ending", 8);
		WingsRot wings = body.AddComponent<WingsRot>();
		wings.Aphache = body;
		wings.Finish = true;
		wings.Left_UpWings = Make("Left_UpWings", body.transform, new Vector3(-1, 1, 0));
		wings.Left_DownWings = Make("Left_DownWings", body.transform, new Vector3(-1, 0.8f, 0));
		wings.Right_UpWings = Make("Right_UpWings", body.transform, new Vector3(1, 1, 0));
		wings.Right_DownWings = Make("Right_DownWings", body.transform, new Vector3(1, 0.8f, 0));
		GameObject gunship = Make("Apache", body.transform, Vector3.zero);
		Animation clips = gunship.AddComponent<Animation>();
		clips.AddClip("Ending_Rescue", 5);
		clips.AddClip("Edle", 2);
		ApacheAttack attack = gunship.AddComponent<ApacheAttack>();
		attack.FireHall = Make("FireHall", gunship.transform, new Vector3(0, -1, 1));
		attack.FireHall.transform.rotation = Quaternion.LookRotation(straggler - attack.FireHall.transform.position);
		attack.Bullet = Bullet();
		attack.FireAudio = Make("FireAudio", gunship.transform);
		attack.FireAudio.AddComponent<AudioSource>();
		attack.anim = true;
		attack.FireOn = true;
	}

	/// <summary>A trigger that removes the bullets entering it.</summary>
	static void Trap(Transform parent, Vector3 position, Vector3 size)
	{
		GameObject trap = Make("BulletTrap", parent, position);
		trap.AddComponent<Bulletdestroyer>();
		BoxCollider zone = trap.AddComponent<BoxCollider>();
		zone.isTrigger = true;
		zone.size = size;
	}

	static GameObject Bullet()
	{
		GameObject bullet = Prefab<SphereCollider>("Bullet", "Bullet").gameObject;
		bullet.GetComponent<SphereCollider>().radius = 0.05f;
		bullet.AddComponent<Rigidbody>();
		return bullet;
	}

	// ---- The game scenes: the player with the 002 stereo rig as its head, guns, HUD, zombies ----

	static readonly Type[] AnimatorZombies = { typeof(ZombieAnim1), typeof(ZombieAnim2), typeof(ZombieAnim3), typeof(ZombieAnim4) };

	static void Game(int index)
	{
		GameObject player = Make("Player", null, Vector3.zero, "Player");
		GameObject target = Make("PlayerTarget", player.transform);
		// Traps around the player take the bullets that fly off, and back the gaze.
		foreach (Vector3 side in new[] { Vector3.forward, -Vector3.forward, Vector3.right, -Vector3.right })
			Trap(player.transform, side * 60, side.x == 0 ? new Vector3(120, 60, 1) : new Vector3(1, 60, 120));

		// The stereo rig: config, face and sensor on the head, EyeCenter turned by the sensor.
		GameObject head = Make("Head", player.transform, new Vector3(0, 1.6f, 0));
		head.AddComponent<GVRStereoConfig>();
		head.AddComponent<GVRSensor>();
		head.AddComponent<GVRFace>();
		head.AddComponent<js_Fade_InOut>().fadeOutTexture = new Texture2D(1, 1);
		Transform center = Make("EyeCenter", head.transform).transform;
		foreach (string eyeName in new[] { "LeftEye", "RightEye" })
		{
			GameObject eye = Make(eyeName, center);
			eye.AddComponent<Camera>();
			eye.AddComponent<GVRDistortion>().material = new Material(Shader.Find("GVR/Distortion"));
			GVREye view = eye.AddComponent<GVREye>();
			view.RenderTextureWidth = view.RenderTextureHeight = 1024;
		}

		// HUD in front of the eyes.
		Transform hud = Make("HUD", center, new Vector3(0, 0, 1)).transform;
		GameObject crossline = Make("crossline", center, new Vector3(0, 0, 2));
		crossline.AddComponent<MeshRenderer>();
		crossline.AddComponent<RenderQueue>().ObejctRQ = RenderQueue.RenderQueueLayer.Layer4;
		GameObject manager = Make("GameManager");
		manager.AddComponent<AudioSource>();
		manager.AddComponent<MyProfiler>();
		PlayManager play = manager.AddComponent<PlayManager>();
		play.Player = player;
		play.PlayerTarget = target;
		play.Stage6Pos = Make("Stage6Pos", null, new Vector3(0, 0, -40)).transform;
		play.Stage7Pos = Make("Stage7Pos", null, new Vector3(0, 0, -80)).transform;
		play.HpText = Text("HpText", hud, new Vector3(-0.4f, 0.3f, 0), "HP : 100");
		play.TimerText = Text("TimerText", hud, new Vector3(0, 0.3f, 0), "");
		play.TimerOnGame = play.TimerText.gameObject;
		play.Mission = Make("Mission", hud, new Vector3(0, 0.15f, 0));
		play.MissionText = Text("MissionText", play.Mission.transform, Vector3.zero, index == 1 ? "Kill 15 Zombies" : "Kill 20 Zombies");
		play.StageText_Image = Make("StageText_Image", hud, new Vector3(0, 0.05f, 0));
		MeshRenderer banner = play.StageText_Image.AddComponent<MeshRenderer>();
		if (index > 1) banner.material.mainTexture = Resources.Load<Texture>("image/stage/Stage_" + (index * 2 - 1));
		Text("GetEnergyText", hud, new Vector3(-0.4f, 0.25f, 0), "+15").gameObject.AddComponent<GetEnergyText>().oriColor = Color.green;
		Make("HitFade", hud).AddComponent<HitFade>().Hit = new Texture2D(1, 1);
		GameObject fade2 = Make("HitFade2", hud);
		fade2.AddComponent<HitFade2>().Hit = fade2.AddComponent<GUITexture>();

		// Pickups and effects, kept as prefabs.
		GameObject getBullet = Flare<GetBullet>("getBullet");
		GameObject getEnergy = Flare<GetEnergy>("getEnergy");
		GameObject bullet = Bullet();
		GameObject bleed = Sprite<Bleeding>("Bleed", s => { s.bleedingZombie = Frames(50); s.Rot = s.gameObject; });
		GameObject corpse = Sprite<DeathZombie>("Zombie_down", s => { s.deathZombie = Frames(35); s.Rot = s.gameObject; });
		GameObject muzzle = Sprite<GunMuz>("MuzPreFab", s => { s.Muzs = Frames(5); s.Rot = s.gameObject; });
		GameObject m4a1 = Pickup("M4A1");
		GameObject medic = Pickup("MedicBox");
		GameObject box = Pickup("BulletBox");
		box.AddComponent<BulletBox>().Box = box;
		GameObject ammo = Sprite<Particle>("Ammunition", s => { s.Ammunitions = Frames(40); s.Rot = s.gameObject; });
		ammo.transform.parent = box.transform;

		// The guns: the muzzle point and the damage ray's start look where the eyes look.
		GameObject hall = Make("PistolBulletHall", center, new Vector3(0.15f, -0.2f, 0.6f));
		GameObject layPos = Make("LayPos", center);
		GameObject pistol = Make("Pistol", center, new Vector3(0.15f, -0.2f, 0.4f));
		GameObject rifle = Make("Rifle", center, new Vector3(0.15f, -0.2f, 0.4f));
		GunManager guns = Make("GunManager").AddComponent<GunManager>();
		guns.Pistol = pistol;
		guns.Rifle = rifle;
		guns.PM = play;

		Clips(pistol, "PistolAim", "PistolStanding");
		pistol.AddComponent<AudioSource>();
		PistolManager pm = pistol.AddComponent<PistolManager>();
		pm.Bullet = bullet;
		pm.fireHall = hall;
		pm.Pistol_top = Make("Pistol_top", pistol.transform);
		Clips(pm.Pistol_top, "PistolShot");
		play.ClipTEXT = Make("PistolClip", pistol.transform);
		pm.ClipText = Text("ClipText", play.ClipTEXT.transform, new Vector3(0.2f, 0.3f, 0.6f), "");
		pm.MaxClipText = Text("MaxClipText", play.ClipTEXT.transform, new Vector3(0.3f, 0.3f, 0.6f), "");
		pm.RelodingSound = Make("PistolReload", pistol.transform);
		pm.RelodingSound.AddComponent<AudioSource>();
		pm.Bleed = bleed;
		pm.LayPos = layPos;

		Clips(rifle, "Aiming", "Standing");
		rifle.AddComponent<AudioSource>();
		RifleManager rm = rifle.AddComponent<RifleManager>();
		rm.Bullet = bullet;
		rm.fireHall = Make("RifleBulletHall", rifle.transform, new Vector3(0, 0, 0.3f));
		rm.GM = guns;
		play.ClipTEXT2 = Make("RifleClip", rifle.transform);
		rm.ClipText = Text("ClipText", play.ClipTEXT2.transform, new Vector3(0.2f, 0.3f, 0.6f), "");
		rm.MaxClipText = Text("MaxClipText", play.ClipTEXT2.transform, new Vector3(0.3f, 0.3f, 0.6f), "");
		GetBulletText got = Text("GetBulletText", play.ClipTEXT2.transform, new Vector3(0.3f, 0.25f, 0.6f), "+60").gameObject.AddComponent<GetBulletText>();
		got.RM = rm;
		got.oriColor = Color.green;
		rm.RelodingSound = Make("RifleReload", rifle.transform);
		rm.RelodingSound.AddComponent<AudioSource>();
		rm.Bleed = bleed;
		rm.LayPos = layPos;

		MuzOn muz = guns.gameObject.AddComponent<MuzOn>();
		muz.GM = guns;
		muz.PM = pm;
		muz.RM = rm;
		muz.Muz = muzzle;

		RayCastManager aim = center.gameObject.AddComponent<RayCastManager>();
		aim.GM = guns;
		aim.PM = pm;
		aim.RM = rm;
		aim.Pistol = pistol;
		aim.Rifle = rifle;
		aim.range = 100;
		aim.crossline = crossline;
		aim.getBullet = getBullet;
		aim.getEnergy = getEnergy;
		aim.raycast_start = center;

		// Zombies and their spawn points: three on the line straight ahead of each stage's place.
		Respon respon = Make("Respon").AddComponent<Respon>();
		respon.PM = play;
		respon.ResponPoint1 = SpawnPoints(Vector3.zero);
		respon.ResponPoint2 = SpawnPoints(play.Stage6Pos.position);
		respon.ResponPoint3 = SpawnPoints(play.Stage7Pos.position);
		respon.Zombies = new GameObject[4];
		respon.Life = new Zombie[4];
		for (int kind = 0; kind < 4; kind++)
		{
			GameObject z = Make("Zombie" + (kind + 1), null, Vector3.zero, "Zombie").AsPrefab();
			Zombie zombie = z.AddComponent<Zombie>();
			zombie.BulBox = box;
			zombie.MedBox = medic;
			zombie.M4A1 = m4a1;
			zombie.Zombie_down = corpse;
			zombie.BleedPos = Make("BleedPos", z.transform, new Vector3(0, 1.5f, 0));
			z.AddComponent<NavMeshAgent>();
			z.AddComponent<zombiehunter.NavMesh>();
			CapsuleCollider body = z.AddComponent<CapsuleCollider>();
			body.center = new Vector3(0, 1, 0);
			body.radius = 0.4f;
			z.AddComponent<AudioSource>();
			if (kind < 2)
			{
				Clips(z, "ZombieWalk" + (kind + 1), "ZombieAtt" + (kind + 1), "ZombieDown");
				if (kind == 0) { z.AddComponent<Zombie1>(); Clips(z, "ZombieWalk", "ZombieAtt"); z.AddComponent<Tes>(); }
				else z.AddComponent<Zombie2>();
			}
			else
			{
				z.AddComponent<Animator>();
				z.AddComponent(AnimatorZombies[(index - 1) * 2 % 4 + kind - 2]);
			}
			respon.Zombies[kind] = z;
			respon.Life[kind] = zombie;
		}
		play.Res = respon;
	}

	static GameObject[] SpawnPoints(Vector3 stage) =>
		new[] { 12f, 16f, 20f }.Select(d => Make("ResponPoint", null, stage + new Vector3(0, 0, d))).ToArray();

	static void Clips(GameObject g, params string[] names)
	{
		Animation clips = g.GetComponent<Animation>() ?? g.AddComponent<Animation>();
		foreach (string clip in names) clips.AddClip(clip, 1f);
	}

	static GameObject Pickup(string tag)
	{
		GameObject pickup = Prefab<BoxCollider>(tag, tag).gameObject;
		pickup.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.6f);
		pickup.AddComponent<rotate>();
		return pickup;
	}

	/// <summary>A sprite effect: its frames, and its own object as the one it turns and removes.</summary>
	static GameObject Sprite<T>(string name, Action<T> setUp) where T : Component
	{
		T sprite = Prefab<T>(name);
		setUp(sprite);
		return sprite.gameObject;
	}

	static GameObject Flare<T>(string name) where T : Flare
	{
		T flare = Prefab<T>(name);
		flare.isFire = true;
		flare.path = "image/" + name;
		flare.fileBase = name + "_";
		flare.numOfFile = 30;
		return flare.gameObject;
	}
}

