/*
 * Drives the menu scenes (opening, game over, clear) and checks gaze-dwell selection, scene loads,
 * head tracking, the lens distortion of each eye, title pulsing and quitting. A gaze is set with
 * World.Look(yaw, pitch), time is advanced with World.Run or World.Frames, and the results are
 * read from item colours, World.Loaded, Application.quitting and the static PlayManager and
 * SensorTracker fields. Tests that change a static platform flag reset it in a finally block, so
 * later tests still see Android.
 */
using System;
using net.unity.vr.fxvrsdk.sensor;
using sniper;
using UnityEngine;
using Xunit;
using zombiehunter;
using Lens = net.unity.vr.fxvrsdk.vrdistortion.VRDistortion;

public class MenuTests
{
	static Color Item(string name) => World.Find<TextMesh>(name).color;
	static Transform Head() => GameObject.Find("Main Camera").transform;
	/// <summary>
	/// Gives 1 − |dot| of two quaternions. It is 0 when they are the same rotation, including the
	/// sign-flipped form q and −q, so it can compare rotations that Euler angles would write
	/// differently.
	/// </summary>
	static float Off(Quaternion a, Quaternion b) => 1 - Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w);

	[Fact]
	public void DwellOnStartLoadsTheFirstStageOnce()
	{
		World.Start("Zombie_OPENING");
		// The stage is set to DEATH first, so the STAGE1 checked at the end must have come from
		// the Start selection.
		PlayManager.stage = Stages.DEATH;
		// After 0.5 s of gaze, Start is red and Exit white. After 2 s in total the first game
		// scene has been loaded, and only once.
		World.Run(0.5f);
		Assert.Equal(Color.red, Item("Start"));
		Assert.Equal(Color.white, Item("Exit"));
		World.Run(1.5f);
		Assert.Equal(new[] { "Zombie_OPENING", "Zombie_GAME1" }, World.Loaded);
		Assert.Equal(Stages.STAGE1, PlayManager.stage);
	}

	[Fact]
	public void HeadTurnsTheMenuCamera()
	{
		World.Start("Zombie_OPENING");
		SensorTracker.tapSensitivity = -1;
		// Yaw −60 and pitch 10 become Euler(−10, −60, 0): a positive pitch gives a negative x
		// angle.
		World.Look(-60, 10);
		World.Frames(1);
		Assert.True(Off(Head().rotation, Quaternion.Euler(-10, -60, 0)) < 1e-5f);
		// The −1 sensitivity is replaced by 0 within one frame.
		Assert.Equal(0, SensorTracker.tapSensitivity);
	}

	[Fact]
	public void LeftEyeDrawsThroughTheLens()
	{
		World.Start("Zombie_OPENING");
		int blits = Graphics.blits;
		World.Frames(3);
		VRDistortion eye = World.Find<VRDistortion>("LeftEye");
		Material m = eye.material;
		float off = Lens.distortionOffset, aspect = Lens.aspect;
		Assert.Equal("Custom/VRShader", m.shader.name);
		// K0 to K2 are the lens coefficients 1, 0.06 and 0.07. Both BaseLine and the screen scale
		// are 1 for the left eye.
		Assert.Equal(new[] { 1f, 0.06f, 0.07f, 1f, 1f }, new[] { m.GetFloat("K0"), m.GetFloat("K1"), m.GetFloat("K2"), m.GetFloat("BaseLine"), m.GetFloat("ScreenSizeScale") });
		Assert.Equal(0.5f + off, m.GetVector("LensCenter").x, 5);
		Assert.Equal(0.5f, m.GetVector("LensCenter").y, 5);
		Assert.Equal(0.55f * aspect, m.GetVector("Scale").y, 5);
		Assert.Equal(2 / aspect, m.GetVector("ScaleInverse").y, 5);
		// The lens centre moves right by the offset, and the projection's m02 moves by −2 ×
		// offset. RightEyeMirrorsTheLensCentre checks the same values with the signs swapped.
		Assert.Equal(-2 * off, eye.GetComponent<Camera>().projectionMatrix.m02, 5);
		Assert.Equal(1024, eye.cameraTexture.width);
		// Three frames add six blits, ending with a blit through the VR shader to a null
		// destination.
		Assert.Equal(6, Graphics.blits - blits);
		Assert.Null(Graphics.lastBlit.dest);
		Assert.Equal("Custom/VRShader", Graphics.lastBlit.mat.shader.name);
	}

	[Fact]
	public void GameOverMainGazeLoadsTheOpening()
	{
		World.Start("Zombie_GAMEOVER");
		// The gaze at yaw −30 rests on Main. It is red after 0.5 s, and by 1.5 s the opening scene
		// has been loaded.
		World.Look(-30, 0);
		World.Run(0.5f);
		Assert.Equal(Color.red, Item("Main"));
		Assert.Equal(Color.white, Item("Retry"));
		World.Run(1);
		Assert.Equal(new[] { "Zombie_GAMEOVER", "Zombie_OPENING" }, World.Loaded);
	}

	[Fact]
	public void ClearHelicopterFiresUntilNoZombieThenRetryGazeLoadsStageOneAndMainGazeTheLauncher()
	{
		World.Start("Zombie_CLEAR");
		World.Run(0.1f);
		Animation apache = World.Find<Animation>("Apache");
		Assert.True(apache.IsPlaying("Ending_Rescue"));
		Assert.True(World.Find<Animation>("AH-64D").IsPlaying("AH-64D_Ending"));
		// The upper and lower wing parts rest at +100 and −100 degrees of yaw.
		Assert.True(Off(GameObject.Find("Left_UpWings").transform.rotation, Quaternion.Euler(0, 100, 0)) < 1e-5f);
		Assert.True(Off(GameObject.Find("Left_DownWings").transform.rotation, Quaternion.Euler(0, -100, 0)) < 1e-5f);
		World.Run(0.9f);
		AudioSource gun = World.Find<AudioSource>("FireAudio");
		// a shot, then the 0.1 s cool-down runs out on the 8th frame after: frames 1, 9, ..., 57
		Assert.Equal(8, gun.timesPlayed);
		// The last zombie is removed. One frame later the helicopter is playing Edle, and over the
		// next 0.5 s the gun count stays at 8, so firing has stopped.
		UnityEngine.Object.DestroyImmediate(GameObject.Find("Straggler"));
		World.Frames(1);
		Assert.True(apache.IsPlaying("Edle"));
		World.Run(0.5f);
		Assert.Equal(8, gun.timesPlayed);
		World.Look(0, -20);
		// The downward gaze at yaw 0 is Retry and loads the first game scene. Yaw −30 at the same
		// pitch is Main and loads the launcher scene MAIN.
		World.Run(3.5f);
		Assert.Equal(new[] { "Zombie_CLEAR", "Zombie_GAME1" }, World.Loaded);
		World.Start("Zombie_CLEAR");
		World.Look(-30, -20);
		World.Run(3.1f);
		Assert.Equal(new[] { "Zombie_CLEAR", "MAIN" }, World.Loaded);
	}

	[Fact]
	public void TitlesPulseWithoutEnd()
	{
		foreach (string scene in new[] { "Zombie_OPENING", "Zombie_GAMEOVER" })
		{
			World.Start(scene);
			World.Look(-60, 0);
			World.Run(0.25f);
			// Alpha is 0.75 at 0.25 s, 0.25 at 1.25 s and 0.75 again at 2.25 s. The pattern
			// repeats after the first cycle, for both scenes.
			Assert.Equal(0.75, Item("Title").a, 0.04);
			World.Run(1);
			Assert.Equal(0.25, Item("Title").a, 0.04);
			World.Run(1);
			Assert.Equal(0.75, Item("Title").a, 0.04);
		}
	}

	[Fact]
	public void DwellTimerResetsWhenTheGazeLeavesForTheBackdrop()
	{
		World.Start("Zombie_OPENING");
		World.Run(0.8f);
		World.Look(-30, 0);
		World.Frames(1);
		// Looking at the backdrop for a single frame whitens Start and resets its dwell. After 0.8
		// s back on Start nothing has loaded, and by 1.2 s the game scene has.
		Assert.Equal(Color.white, Item("Start"));
		World.Look(0, 0);
		World.Run(0.8f);
		Assert.Single(World.Loaded);
		World.Run(0.4f);
		Assert.Equal("Zombie_GAME1", World.Loaded[1]);
	}

	[Fact]
	public void ExitGazeLoadsTheLauncher()
	{
		foreach (string scene in new[] { "Zombie_OPENING", "Zombie_GAMEOVER" })
		{
			World.Start(scene);
			World.Look(30, 0);
			World.Run(1.2f);
			Assert.Equal(new[] { scene, "MAIN" }, World.Loaded);
		}
	}

	[Fact]
	public void ClearQuitsAfterFifteenSecondsOrAThreeSecondExitGaze()
	{
		World.Start("Zombie_CLEAR");
		World.Run(14.9f);
		// With no gaze, the clear scene quits between 14.9 and 15.1 s. Gazing at Exit quits it
		// between 2.9 and 3.1 s.
		Assert.False(Application.quitting);
		World.Run(0.2f);
		Assert.True(Application.quitting);
		World.Start("Zombie_CLEAR");
		World.Look(30, -20);
		World.Run(2.9f);
		Assert.False(Application.quitting);
		World.Run(0.2f);
		Assert.True(Application.quitting);
	}

	/// <summary>
	/// Disables one of the two Escape handlers and holds Escape for exactly one frame, so the
	/// result shows whether the other handler quits on its own. The key is cleared so that it does
	/// not carry into later frames.
	/// </summary>
	static bool QuitsOnEscapeWithout(Behaviour off)
	{
		off.enabled = false;
		Input.held.Add(KeyCode.Escape);
		World.Frames(1);
		Input.held.Clear();
		return Application.quitting;
	}

	[Fact]
	public void EscapeQuitsFromTheTitlesAndFromTheSensorOnAndroidOnly()
	{
		World.Start("Zombie_OPENING");
		Assert.True(QuitsOnEscapeWithout(World.Find<SensorReader>("Main Camera")));
		World.Start("Zombie_GAMEOVER");
		Assert.True(QuitsOnEscapeWithout(World.Find<SensorReader>("Main Camera")));
		World.Start("Zombie_GAMEOVER");
		Assert.True(QuitsOnEscapeWithout(World.Find<GameOver>("Title")));
		World.Start("Zombie_GAMEOVER");
		// Under the editor platform, the sensor reader left active does not quit on Escape.
		Application.platform = RuntimePlatform.WindowsEditor;
		try { Assert.False(QuitsOnEscapeWithout(World.Find<GameOver>("Title"))); }
		finally { Application.platform = RuntimePlatform.Android; }
	}

	[Fact]
	public void RetryRestartsTheStageByStageNum()
	{
		// Each row gives the StageNum at game over, the scene that Retry loads and the stage it
		// starts. StageNums 1 and 2 both restart at STAGE1 in GAME1, and 0 goes back to the
		// opening scene with DEATH.
		var rows = new (int num, string scene, Stages stage)[]
		{
			(1, "Zombie_GAME1", Stages.STAGE1), (2, "Zombie_GAME1", Stages.STAGE1),
			(3, "Zombie_GAME2", Stages.STAGE3), (4, "Zombie_GAME2", Stages.STAGE4),
			(5, "Zombie_GAME3", Stages.STAGE5), (6, "Zombie_GAME3", Stages.STAGE6),
			(7, "Zombie_GAME3", Stages.STAGE7), (0, "Zombie_OPENING", Stages.DEATH),
		};
		foreach (var (num, scene, stage) in rows)
		{
			World.Start("Zombie_GAMEOVER");
			PlayManager.StageNum = num;
			PlayManager.stage = Stages.DEATH;
			PlayManager.TimerOnScreen = 9;
			Respon.ZombieSpon = 9;
			World.Run(1.2f);
			Assert.Equal(scene, World.Loaded[1]);
			Assert.Equal(stage, PlayManager.stage);
		}
	}

	[Fact]
	public void TapRecentresYawAndKeepsPitch()
	{
		World.Start("Zombie_OPENING");
		World.Look(-60, 10);
		World.Frames(1);
		// A single tap is consumed within two frames. It zeroes the yaw of the earlier −60/10 look
		// and keeps its −10 pitch.
		SensorTracker.singleTapped = true;
		World.Frames(2);
		Assert.False(SensorTracker.singleTapped);
		Assert.True(Off(Head().rotation, Quaternion.Euler(-10, 0, 0)) < 1e-5f);
	}

	[Fact]
	public void RightEyeMirrorsTheLensCentre()
	{
		World.Start("Zombie_OPENING");
		World.Frames(1);
		Material m = World.Find<VRDistortion>("RightEye").material;
		Assert.Equal(0.5f - Lens.distortionOffset, m.GetVector("LensCenter").x, 5);
		Assert.Equal(0f, m.GetFloat("BaseLine"));
		Assert.Equal(2 * Lens.distortionOffset, World.Find<Camera>("RightEye").projectionMatrix.m02, 5);
	}
}
