/*
 * Drives game scenes frame by frame through the World harness and checks the visual and pickup
 * effects: heal and ammo flares, HUD text blinks, bleeding and corpse sprites, screen fades, and a
 * few small behaviours and settings. Each test first calls World.Start or Game, so the static
 * state that PlayManager and the fade classes share starts fresh. Helpers find objects by scene
 * name, spawn prefabs taken from the first zombie's drop fields, compare vectors within 1e-3, and
 * count frames until an object is destroyed.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using zombiehunter;

public class EffectTests
{
	/// <summary>
	/// Eye-height point 3 units ahead. Pickups placed here are in the player's line of sight, and
	/// the flares are expected to point along or against its direction from the origin.
	/// </summary>
	static readonly Vector3 Ahead = new Vector3(0, 1.6f, 3);

	static RayCastManager Aim => World.Find<RayCastManager>("EyeCenter");
	/// <summary>
	/// Prefabs for drops and effects are read from the first entry of the spawner's Life array, so
	/// a test needs no prefab of its own.
	/// </summary>
	static Zombie ZombiePrefab => Find<Respon>("Respon").Life[0];
	static T Find<T>(string name) where T : class => World.Find<T>(name);
	static GameObject Spawn(GameObject prefab, Vector3 at) => (GameObject)Object.Instantiate(prefab, at, Quaternion.identity);

	static void Near(Vector3 expected, Vector3 actual) =>
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"{expected} != {actual}");

	static void Game()
	{
		World.Start("Zombie_GAME1");
		// One frame lets every scene object run its first update before the test changes anything.
		World.Frames(1);
	}

	[Fact]
	public void LookingAtMedicBoxHealsAndPlaysTheEnergyFlare()
	{
		Game();
		PlayManager.HP = 80;
		World.Frames(1);
		Spawn(ZombiePrefab.MedBox, Ahead);
		World.Frames(1);
		// HP goes from 80 to 95, which is a 15-point heal.
		Assert.Equal(95, PlayManager.HP);
		Assert.Equal(Color.green, Find<Renderer>("GetEnergyText").material.color);
		World.Frames(1);
		GameObject flare = GameObject.Find("getEnergy(Clone)");
		// GetEnergy tilts -90: its up points away from the origin.
		Near(Ahead.normalized, flare.transform.rotation * Vector3.up);
		// Frames counted from the spawn: 1 + 1 + 1 + 39 = 42. The flare still exists after these,
		// and the next frame destroys it.
		World.Frames(39);
		Assert.True(flare);
		World.Frames(1);
		Assert.False(flare);
	}

	[Fact]
	public void AmmoBoxWithTheRifleGivesAmmoAndAnUpTiltedFlare()
	{
		Game();
		Spawn(ZombiePrefab.M4A1, Ahead);
		World.Frames(2);
		Spawn(ZombiePrefab.BulBox, Ahead);
		World.Frames(2);
		// The rifle pickup already raised the 60 reserve to 120, and the ammo box adds 60 more,
		// giving 180.
		Assert.Equal(180, Aim.RM.MaxClip);
		Assert.Equal(Color.green, Find<Renderer>("GetBulletText").material.color);
		GameObject flare = GameObject.Find("getBullet(Clone)");
		// Unlike the energy flare, this flare's up axis points back toward the origin.
		Near(-Ahead.normalized, flare.transform.rotation * Vector3.up);
		Assert.Equal(40, Updates(flare));
	}

	[Fact]
	public void FlareShowsPaddedFramesOneAnUpdateOnlyWhileFiring()
	{
		Game();
		// An empty file named getBullet_007.png is written into the resource folder, so exactly
		// one numbered frame exists. The assertions below show how the flare maps file numbers to
		// array slots.
		string dir = Path.Combine(System.AppContext.BaseDirectory, "Resources", "image", "getBullet");
		Directory.CreateDirectory(dir);
		File.WriteAllBytes(Path.Combine(dir, "getBullet_007.png"), new byte[0]);
		try
		{
			GameObject flare = Spawn(Aim.getBullet, Ahead);
			World.Frames(1);
			Assert.Equal(30, GetBullet.flareTexture.Length);
			// File 007 lands in slot 6, so names are 1-based while the array is 0-based.
			for (int i = 0; i < 30; i++) Assert.Equal(i == 6, GetBullet.flareTexture[i] != null);
			World.Frames(5);
			// Six frames after the spawn no texture is set yet. The seventh frame shows the one
			// loaded image, and the eighth goes back to null.
			Assert.Null(flare.renderer.material.mainTexture);
			World.Frames(1);
			Assert.Equal("getBullet_007", flare.renderer.material.mainTexture.name);
			World.Frames(1);
			Assert.Null(flare.renderer.material.mainTexture);
			// With isFire cleared the flare stops animating. After 50 more frames it is still
			// alive, so in this state it does not destroy itself.
			flare.GetComponent<GetBullet>().isFire = false;
			World.Frames(50);
			Assert.True(flare);
			// Pads 7 to 3 digits, the same form the file name uses.
			Assert.Equal("007", flare.GetComponent<GetBullet>().GetNumString(7, 3));
		}
		finally { Directory.Delete(dir, true); }
	}

	[Fact]
	public void HpTextBlinksFiveTimesOnARiseOnly()
	{
		Game();
		Material text = Find<Renderer>("GetEnergyText").material;
		PlayManager.HP = 50;
		// HP stays at 50 with no rise, so after 30 frames the text is still clear.
		World.Frames(30);
		Assert.Equal(Color.clear, text.color);
		PlayManager.HP = 65;
		int changes = 0;
		Color last = text.color;
		// Counts every colour change over 180 frames rather than sampling fixed frames, so the
		// test does not depend on the blink period.
		for (int i = 0; i < 180; i++)
		{
			World.Frames(1);
			if (text.color != last) changes++;
			last = text.color;
		}
		// Shown on the rise, then five toggles ending clear.
		Assert.Equal(6, changes);
		Assert.Equal(Color.clear, last);
	}

	[Fact]
	public void ShotZombieBleedsAndLeavesACorpseFacingThePlayer()
	{
		Game();
		Spawn(ZombiePrefab.gameObject, new Vector3(0, 0, 8));
		// One second lets the pistol aim at and shoot the zombie. The bleed sprite and the corpse
		// sprite then face the origin, where the player stands.
		World.Run(1);
		foreach (string name in new[] { "Bleed(Clone)", "Zombie_down(Clone)" })
		{
			Transform t = GameObject.Find(name).transform;
			Near(-t.position.normalized, t.rotation * Vector3.forward);
		}
		// After 2.5 s in total, both sprites have removed themselves.
		World.Run(1.5f);
		Assert.Null(GameObject.Find("Bleed(Clone)"));
		Assert.Null(GameObject.Find("Zombie_down(Clone)"));
	}

	/// <summary>
	/// Counts frames until the object is destroyed, for at most 200. A result of 200 means it did
	/// not go away within that time.
	/// </summary>
	static int Updates(GameObject rot)
	{
		int n = 0;
		while (rot && n < 200) { World.Frames(1); n++; }
		return n;
	}

	[Fact]
	public void SpritesShowAFrameEveryOtherUpdateAndGoAfterTheirCount()
	{
		Game();
		GameObject bleed = Spawn(Aim.PM.Bleed, Ahead);
		Texture[] frames = bleed.GetComponent<Bleeding>().bleedingZombie;
		World.Frames(3);
		// The first frame of the bleed texture appears on the third update after the spawn, and
		// the second frame one update later.
		Assert.Same(frames[0], bleed.renderer.material.mainTexture);
		World.Frames(1);
		Assert.Same(frames[1], bleed.renderer.material.mainTexture);
		// The lifetimes are measured after the first four frames: the bleed lasts 96 more updates,
		// a corpse 69, and the ammo box's Ammunition child 80, while the box itself stays.
		Assert.Equal(96, Updates(bleed));
		Assert.Equal(69, Updates(Spawn(ZombiePrefab.Zombie_down, Ahead)));
		GameObject box = Spawn(ZombiePrefab.BulBox, new Vector3(5, 0, 0));
		Assert.Equal(80, Updates(box.transform.Find("Ammunition").gameObject));
		Assert.True(box);
	}

	[Fact]
	public void GameSceneFadesInOverBothHalves()
	{
		World.Start("Zombie_GAME1");
		World.Run(1);
		js_Fade_InOut fade = Find<js_Fade_InOut>("Head");
		// After one second the fade alpha is 0.9.
		Assert.Equal(0.9f, fade.alpha, 3);
		// The fade textures are drawn twice, at x 0 and x 960, which covers the two halves of the
		// 1920-wide stereo screen.
		Assert.Equal(new[] { 0f, 960f }, GUI.drawn.FindAll(d => d.image == fade.fadeOutTexture).ConvertAll(d => d.position.x));
		Assert.Equal(new[] { 0f, 960f }, GUI.drawn.FindAll(d => d.image == Find<HitFade>("HitFade").Hit).ConvertAll(d => d.position.x));
		Assert.Equal(960f, Find<HitFade2>("HitFade2").Hit.pixelInset.x);
	}

	[Fact]
	public void FadesFollowTheirTimersAndAShotRestartsTheFade()
	{
		Game();
		World.Frames(29);
		Color half = Find<HitFade2>("HitFade2").Hit.color;
		// After 29 frames, HitFade2's colour is half of 125/255 in red and has alpha 0.5.
		Assert.Equal(125 / 255f / 2, half.r, 3);
		Assert.Equal(0.5f, half.a, 3);
		HitFade hit = Find<HitFade>("HitFade");
		World.Run(1);
		Assert.False(hit.FadeIn_ing);
		// FadeOut is still running at 0.9 s and has handed over to fade-in by 1.1 s. The fade-in
		// is still on at 1.9 s and over by 2.1 s, so each half lasts about one second.
		hit.FadeOut();
		World.Run(0.9f);
		Assert.True(hit.FadeOut_ing);
		World.Run(0.2f);
		Assert.True(!hit.FadeOut_ing && hit.FadeIn_ing);
		World.Run(0.8f);
		Assert.True(hit.FadeIn_ing);
		World.Run(0.2f);
		Assert.False(hit.FadeIn_ing);
		new GameObject("LateShot").AddComponent<LateShot>();
		World.Frames(2);
		// The shot sets alpha back to 0.99, and one frame later it has dropped by 0.1/60, that is
		// 0.1 per second at 60 frames per second. beShot has been consumed by then.
		Assert.Equal(0.99f - 0.1f / 60, Find<js_Fade_InOut>("Head").alpha, 5);
		Assert.False(js_Fade_InOut.beShot);
	}

	/// <summary>Sets beShot once, in an Update that runs after the fade's.</summary>
	class LateShot : MonoBehaviour
	{
		void Update()
		{
			js_Fade_InOut.beShot = true;
			enabled = false;
		}
	}

	[Fact]
	public void GameSceneRunsItsSmallBehaviours()
	{
		Game();
		// 3002 is the crosshair's render queue.
		Assert.Equal(3002, Find<Renderer>("crossline").material.renderQueue);
		GameObject pickup = Spawn(ZombiePrefab.M4A1, new Vector3(5, 0, 0));
		GameObject bullet = Spawn(Aim.PM.Bullet, new Vector3(0, 1, 60));
		World.Frames(10);
		Assert.False(bullet);
		// The pickup turned 10 degrees about y in 10 frames, one degree per frame.
		Near(Quaternion.Euler(0, 10, 0) * Vector3.forward, pickup.transform.forward);
		// lastFps is private, so it is read through reflection. It stays 0 until a full second has
		// been counted.
		var lastFps = typeof(MyProfiler).GetField("lastFps", BindingFlags.NonPublic | BindingFlags.Instance);
		MyProfiler profiler = Find<MyProfiler>("GameManager");
		Assert.Equal(0, lastFps.GetValue(profiler));
		World.Run(1);
		// 61 updates within the closed second at 60 fps, plus the closing one.
		Assert.Equal(62, lastFps.GetValue(profiler));
	}

	[Fact]
	public void TrapKeepsOtherThingsAndBoxGoesOnlyOnDest()
	{
		Game();
		GameObject stone = Spawn(Aim.PM.Bullet, new Vector3(0, 1, 60));
		// Clearing the tag shows that only tagged objects are removed. The untagged bullet and the
		// box both survive two frames.
		stone.tag = "Untagged";
		GameObject box = Spawn(ZombiePrefab.BulBox, new Vector3(5, 0, 0));
		World.Frames(2);
		Assert.True(stone);
		Assert.True(box);
		// The box is destroyed only in the frame after Dest is set.
		box.GetComponent<BulletBox>().Dest = true;
		World.Frames(1);
		Assert.False(box);
	}

	[Fact]
	public void ScreenStaysAwakeOnlyWhenSet()
	{
		foreach (bool set in new[] { false, true })
		{
			World.Start("Zombie_OPENING");
			SettingsScript settings = Find<SettingsScript>("Settings");
			NoSleep noSleep = settings.GetComponent<NoSleep>();
			// With NoSleep disabled, the sleep timeout after one frame depends only on
			// screenNeverSleep. -1 is Unity's never-sleep value, and 30 is the value the test set
			// beforehand.
			noSleep.enabled = false;
			settings.screenNeverSleep = set;
			Screen.sleepTimeout = 30;
			World.Frames(1);
			Assert.Equal(set ? -1 : 30, Screen.sleepTimeout);
			// Once NoSleep is enabled, the screen is kept awake whatever the setting is.
			noSleep.enabled = true;
			World.Frames(1);
			Assert.Equal(-1, Screen.sleepTimeout);
		}
	}
}
