using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using zombiehunter;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the host's scenes in the engine stand-in, one test at a time, from a clean start.</summary>
public static class World
{
	public const float Frame = 1f / 60;
	public static readonly List<string> Log = new List<string>();
	public static readonly List<string> Loaded = new List<string>();

	/// <summary>Statics back to the engine's start, the scene list filled, the head straight ahead, then the scene loaded.</summary>
	public static void Start(string scene)
	{
		Scenes.Register();
		UnityEngine.Random.seed = 1;
		Log.Clear();
		Loaded.Clear();
		Application.quitting = false;
		Application.RegisterLogCallback((message, stack, type) => Log.Add(message));
		Application.levelWasLoaded = Loaded.Add;
		Input.held.Clear();
		PlayManager.HP = 0;
		PlayManager.stage = Stages.STAGE1;
		PlayManager.StageNum = 0;
		PlayManager.TimerOnScreen = 0;
		PlayManager.hit = false;
		Respon.ZombieSpon = 0;
		GVRStereoConfig.LensCorrection = true;
		js_Fade_InOut.beShot = false;
		SystemInfo.supportsImageEffects = true;
		net.unity.vr.fxvrsdk.sensor.SensorTracker.singleTapped = false;
		Scenes.Head(0, 0);
		net.unity.vr.fxvrsdk.sensor.SensorTracker.FXSensorResetYaw();
		Engine.Load(System.Array.IndexOf(Scenes.Names, scene));
	}

	/// <summary>Steps frames for the given game time.</summary>
	public static void Run(float seconds)
	{
		for (int i = 0, n = (int)System.Math.Round(seconds / Frame); i < n; i++) Engine.Step(Frame);
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Step(Frame);
	}

	/// <summary>The head turned at once, then held.</summary>
	public static void Look(float yaw, float pitch) => Scenes.Head(yaw, pitch);

	public static T Find<T>(string name) where T : class => GameObject.Find(name)?.GetComponent<T>();
}
