/*
 * Checks the small src behaviours one at a time in the stub engine. Each test places a few objects
 * with At, adds the behaviour, advances frames, and asserts on position, facing, animation,
 * activity or console output. Timing follows the stub's fixed 60 frames a second, so Engine.Run
 * (1) is one second of movement at time scale 1.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BehaviourTests : SceneTest
{
	/// <summary>
	/// Objects stand on the ground plane at y 0, so distances and headings involve only x and z.
	/// </summary>
	static GameObject At (string name, float x, float z)
	{
		var o = new GameObject (name);
		o.transform.position = new Vector3 (x, 0, z);
		return o;
	}

	/// <summary>A wide box across the z axis, ahead of whatever walks along it.</summary>
	static void Wall (float z) => At ("Wall", 0, z).AddComponent<BoxCollider> ().size = new Vector3 (40, 4, 2);

	[Fact]
	public void EnemyAIWalksToThePlayerTurnsFromABoxAndAttacksWithin8 ()
	{
		At ("Player", 0, 0).tag = "Player";
		var enemy = At ("Deer", 0, 50);
		// Looking along -z, the deer faces the player at the origin.
		enemy.transform.rotation = Quaternion.LookRotation (new Vector3 (0, 0, -1));
		enemy.AddComponent<Animation> ();
		enemy.AddComponent<Rigidbody> ();
		var ai = enemy.AddComponent<EnemyAI> ();
		ai.speed = 5;
		ai.bloodSprite = new GameObject ("Blood");
		Engine.Run (1);
		// At speed 5 for 60 frames of 1/60 second, the deer goes from z 50 to about 45.
		Assert.InRange (enemy.transform.position.z, 44.9f, 45.1f);
		Assert.True (enemy.GetComponent<Animation> ().IsPlaying ("walk"));
		Assert.False (ai.bloodSprite.activeSelf);

		// A 40-wide wall at z 20 lies across the path, and a turn shows as forward gaining an x
		// part above 0.3.
		Wall (20);
		Engine.Run (1);
		Assert.True (Math.Abs (enemy.transform.forward.x) > 0.3f);

		// At z 6 the deer is 6 from the player, inside 8, and the asserts expect it to hold its
		// place, play hornAttack1 and show blood.
		enemy.transform.position = new Vector3 (0, 0, 6);
		Engine.Run (1);
		Assert.Equal (6, enemy.transform.position.z, 2);
		Assert.True (enemy.GetComponent<Animation> ().IsPlaying ("hornAttack1"));
		Assert.True (ai.bloodSprite.activeSelf);
	}

	[Fact]
	public void InteligentEnemyWalksToItsTargetAndABoxAcrossItsPathTurnsIt ()
	{
		var enemy = At ("Enemy", 0, 0);
		enemy.AddComponent<Animation> ();
		enemy.AddComponent<InteligentEnemy> ().target = At ("Target", 0, 100);
		Engine.Run (1);
		// The test expects about 10 units of travel in one second, with the heading still straight
		// along +z to three places.
		Assert.InRange (enemy.transform.position.z, 9.9f, 10.1f);
		Assert.Equal (0, enemy.transform.forward.x, 3);

		Wall (60);
		Engine.Run (1);
		Assert.True (Math.Abs (enemy.transform.forward.x) > 0.3f);
	}

	[Fact]
	public void InteligentEnemyTurnsLeftFromABoxThatOnlyItsRightFeelerHits ()
	{
		var enemy = At ("Enemy", 0, 0);
		enemy.AddComponent<Animation> ();
		enemy.AddComponent<InteligentEnemy> ().target = At ("Target", 0, 100);
		// The 4-wide rock at x 8 spans x 6 to 10, clear of the straight path along x 0, so only a
		// feeler angled right (+x) can meet it. The expected turn is toward -x.
		At ("Rock", 8, 40).AddComponent<BoxCollider> ().size = new Vector3 (4, 4, 2);
		Engine.Run (1);
		Assert.True (enemy.transform.forward.x < 0);
	}

	[Fact]
	public void RandomSpawnerPutsOneOfItsEnemiesAtItsPositionAfter5To15Seconds ()
	{
		var spawner = At ("Spawner", 5, 5).AddComponent<RandomSpawner> ();
		spawner.enemies = new[] { At ("Wolf", 100, 0), At ("Bear", 100, 0) };
		foreach (var enemy in spawner.enemies)
			enemy.tag = "Enemy";
		// The (Clone) suffix added by the stub's Instantiate tells spawned copies from the two
		// originals at x 100.
		GameObject[] Spawned () => GameObject.FindGameObjectsWithTag ("Enemy").Where (e => e.name.EndsWith ("(Clone)")).ToArray ();
		// 4.9 seconds is short of the earliest spawn, and 4.9 + 10.2 = 15.1 passes the latest.
		Engine.Run (4.9f);
		Assert.Empty (Spawned ());
		Engine.Run (10.2f);
		Assert.NotEmpty (Spawned ());
		Assert.All (Spawned (), e => Assert.Equal (0, Vector3.Distance (e.transform.position, new Vector3 (5, 0, 5)), 3));
		Assert.All (Spawned (), e => Assert.Contains (e.name, new[] { "Wolf(Clone)", "Bear(Clone)" }));
	}

	[Fact]
	public void RandomPosReachesPointBIn3SecondsAndIsBackIn6 ()
	{
		var mover = At ("Mover", 0, 0);
		mover.AddComponent<RandomPos> ().pointB = new Vector3 (6, 0, 0);
		Engine.Run (3);
		Assert.Equal (6, mover.transform.position.x, 1);
		Engine.Run (3);
		Assert.Equal (0, mover.transform.position.x, 1);
	}

	[Fact]
	public void RotTurnsHalfADegreeAFrameAndAMovesItOntoTarget2 ()
	{
		var rot = At ("Rot", 0, 0).AddComponent<Rot> ();
		rot.target2 = At ("Target2", 4, 7);
		Engine.Frames (10);
		// Ten frames at half a degree turn 5 degrees, so forward.x should be -sin 5°, about
		// -0.087, a turn toward -x.
		Assert.Equal (-Math.Sin (5 * Math.PI / 180), rot.transform.forward.x, 4);
		Input.Press (KeyCode.A);
		Engine.Frame ();
		Assert.Equal (0, Vector3.Distance (rot.transform.position, rot.target2.transform.position));
	}

	[Fact]
	public void ForeverKeepsTheFirstAcrossLevelLoadsAndDestroysLaterCopies ()
	{
		var first = new GameObject ("Music").AddComponent<Forever> ();
		// This frame wakes and starts the first copy before the load, and the test expects it to
		// survive that load.
		Engine.Frame ();
		Application.LoadLevel (1);
		var second = new GameObject ("Music").AddComponent<Forever> ();
		Engine.Frame ();
		Assert.True (first);
		Assert.False (second);
	}

	[Fact]
	public void GetAllAnimationsListsTheClipsAndReturnCrossFadesTheFifth ()
	{
		var player = new GameObject ("Player");
		var animation = player.AddComponent<Animation> ();
		var clips = new[] { "idle", "walk", "run", "jump", "shoot", "die" };
		foreach (var clip in clips)
			animation.AddClip (clip);
		var all = player.AddComponent<GetAllAnimations> ();
		all.goPlayer = player;
		// After one frame, animationsAll is expected to list the six clip names in the order they
		// were added.
		Engine.Frame ();
		Assert.Equal (clips, all.animationsAll);
		// "return" is the same lowercase name that a KeyCode.Return press would give, and shoot is
		// the fifth clip.
		Input.Press ("return");
		Engine.Frame ();
		Assert.True (animation.IsPlaying ("shoot"));
	}

	[Fact]
	public void ErrorLogPutsTheMessageBehindARedErrorLabel ()
	{
		var output = new StringWriter ();
		var console = Console.Out;
		// Console output goes to a StringWriter so whatever ErrorLog writes can be read, and the
		// old writer is put back before the assert.
		Console.SetOut (output);
		DebugUti.ErrorLog ("no gun");
		Console.SetOut (console);
		Assert.Equal ("<color=red> Error: </color>no gun", output.ToString ().Trim ());
	}
}
