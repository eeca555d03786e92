/*
 * Runs the three game scenes and checks the stage flow: spawn timing and places, how zombies walk
 * and attack, damage to the player, kills, box drops, corpses, stage changes and the end loads.
 * Tests write the static PlayManager and Respon fields (HP, stage, TimerOnScreen, ZombieSpon) and
 * then step frames, so each test starts a scene first to reset them. Looking up with pitch 80
 * keeps the gun from killing zombies, so their counts and lives stay as the test set them.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using zombiehunter;

public class StageTests
{
	static PlayManager Play => World.Find<PlayManager>("GameManager");
	static Respon Res => World.Find<Respon>("Respon");

	static void StartLookingUp(string scene = "Zombie_GAME1")
	{
		World.Start(scene);
		World.Look(0, 80);
		World.Frames(1);
	}

	/// <summary>
	/// Kinds 0 and 1 are driven by Animation clips, and kinds 2 and 3 by an Animator, as the later
	/// tests show.
	/// </summary>
	static Zombie Put(int kind, float x, float z) =>
		((GameObject)Object.Instantiate(Res.Zombies[kind], new Vector3(x, 0, z), Quaternion.identity)).GetComponent<Zombie>();

	static int Until(System.Func<bool> done)
	{
		int n = 0;
		while (!done() && n++ < 1200) World.Frames(1);
		return n;
	}

	/// <summary>
	/// Finds the next spawn as the first frame in which ResponCoolTime rises, that is, is reset. It
	/// returns the elapsed seconds, for example 180 frames × World.Frame, or −1 if no reset comes
	/// within 1199 frames.
	/// </summary>
	static float NextSpawn(Respon r)
	{
		for (int n = 1; n < 1200; n++)
		{
			float cool = r.ResponCoolTime;
			World.Frames(1);
			if (r.ResponCoolTime > cool) return n * World.Frame;
		}
		return -1;
	}

	/// <summary>
	/// Ends the current stage either by kills (ZombieSpon 0) or by time (TimerOnScreen 0). One
	/// frame later it checks the next stage, that StageNum is one more than the enum value, HP
	/// refilled from 50 to 100, the mission text and the Stage_N banner texture. The HUD text is
	/// checked two frames after that.
	/// </summary>
	static void Advance(bool byKills, Stages to, string mission, string hud)
	{
		PlayManager p = Play;
		PlayManager.HP = 50;
		if (byKills) Respon.ZombieSpon = 0; else PlayManager.TimerOnScreen = 0;
		World.Frames(1);
		Assert.Equal(to, PlayManager.stage);
		Assert.Equal((int)to + 1, PlayManager.StageNum);
		Assert.Equal(100, PlayManager.HP);
		Assert.Equal(mission, p.MissionText.text);
		Assert.Equal("Stage_" + ((int)to + 1), p.StageText_Image.renderer.material.mainTexture.name);
		World.Frames(2);
		Assert.Equal(hud, Play.TimerText.text);
	}

	[Fact]
	public void KillCountOnTheHudDropsWhenTheGazeKillsAZombie()
	{
		World.Start("Zombie_GAME1");
		World.Run(1);
		PlayManager p = Play;
		Assert.Equal("HP : 100", p.HpText.text);
		// The stage starts at 15, the kill count. Five seconds later the banner and mission are
		// hidden, and one spawned zombie has been shot, so the count is 14.
		Assert.Equal("15", p.TimerText.text);
		Assert.True(p.Mission.activeInHierarchy && p.StageText_Image.activeInHierarchy);
		World.Run(4);
		Assert.False(p.Mission.activeInHierarchy || p.StageText_Image.activeInHierarchy);
		Assert.Equal("14", p.TimerText.text);
		Input.held.Add(KeyCode.Escape);
		World.Frames(1);
		Assert.True(Application.quitting);
	}

	[Fact]
	public void ZombiesSpawnAfterTheBannerAtAStagePointEverySixSeconds()
	{
		StartLookingUp();
		Respon r = Res;
		// The first spawn comes about 3 s in, after the banner, at the chosen point of the first
		// group with a 3-life zombie. The next comes about 6 s later.
		Assert.InRange(NextSpawn(r), 2.95f, 3.05f);
		Assert.Equal(r.ResponPoint1[r.RandomPoint].transform.position, GameObject.FindGameObjectWithTag("Zombie").transform.position);
		Assert.Equal(3, r.Life[r.a].ZombieLife);
		Assert.InRange(NextSpawn(r), 6, 6.05f);
	}

	[Fact]
	public void ZombieWalksUpAndHitsAtOnceThenEveryTwoPointFourSeconds()
	{
		StartLookingUp();
		NextSpawn(Res);
		Zombie z = GameObject.FindGameObjectWithTag("Zombie").GetComponent<Zombie>();
		Until(() => PlayManager.HP < 100);
		// within one frame's walk (3.5 units/s) inside the reach
		Assert.InRange(z.distanse, 3.4f, 3.5f);
		Assert.Equal(95, PlayManager.HP);
		World.Frames(1);
		Assert.Equal("HP : 95", Play.HpText.text);
		Assert.Equal(1, Play.audio.timesPlayed);
		// The +1 adds the frame that Until does not count, the one whose check succeeds.
		int gap = Until(() => PlayManager.HP < 95) + 1;
		// 2.4 s counted down, then the frame that hits
		Assert.InRange(gap * World.Frame, 2.4f, 2.45f);
		// The zombie has kept walking, from about 3.45 to about 2 units away.
		Assert.InRange(z.distanse, 1.9f, 2);
	}

	[Fact]
	public void ZombiesWalkFarAttackOnHitsAndTesKeysPlayClips()
	{
		StartLookingUp();
		Zombie one = Put(0, -1, 12), two = Put(1, 0, 12);
		Animator[] rigs = { Put(2, 1, 12).GetComponent<Animator>(), Put(3, 2, 12).GetComponent<Animator>() };
		World.Frames(2);
		Animation clips = one.animation;
		Assert.True(clips.IsPlaying("ZombieWalk1") && two.animation.IsPlaying("ZombieWalk2"));
		// The walk clip runs at 1.5 speed for kind 0, and the attack clip at 1.3 for kind 1.
		Assert.Equal(1.5f, clips["ZombieWalk1"].speed);
		Assert.Equal(1.3f, two.animation["ZombieAtt2"].speed);
		Assert.DoesNotContain(rigs, a => a.GetBool("Att"));
		World.Run(3);
		Assert.True(clips.IsPlaying("ZombieAtt1") && two.animation.IsPlaying("ZombieAtt2"));
		Assert.All(rigs, a => Assert.True(a.GetBool("Att") && !a.GetBool("Down")));
		foreach (Animator a in rigs) a.GetComponent<Zombie>().ZombieLife = 0;
		World.Frames(1);
		Assert.All(rigs, a => Assert.True(a.GetBool("Down")));
		// The A, S and D keys each start the matching clip on the first zombie within one frame.
		foreach (var (key, clip) in new[] { (KeyCode.A, "ZombieWalk"), (KeyCode.S, "ZombieDown"), (KeyCode.D, "ZombieAtt") })
		{
			Input.held.Clear();
			Input.held.Add(key);
			World.Frames(1);
			Assert.True(clips.IsPlaying(clip));
		}
		Input.held.Clear();
	}

	[Fact]
	public void KillAndTimedStagesAlternateAndLoadTheNextGameScenes()
	{
		World.Start("Zombie_GAME1");
		World.Run(3.1f);
		Advance(true, Stages.STAGE2, "Survive 40 Sec", "40.0");
		// A timed stage sets the kill counter to 1000.
		Assert.Equal(1000, Respon.ZombieSpon);
		World.Run(1.9f);
		// The mission is still shown at 1.9 s after the change and hidden by 2.1 s.
		Assert.True(Play.Mission.activeInHierarchy && Res.StageChange);
		World.Run(0.2f);
		Assert.False(Play.Mission.activeInHierarchy || Res.StageChange);
		// 40 s less the 128 frames since the change
		Assert.Equal("37.9", Play.TimerText.text);
		Advance(false, Stages.STAGE3, "Kill 20 Zombies", "20");
		Advance(true, Stages.STAGE4, "Survive 50 Sec", "50.0");
		Advance(false, Stages.STAGE5, "Kill 20 Zombies", "20");
		// Each kill stage after a timed one ends with a new game scene: GAME2 after STAGE2's timer
		// and GAME3 after STAGE4's.
		Assert.Equal(new[] { "Zombie_GAME1", "Zombie_GAME2", "Zombie_GAME3" }, World.Loaded);
	}

	[Fact]
	public void LastStagesMoveThePlayerAndEndLoadsClearAfterTenSeconds()
	{
		World.Start("Zombie_GAME3");
		PlayManager.stage = Stages.STAGE5;
		Respon.ZombieSpon = 20;
		World.Frames(1);
		Transform player = GameObject.Find("Player").transform;
		Advance(true, Stages.STAGE6, "Kill 20 Zombies", "20");
		// Entering STAGE6 and STAGE7 moves the player to that stage's marker.
		Assert.Equal(Play.Stage6Pos.position, player.position);
		Advance(true, Stages.STAGE7, "Survive 60 Sec", "60.0");
		Assert.Equal(Play.Stage7Pos.position, player.position);
		PlayManager.TimerOnScreen = 0;
		World.Frames(1);
		Assert.Equal(Stages.END, PlayManager.stage);
		// After the end, the clear scene loads between 9.9 and 10.1 s.
		World.Run(9.9f);
		Assert.Equal("Zombie_GAME3", World.Loaded.Last());
		World.Run(0.2f);
		Assert.Equal("Zombie_CLEAR", World.Loaded.Last());
	}

	[Fact]
	public void HpZeroLoadsGameOverWithTheHudHidden()
	{
		StartLookingUp();
		World.Run(3.1f);
		PlayManager p = Play;
		Assert.True(p.TimerOnGame.activeInHierarchy && p.ClipTEXT.activeInHierarchy);
		Put(0, 0, 3);
		// A zombie at 3 units hits at once for 5, which takes HP from 3 to 0 or below. The HUD
		// shows 0, the timer and clip texts are hidden, and the game-over scene loads.
		PlayManager.HP = 3;
		World.Frames(2);
		Assert.Equal("Zombie_GAMEOVER", World.Loaded.Last());
		Assert.Equal(Stages.DEATH, PlayManager.stage);
		Assert.Equal("HP : 0", p.HpText.text);
		Assert.False(p.TimerOnGame.activeInHierarchy || p.ClipTEXT.activeInHierarchy);
	}

	[Fact]
	public void SpawnPointLifeAndCoolDownFollowTheStage()
	{
		// Each row gives the stage, which spawn point group is used, the zombie life and the
		// cool-down set after a spawn. Only STAGE7 uses the third group and a 4 s cool-down.
		foreach (var (stage, points, life, cool) in new[] { (Stages.STAGE2, 1, 3, 6f), (Stages.STAGE4, 1, 4, 6f), (Stages.STAGE6, 2, 5, 6f), (Stages.STAGE7, 3, 5, 4f) })
		{
			World.Start("Zombie_GAME1");
			World.Look(0, 80);
			PlayManager.stage = stage;
			Respon.ZombieSpon = 20;
			PlayManager.TimerOnScreen = 60;
			Respon r = Res;
			NextSpawn(r);
			GameObject at = (points == 1 ? r.ResponPoint1 : points == 2 ? r.ResponPoint2 : r.ResponPoint3)[r.RandomPoint];
			Assert.Equal(at.transform.position, GameObject.FindGameObjectWithTag("Zombie").transform.position);
			Assert.Equal(life, r.Life[r.a].ZombieLife);
			Assert.Equal(cool, r.ResponCoolTime);
		}
	}

	[Fact]
	public void DeadZombiesLeaveACorpseDropByBoxDropAndGoAfterThreeSeconds()
	{
		StartLookingUp("Zombie_GAME2");
		Zombie[] z = { Put(0, -6, 12), Put(1, -2, 12), Put(2, 1, 3), Put(3, 3, 0) };
		World.Frames(1);
		(int drop, int item)[] rolls = { (9, 1), (5, 1), (10, 2), (5, 0) };
		for (int i = 0; i < 4; i++) (z[i].BoxDrop, z[i].RandomItem, z[i].ZombieLife) = (rolls[i].drop, rolls[i].item, 0);
		GameObject[] g = z.Select(x => x.gameObject).ToArray();
		World.Frames(1);
		// Four kills take the count from 15 to 11.
		Assert.Equal(11, Respon.ZombieSpon);
		// A dead zombie loses its Collider and its Zombie component in the same frame.
		Assert.All(g, x => Assert.True(x.GetComponent<Collider>() == null && x.GetComponent<Zombie>() == null));
		Assert.NotNull(GameObject.Find("Zombie_down(Clone)"));
		string[] items = { "BulletBox", "MedicBox", "M4A1" };
		for (int i = 0; i < 3; i++)
			Assert.Equal(g[i + 1].transform.position + Vector3.up * 0.5f, GameObject.Find(items[i] + "(Clone)").transform.position);
		Assert.True(g[0].animation.IsPlaying("ZombieDown") && g[1].animation.IsPlaying("ZombieDown"));
		Assert.All(g.Skip(2), x => Assert.True(x.GetComponent<Animator>().GetBool("Att") && x.GetComponent<Animator>().GetBool("Down")));
		World.Run(1.5f);
		// The down clip has finished by 1.5 s. The body still exists at 2.9 s and is gone by 3.1
		// s.
		Assert.False(g[0].animation.isPlaying);
		World.Run(1.4f);
		Assert.True(g[0] != null);
		World.Run(0.2f);
		Assert.All(g, x => Assert.True(x == null));
	}

	[Fact]
	public void EndLaysEveryZombieDownWithoutCountingKills()
	{
		StartLookingUp();
		Zombie one = Put(0, 0, 12), rig = Put(2, 2, 12);
		World.Frames(2);
		PlayManager.stage = Stages.END;
		World.Frames(1);
		// The END stage lays both zombies down, but the count stays at 15.
		Assert.Equal(15, Respon.ZombieSpon);
		Assert.True(one.GetComponent<Collider>() == null && rig.GetComponent<Collider>() == null && rig.GetComponent<Zombie>() == null);
		Assert.NotNull(GameObject.Find("Zombie_down(Clone)"));
		World.Run(1.5f);
		Assert.True(one.animation.IsPlaying("ZombieDown"));
		World.Run(1.6f);
		Assert.Null(GameObject.FindGameObjectWithTag("Zombie"));
	}

	[Fact]
	public void ZombiesLeaveAndSpawningStopsWhenTheCountReachesZero()
	{
		StartLookingUp();
		PlayManager.stage = Stages.STAGE2;
		PlayManager.TimerOnScreen = 40;
		Zombie z = Put(0, 0, 12);
		World.Frames(1);
		Respon.ZombieSpon = 0;
		World.Frames(1);
		// When the count reaches 0, a live zombie is removed within one frame and leaves no
		// corpse. The cool-down then runs to zero or below without being reset, so no new spawn
		// starts.
		Assert.True(z.gameObject == null);
		Assert.Null(GameObject.Find("Zombie_down(Clone)"));
		World.Run(4);
		Assert.True(Res.ResponCoolTime <= 0);
	}
}
