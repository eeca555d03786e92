/*
 * Checks aiming and weapons in the first game scene: crosshair colour, pistol and rifle firing,
 * reloads, gun switching, pickups, muzzle flash, and the stereo camera rig with its sensor
 * smoothing and lens settings. Aim reaches the RayCastManager on EyeCenter, and through it the
 * pistol, the rifle and the gun state. The helpers build a rifle-ready scene, place prefabs at eye
 * height, and spawn a 100-life walker that one shot cannot kill. Static flags such as the platform
 * and lens correction are changed and restored inside the tests.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using zombiehunter;

public class WeaponTests
{
	static RayCastManager Aim => World.Find<RayCastManager>("EyeCenter");
	static string Crossline => Aim.crossline.renderer.material.mainTexture.name;
	static Zombie Drops => World.Find<Respon>("Respon").Life[0];

	static GameObject Put(GameObject prefab, float z) =>
		(GameObject)Object.Instantiate(prefab, new Vector3(0, 1.6f, z), Quaternion.identity);

	static Zombie Walker(float z)
	{
		var g = (GameObject)Object.Instantiate(World.Find<Respon>("Respon").Zombies[0], new Vector3(0, 0, z), Quaternion.identity);
		// 100 lives keep the walker alive through whole bursts, so the damage dealt can be read
		// from what is left.
		g.GetComponent<Zombie>().ZombieLife = 100;
		return g.GetComponent<Zombie>();
	}

	static RifleManager Rifle()
	{
		World.Start("Zombie_GAME1");
		World.Frames(1);
		Aim.GM.GS = GunState.Rifle;
		World.Frames(1);
		// Setting GS takes a frame to switch the active gun, which is why the second frame comes
		// before returning the rifle.
		return Aim.RM;
	}

	[Fact]
	public void ZombieAheadTurnsCrosshairRedAndPistolAims()
	{
		World.Start("Zombie_GAME1");
		// The first zombie spawns at about 3 s. Before that the crosshair is green and the pistol
		// is not firing; after it the crosshair is red and the aim clip plays.
		World.Run(2.9f);
		Assert.Equal("crossline_green", Crossline);
		Assert.False(Aim.PM.GunFire);
		World.Run(0.2f);
		Assert.Equal("crossline_red", Crossline);
		Assert.True(Aim.PM.GunFire);
		Assert.True(Aim.Pistol.animation.IsPlaying("PistolAim"));
	}

	[Fact]
	public void PistolShootsZombieAfterAiming()
	{
		World.Start("Zombie_GAME1");
		World.Run(3.7f);
		PistolManager pm = Aim.PM;
		// One pistol shot leaves 14 of 15 in the clip, and the 999 reserve is unchanged.
		Assert.Equal("14 /", pm.ClipText.text);
		Assert.Equal("999", pm.MaxClipText.text);
		Assert.Equal(1, pm.audio.timesPlayed);
		Assert.Equal(14, Respon.ZombieSpon);
		Assert.NotNull(GameObject.Find("Bleed(Clone)"));
	}

	[Fact]
	public void RifleShootsZombieInBursts()
	{
		RifleManager rm = Rifle();
		World.Run(3.9f);
		// One burst takes the clip from 30 to 27 and plays the sound once.
		Assert.Equal("27 /", rm.ClipText.text);
		Assert.Equal("60", rm.MaxClipText.text);
		Assert.Equal(1, rm.audio.timesPlayed);
		Assert.Equal(14, Respon.ZombieSpon);
	}

	[Fact]
	public void GunStateDecidesActiveGunAndShotFlashesAtMuzzle()
	{
		World.Start("Zombie_GAME1");
		World.Frames(1);
		Assert.True(Aim.Pistol.activeInHierarchy);
		Assert.False(Aim.Rifle.activeInHierarchy);
		World.Run(3.7f);
		World.Look(10, 0);
		World.Frames(2);
		Transform flash = GameObject.Find("MuzPreFab(Clone)").transform;
		Vector3 hall = GameObject.Find("PistolBulletHall").transform.position;
		Assert.Equal(hall, flash.position);
		// The flash sits at the muzzle point and faces the origin.
		Assert.True(Vector3.Dot(flash.forward, (Vector3.zero - hall).normalized) > 0.999f);
		World.Frames(5);
		Assert.Null(GameObject.Find("MuzPreFab(Clone)"));
		Aim.GM.GS = GunState.Rifle;
		// The rifle is deactivated by hand to check that the gun state turns it back on and the
		// pistol off within a frame.
		Aim.Rifle.SetActive(false);
		World.Frames(1);
		Assert.True(Aim.Rifle.activeInHierarchy);
		Assert.False(Aim.Pistol.activeInHierarchy);
	}

	[Fact]
	public void StereoRigFollowsHeadAndBlitsEachEye()
	{
		World.Start("Zombie_GAME1");
		World.Frames(1);
		World.Look(10, 5);
		World.Run(0.5f);
		int blits = Graphics.blits;
		World.Frames(1);
		// Each frame adds one blit per eye.
		Assert.Equal(blits + 2, Graphics.blits);
		Vector3 gaze = Quaternion.Euler(-5, 10, 0) * Vector3.forward;
		Assert.True(Vector3.Dot(GameObject.Find("EyeCenter").transform.forward, gaze) > 0.9999f);
		// The eyes sit at ±0.032, half of the 0.064 interpupillary distance.
		Assert.Equal(-0.032f, GameObject.Find("LeftEye").transform.localPosition.x, 5);
		Assert.Equal(0.032f, GameObject.Find("RightEye").transform.localPosition.x, 5);
		Assert.Equal(0.06f, Graphics.lastBlit.mat.GetVector("_distortionK").y);
		World.Start("Zombie_GAME1");
		Application.platform = RuntimePlatform.WindowsEditor;
		try
		{
			// On the editor platform, the head turn comes from the manual rotation field: 30
			// degrees of yaw.
			World.Find<GVRFace>("Head").ManualHeadRotationForEditorInDeg = new Vector3(0, 30, 0);
			World.Frames(1);
			gaze = Quaternion.Euler(0, 30, 0) * Vector3.forward;
			Assert.True(Vector3.Dot(GameObject.Find("EyeCenter").transform.forward, gaze) > 0.9999f);
		}
		finally { Application.platform = RuntimePlatform.Android; }
	}

	[Fact]
	public void AimReturnsToStandingOnlyOneSecondOffZombiesOrWithNothingInRange()
	{
		World.Start("Zombie_GAME1");
		World.Run(1.1f);
		Zombie z = Walker(6);
		World.Run(0.3f);
		Assert.Equal("crossline_red", Crossline);
		Assert.True(Aim.PM.GunFire);
		// Moving the zombie 3 units sideways turns the crosshair green within 0.9 s, but GunFire
		// stays on until just over 1 s.
		z.transform.position += Vector3.right * 3;
		World.Run(0.9f);
		Assert.Equal("crossline_green", Crossline);
		Assert.True(Aim.PM.GunFire);
		World.Run(0.2f);
		Assert.False(Aim.PM.GunFire);
		Assert.True(Aim.Pistol.animation.IsPlaying("PistolStanding"));
		z.transform.position = new Vector3(0, 0, 5);
		World.Run(0.3f);
		Assert.True(Aim.PM.GunFire);
		// The pitch-80 gaze has nothing in range, so after 1.1 s the pistol stops aiming.
		World.Look(0, 80);
		World.Run(1.1f);
		Assert.Equal("crossline_green", Crossline);
		Assert.False(Aim.PM.GunFire);
	}

	[Fact]
	public void PickupsSwitchGunsAndAddCappedAmmoAndHealth()
	{
		World.Start("Zombie_GAME1");
		World.Frames(1);
		RifleManager rm = Aim.RM;
		GameObject box = Put(Drops.BulBox, 4);
		World.Frames(2);
		Assert.True(box);
		// While the pistol is out, the ammo box is not used and stays in the scene, with the
		// reserve still 60.
		Assert.Equal(60, rm.MaxClip);
		rm.clip = 5;
		Put(Drops.M4A1, 3);
		World.Frames(1);
		Assert.Equal(GunState.Rifle, Aim.GM.GS);
		// The rifle pickup switches guns, fills the clip from 5 to 30 and adds 60 to the reserve:
		// 60 + 60 = 120.
		Assert.Equal((30, 120), (rm.clip, rm.MaxClip));
		rm.MaxClip = 900;
		World.Frames(1);
		Assert.False(box);
		// With the rifle out, the ammo box is used: 900 + 60 = 960, and the box is removed.
		Assert.Equal(960, rm.MaxClip);
		Assert.NotNull(GameObject.Find("getBullet(Clone)"));
		Put(Drops.M4A1, 3);
		World.Frames(1);
		// 960 + 60 = 1020 is capped at 999.
		Assert.Equal(999, rm.MaxClip);
		PlayManager.HP = 50;
		Put(Drops.MedBox, 3);
		World.Frames(1);
		// A medic box heals 15 (50 → 65). From 92, the heal is capped at 100.
		Assert.Equal(65, PlayManager.HP);
		Assert.NotNull(GameObject.Find("getEnergy(Clone)"));
		PlayManager.HP = 92;
		Put(Drops.MedBox, 3);
		World.Frames(1);
		Assert.Equal(100, PlayManager.HP);
	}

	[Fact]
	public void PistolReloadsAtTenWhenIdleOrAtZeroThenWaitsLonger()
	{
		World.Start("Zombie_GAME1");
		World.Frames(1);
		PistolManager pm = Aim.PM;
		pm.GunFire = true;
		pm.clip = 5;
		World.Frames(1);
		// A clip of 5 does not reload while firing. A clip of 0 refills to 15 at once, and the
		// reloading flag then lasts between 1.25 and 1.35 s.
		Assert.Equal(5, pm.clip);
		pm.clip = 0;
		World.Frames(1);
		Assert.Equal(15, pm.clip);
		Assert.True(pm.Reloding);
		Assert.Equal(1, pm.RelodingSound.audio.timesPlayed);
		World.Run(1.25f);
		Assert.True(pm.Reloding);
		World.Run(0.1f);
		Assert.False(pm.Reloding);
		pm.clip = 11;
		World.Frames(1);
		// When idle, 11 does not reload and 10 does. That reload keeps the flag set for between
		// 1.9 and 2.05 s.
		Assert.False(pm.Reloding);
		pm.clip = 10;
		World.Frames(1);
		Assert.True(pm.Reloding);
		World.Run(1.9f);
		Assert.True(pm.Reloding);
		World.Run(0.15f);
		Assert.False(pm.Reloding);
	}

	[Fact]
	public void RifleBurstsThreeShotsThenPausesWithOneSoundAndDamageThree()
	{
		RifleManager rm = Rifle();
		Zombie z = Walker(8);
		var shots = new List<int>();
		for (int f = 0; f < 66; f++)
		{
			int clip = rm.clip;
			World.Frames(1);
			if (rm.clip < clip) shots.Add(f);
		}
		// 0.5 s aim and a first 0.2 s cool, shots 3 frames apart, then the 0.2 s pause
		Assert.Equal(new[] { 42, 45, 48, 65 }, shots);
		// There are two sounds for two bursts, not one per shot. The four shots at 3 damage each
		// take the walker from 100 to 88.
		Assert.Equal(2, rm.audio.timesPlayed);
		Assert.Equal(88, z.ZombieLife);
	}

	[Fact]
	public void RifleReloadsFromReserveAndFallsBackToPistolWhenEmpty()
	{
		RifleManager rm = Rifle();
		// Each row is the reserve before the reload, the clip after it and the reserve left,
		// starting from a clip of 10: 60 gives 30 and 40, 25 gives 30 and 5, and 15 gives 25 and
		// 0.
		foreach (var (reserve, clip, left) in new[] { (60, 30, 40), (25, 30, 5), (15, 25, 0) })
		{
			rm.clip = 10;
			rm.MaxClip = reserve;
			World.Frames(1);
			Assert.Equal((clip, left), (rm.clip, rm.MaxClip));
		}
		rm.clip = 0;
		rm.MaxClip = 0;
		World.Frames(2);
		// With the clip and reserve both empty, the gun falls back to the pistol within two
		// frames.
		Assert.Equal(GunState.Pistol, Aim.GM.GS);
		Assert.True(Aim.Pistol.activeInHierarchy);
		Assert.False(Aim.Rifle.activeInHierarchy);
	}

	[Fact]
	public void StereoConfigFillsVersionOneFiguresForEachEye()
	{
		// These static fields are zeroed before the scene starts, so the values asserted below
		// must have been written by the scene.
		GVRStereoConfig.HResolution = GVRStereoConfig.Aspect = GVRStereoConfig.DistK1 = GVRStereoConfig.YFov = 0;
		World.Start("Zombie_GAME1");
		World.Frames(1);
		Assert.Equal((1920f, 1080f), (GVRStereoConfig.HResolution, GVRStereoConfig.VResolution));
		// 0.889 is one eye's half-width over the height: 960 / 1080.
		Assert.Equal(0.889f, GVRStereoConfig.Aspect, 3);
		Assert.Equal((0.064f, 1.1f, 95f), (GVRStereoConfig.InterpupillaryDistance, GVRStereoConfig.DistortionScale, GVRStereoConfig.YFov));
		Assert.Equal((1f, 0.06f, 0.07f), (GVRStereoConfig.DistK0, GVRStereoConfig.DistK1, GVRStereoConfig.DistK2));
		Camera eye = World.Find<Camera>("LeftEye");
		GVRDistortion d = eye.GetComponent<GVRDistortion>();
		Assert.Equal((95f, GVRStereoConfig.Aspect), (eye.fov, eye.aspect));
		Assert.Equal(0.5f + GVRStereoConfig.LensOffsetLeft, d.LensCenter.x);
		// 0.4545 is numerically 0.5 / 1.1, with 1.1 being the distortion scale checked above.
		Assert.Equal(0.4545f, d.Scale.x, 4);
		Assert.Equal(new Vector4(1, 0.06f, 0.07f, 0), d.DistortionK);
	}

	[Fact]
	public void EyesKeepWorldIpdUnderScaleAndMeetWithNoIpd()
	{
		World.Start("Zombie_GAME1");
		GameObject.Find("Player").transform.localScale = new Vector3(2, 2, 2);
		World.Frames(1);
		Transform left = GameObject.Find("LeftEye").transform, right = GameObject.Find("RightEye").transform;
		// Under a 2× player scale the local offset halves to 0.016, so the distance between the
		// eyes in the world stays 0.064.
		Assert.Equal(-0.016f, left.localPosition.x, 5);
		Assert.Equal(0.064f, (right.position - left.position).magnitude, 5);
		// With NoIPD set, both eyes move to the head centre.
		World.Find<GVRFace>("Head").NoIPD = true;
		World.Frames(1);
		Assert.Equal(Vector3.zero, left.localPosition);
		Assert.Equal(Vector3.zero, right.localPosition);
	}

	[Fact]
	public void SensorDropsJumpsOverFifteenDegreesAndSmoothsTurns()
	{
		World.Start("Zombie_GAME1");
		World.Frames(3);
		Transform center = GameObject.Find("EyeCenter").transform;
		float Yaw() => Mathf.Atan2(center.forward.x, center.forward.z) * Mathf.Rad2Deg;
		World.Look(20, 0);
		// A 20-degree jump in one reading is dropped, so the yaw stays 0.
		World.Frames(5);
		Assert.Equal(0, Yaw(), 3);
		World.Look(30, 0);
		World.Frames(1);
		// 10 degrees times the Gaussian weight of the newest of five samples, one read a frame
		Assert.Equal(2.643f, Yaw(), 0.005f);
		World.Frames(4);
		// The following 10-degree move, from 20 to 30, is accepted and reaches 10 degrees of yaw
		// after five frames.
		Assert.Equal(10, Yaw(), 3);
	}

	[Fact]
	public void EyesBlitOnlyWithLensCorrectionAndDistortionNeedsImageEffects()
	{
		World.Start("Zombie_GAME1");
		GVRStereoConfig.LensCorrection = false;
		// With lens correction off, no blits happen, and both distortion components are off while
		// image effects are unsupported.
		SystemInfo.supportsImageEffects = false;
		int blits = Graphics.blits;
		World.Frames(3);
		Assert.Equal(blits, Graphics.blits);
		Assert.False(World.Find<GVRDistortion>("LeftEye").enabled);
		Assert.False(World.Find<GVRDistortion>("RightEye").enabled);
		GVRStereoConfig.LensCorrection = true;
		World.Frames(1);
		// Turning lens correction back on restores two blits per frame, even though image effects
		// are still reported as unsupported.
		Assert.Equal(blits + 2, Graphics.blits);
	}
}
