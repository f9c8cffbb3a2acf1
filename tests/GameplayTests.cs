/*
 * Drives the assembled hunting level through pause and resume, the level buttons, the end-of-round
 * dialogs, the round timer, health loss and the failed screen, and runs three animal behaviours
 * inside it. State shared through statics, such as Time.timeScale, GamePlayButtons.isGamePaused
 * and GamePlayScript.IsgameOver, carries across frames. Most tests therefore build a fresh level
 * and set values such as Application.loadedLevel before the first frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : SceneTest
{
	[Fact]
	public void EscapePausesBehindTheDialogAndTheButtonsResumeOrLoad ()
	{
		var level = HuntingLevel.Build ();
		// 20 is Gun's zoom view, so the pause can be seen restoring the normal 60.
		level.camera.GetComponent<Camera> ().fieldOfView = 20;
		// From level 5, restart is expected to reload "5" and next to give 6. From 12, next gives
		// 0.
		Application.loadedLevel = 5;
		// The first frame wakes and starts the level's behaviours, and the Escape press then lasts
		// one frame.
		Engine.Frame ();
		Input.Press (KeyCode.Escape);
		Engine.Frame ();
		Assert.True (level.pauseDialog.activeSelf);
		Assert.True (GamePlayButtons.isGamePaused);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (60, level.camera.GetComponent<Camera> ().fieldOfView);

		level.buttons.ButtonResume ();
		Assert.False (level.pauseDialog.activeSelf);
		Assert.False (GamePlayButtons.isGamePaused);
		Assert.Equal (1, Time.timeScale);
		Assert.True (level.player.GetComponent<FPSInputController> ().enabled);

		// Either LoadLevel form leaves the name "5" in the stub, since the int form stores the
		// index as text. The load also destroys the level's objects at once, yet calls on the held
		// component still run.
		level.buttons.ButtonRestart ();
		Assert.Equal ("5", Application.loadedLevelName);
		level.buttons.ButtonNext ();
		Assert.Equal (6, Application.loadedLevel);
		Application.loadedLevel = 12;
		level.buttons.ButtonNext ();
		Assert.Equal (0, Application.loadedLevel);
		Application.loadedLevel = 5;
		level.buttons.ButtonMain ();
		Assert.Equal (0, Application.loadedLevel);
	}

	[Theory]
	[InlineData (1)]
	[InlineData (2)]
	public void ShowDialogBringsUpTheFailedOrWonDialogWithInputOff (int dialog)
	{
		var level = HuntingLevel.Build ();
		Engine.Frame ();
		// The asserts come after the next frame, so the new value is picked up there: 1 expects
		// the failed dialog and 2 the won one.
		level.buttons.showDialog = dialog;
		Engine.Frame ();
		Assert.Equal (dialog == 1, level.failedDialog.activeSelf);
		Assert.Equal (dialog == 2, level.wonDialog.activeSelf);
		Assert.False (level.player.GetComponent<FPSInputController> ().enabled);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void TheRoundIsOverAfterTwelveSeconds ()
	{
		// Set true first, so reading false after 11.9 seconds shows the round's start cleared it.
		GamePlayScript.IsgameOver = true;
		new GameObject ("GamePlay").AddComponent<GamePlayScript> ();
		// 11.9 and then 0.2 more seconds, 714 and 726 frames in all, straddle the twelve-second
		// end.
		Engine.Run (11.9f);
		Assert.False (GamePlayScript.IsgameOver);
		Engine.Run (0.2f);
		Assert.True (GamePlayScript.IsgameOver);
	}

	/// <summary>
	/// Counts switched-off health icons. The asserts expect one more for each hit taken.
	/// </summary>
	static int Hidden (HuntingLevel level) => level.health.playerhealth.Count (icon => !icon.gameObject.activeSelf);

	/// <summary>Nine hits fail the mission; then a click on the button at screen x.</summary>
	[Theory]
	[InlineData (-2, "4")]
	[InlineData (0, "2")]
	[InlineData (2, "0")]
	public void NineHitsFailTheMissionAndTheFailedScreenButtonsLoad (float x, string loaded)
	{
		var level = HuntingLevel.Build ();
		// The failed-screen buttons are checked against level 4: restart is expected to give "4",
		// the middle button "2" and main "0".
		Application.loadedLevel = 4;
		Engine.Frame ();
		for (int hit = 0; hit < 8; hit++)
			level.health.HealthReduce ();
		Assert.False (level.missionFailed.activeSelf);
		level.health.HealthReduce ();
		Assert.Equal (9, Hidden (level));
		Assert.True (level.missionFailed.activeSelf);
		// Failure is expected to destroy the deer, and the bool conversion of Object is false for
		// a destroyed object.
		Assert.False (level.deer);
		Assert.False (level.player.GetComponent<FPSInputController> ().enabled);
		Assert.Equal (0, Time.timeScale);

		// With the camera at (0, 1, 0), screen x of -2, 0 or 2 aims the stub's ray at the button
		// placed at that x, which must by now be shown to be hit.
		Input.mousePosition = new Vector3 (x, 0, 0);
		Input.Click ();
		Engine.Frame ();
		Assert.Equal (loaded, Application.loadedLevelName);
		// A load from the failed screen is expected to set time scale back to 1.
		Assert.Equal (1, Time.timeScale);
	}

	/// <summary>The hunting level without its deer, with an animal at z straight ahead of the player.</summary>
	static (HuntingLevel, GameObject) LevelWith (string animal, float z)
	{
		var level = HuntingLevel.Build ();
		// The stub destroys the built deer at once, so it neither runs nor is found as Enemy.
		Object.Destroy (level.deer);
		// Tagged Enemy and given the Animation and AudioSource that the asserts read back.
		var enemy = new GameObject (animal) { tag = "Enemy" };
		enemy.transform.position = new Vector3 (0, 0, z);
		enemy.AddComponent<Animation> ();
		enemy.AddComponent<AudioSource> ();
		return (level, enemy);
	}

	static Enemy2 AddEnemy2 (GameObject bear)
	{
		var enemy = bear.AddComponent<Enemy2> ();
		enemy.Myself = bear.transform;
		enemy.animationPlay = "walk";
		enemy.farDist = 10;
		enemy.target2 = new GameObject ("Target2").transform;
		// Target2 at z 60 lies beyond a bear at 30, so running there shows as z growing past 33.
		enemy.target2.position = new Vector3 (0, 0, 60);
		return enemy;
	}

	[Fact]
	public void Enemy2StaysOnTheGroundAndNearThePlayerHurtsItOncePerThreeSeconds ()
	{
		var (level, bear) = LevelWith ("Bear", 6);
		// Lifted to y 3 above a ground box, tagged scene, whose top is at y 0 (centre -0.5, height
		// 1). Landing shows as y below 0.01.
		bear.transform.position = new Vector3 (0, 3, 6);
		var ground = new GameObject ("Ground") { tag = "scene" }.AddComponent<BoxCollider> ();
		ground.size = new Vector3 (500, 1, 500);
		ground.transform.position = new Vector3 (0, -0.5f, 0);
		AddEnemy2 (bear);
		// One frame at distance 6 is expected to bring a claw attack, its sound, and one lost
		// icon.
		Engine.Frame ();
		Assert.True (bear.transform.position.y < 0.01f);
		Assert.True (bear.GetComponent<Animation> ().IsPlaying ("2LegsClawsAttackR"));
		Assert.True (bear.GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (1, Hidden (level));
		Engine.Run (2.9f);
		Assert.Equal (1, Hidden (level));
		Engine.Run (0.2f);
		Assert.Equal (2, Hidden (level));
	}

	[Fact]
	public void Enemy2RunsToTarget2WhenThePlayerFiresFarOff ()
	{
		var (level, bear) = LevelWith ("Bear", 30);
		AddEnemy2 (bear);
		Engine.Frame ();
		Assert.True (bear.GetComponent<Animation> ().IsPlaying ("walk"));
		// The click lasts one frame and sets FPSInputController.isShoot. The bear, 30 away, is
		// expected to answer by running, not by attacking.
		Input.Click ();
		Engine.Run (1);
		Assert.True (bear.transform.position.z > 33);
		Assert.True (bear.GetComponent<Animation> ().IsPlaying ("run"));
		Assert.Equal (0, Hidden (level));
	}

	[Fact]
	public void ZombiesWanderChaseAttackStandStillWhilePausedWanderAfterGameOverAndTurnFromBumps ()
	{
		var (level, zombie) = LevelWith ("Zombie", 60);
		// With a CharacterController, the stub's SimpleMove can report bumps into boxes through
		// OnControllerColliderHit.
		zombie.AddComponent<CharacterController> ();
		var enemy = zombie.AddComponent<EnemyEnhance> ();
		enemy.Myself = zombie.transform;
		var animation = zombie.GetComponent<Animation> ();
		float Distance () => Vector3.Distance (zombie.transform.position, level.player.transform.position);
		Engine.Frame ();
		var start = zombie.transform.position;
		Engine.Run (1);
		// 60 from the player it only wanders, 0.8 to 1 unit in a second, against the 4 to 5.5
		// units it covers while chasing below.
		Assert.InRange (Vector3.Distance (zombie.transform.position, start), 0.8f, 1);
		Assert.True (animation.IsPlaying ("walk"));

		zombie.transform.position = new Vector3 (0, 0, 30);
		Engine.Run (1);
		Assert.InRange (Distance (), 24.5f, 26);
		Assert.True (animation.IsPlaying ("run"));

		// At 3 it attacks. One icon goes at once and the next after 1.4 to 1.6 seconds more, so
		// attacks repeat about that far apart.
		zombie.transform.position = new Vector3 (0, 0, 3);
		Engine.Frame ();
		Assert.True (animation.IsPlaying ("hornAttack1"));
		Assert.Equal (1, Hidden (level));
		Engine.Run (1.4f);
		Assert.Equal (1, Hidden (level));
		Engine.Run (0.2f);
		Assert.Equal (2, Hidden (level));

		Input.Press (KeyCode.Escape);
		Engine.Frame ();
		// With time running, only the pause flag holds the zombie.
		Time.timeScale = 1;
		Engine.Run (2);
		Assert.Equal (2, Hidden (level));
		Assert.Equal (3, Distance (), 2);

		level.buttons.ButtonResume ();
		// With game over set, the zombie at 20 is expected to wander rather than chase, staying 19
		// to 21 away.
		GamePlayScript.IsgameOver = true;
		zombie.transform.position = new Vector3 (0, 0, 20);
		Engine.Run (1);
		Assert.True (animation.IsPlaying ("walk"));
		Assert.InRange (Distance (), 19, 21);

		var rock = new GameObject ("Rock").AddComponent<BoxCollider> ();
		rock.size = new Vector3 (4, 4, 4);
		// The box is centred on the zombie, so a SimpleMove this frame ends inside it and the stub
		// reports the bump, after which Detect is expected to be true.
		rock.transform.position = zombie.transform.position;
		Engine.Frame ();
		Assert.True (enemy.Detect);
	}
}
