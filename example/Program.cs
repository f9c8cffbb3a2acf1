/*
 * Plays one hunting level on scripted input and prints each stage. Frames run through the stub
 * Engine, with a click, an Escape press and a resume in between, then single frames until the
 * failed dialog shows or 1200 have passed.
 */
using System;
using UnityEngine;

// The host's part: builds one hunting level and plays it on scripted input, printing what happens.
static class Program
{
	static HuntingLevel level;

	static void Main ()
	{
		level = HuntingLevel.Build ();
		Engine.Run (1);
		Say ("The deer walks to its decoy");

		// Frame clears input at its end, so the click counts for one frame only.
		Input.Click ();
		Engine.Frame ();
		Engine.Run (1);
		Say ("The player fires; the deer turns and charges");

		Input.Press (KeyCode.Escape);
		Engine.Frame ();
		Engine.Run (1);
		Say ("Escape pauses the game (pause dialog " + level.pauseDialog.activeSelf + ", time scale " + Time.timeScale + ")");

		level.buttons.ButtonResume ();
		Say ("Resume goes on (pause dialog " + level.pauseDialog.activeSelf + ", time scale " + Time.timeScale + ")");

		// At time scale 1, 1200 frames cap the wait at 20 seconds.
		for (int frame = 0; frame < 1200 && !level.failedDialog.activeSelf; frame++)
			Engine.Frame ();
		Say ("The deer attacks (" + (level.deer.GetComponent<Animation> ().IsPlaying ("hornAttack1") ? "hornAttack1" : "no attack")
			+ "); failed dialog " + level.failedDialog.activeSelf);
	}

	static void Say (string what)
	{
		float distance = Vector3.Distance (level.deer.transform.position, level.player.transform.position);
		Console.WriteLine ($"== {what}; the deer at {level.deer.transform.position}, {distance:0.0} from the player");
	}
}
