// The start: an example host that does the engine's part. It fills the scene list, loads scene 0
// (or the scene named), steps frames at a fixed time step, and feeds the head and the keys from
// its standard input, one line a move: SECONDS YAW PITCH [tap] [KEY...]; '#' starts a comment.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using zombiehunter;

public static class Program
{
	public const int FramesPerSecond = 60;

	public static int Main(string[] args)
	{
		Scenes.Register();
		UnityEngine.Random.seed = 1;
		Application.RegisterLogCallback((message, stack, type) => Console.WriteLine(type == LogType.Log ? message : type + ": " + message));
		Application.levelWasLoaded = name => Console.WriteLine("scene " + name);
		int first = args.Length > 0 ? Array.IndexOf(Scenes.Names, args[0]) : 0;
		if (first < 0) { Console.Error.WriteLine("no scene " + args[0] + "; scenes: " + string.Join(", ", Scenes.Names)); return 2; }
		float yaw = 0, pitch = 0;
		Scenes.Head(yaw, pitch);
		Engine.Load(first);
		long frame = 0;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words.Length < 3 || !float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)
				|| !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float toYaw)
				|| !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float toPitch))
			{ Console.Error.WriteLine("skipped: " + line + " (SECONDS YAW PITCH [tap] [KEY...])"); continue; }
			Input.held.Clear();
			foreach (string word in words.Skip(3).Where(w => w != "tap"))
				if (Enum.TryParse(word, out KeyCode key)) Input.held.Add(key);
				else Console.Error.WriteLine("no key " + word);
			int frames = Math.Max(1, (int)Math.Round(seconds * FramesPerSecond));
			for (int i = 1; i <= frames; i++)
			{
				Scenes.Head(yaw + (toYaw - yaw) * i / frames, pitch + (toPitch - pitch) * i / frames);
				if (i == 1 && words.Contains("tap")) net.unity.vr.fxvrsdk.sensor.SensorTracker.singleTapped = true;
				Engine.Step(1f / FramesPerSecond);
				if (++frame % FramesPerSecond == 0) Console.WriteLine(Status(frame / FramesPerSecond));
				if (Application.quitting) { Console.WriteLine("quit"); return 0; }
			}
			yaw = toYaw;
			pitch = toPitch;
		}
		return 0;
	}

	/// <summary>The game's state as a line: time, scene, stage, HP, timer, gun and clip, mission, zombies.</summary>
	public static string Status(long second)
	{
		string text = "t=" + second + " scene=" + Application.loadedLevelName + " stage=" + PlayManager.stage + " hp=" + PlayManager.HP;
		PlayManager play = GameObject.Find("GameManager")?.GetComponent<PlayManager>();
		GunManager guns = GameObject.Find("GunManager")?.GetComponent<GunManager>();
		if (play == null || guns == null) return text;
		PistolManager pistol = guns.Pistol.GetComponent<PistolManager>();
		RifleManager rifle = guns.Rifle.GetComponent<RifleManager>();
		string clip = guns.GS == GunState.Pistol ? pistol.ClipText.text + " " + pistol.MaxClipText.text : rifle.ClipText.text + " " + rifle.MaxClipText.text;
		return text + " timer=" + play.TimerText.text + " gun=" + guns.GS + " clip=" + clip
			+ " mission=\"" + play.MissionText.text + "\" zombies=" + Respon.ZombieSpon;
	}
}
