using UnityEngine;
using Xunit;

// The engine's state is one scene for the whole process, so the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Every test starts on an empty scene.</summary>
public abstract class SceneTest
{
	protected SceneTest () => Engine.Reset ();
}

public class LevelTests : SceneTest
{
	[Fact]
	public void TheShotTurnsTheDeerOnThePlayerAndItsAttackFailsTheMission ()
	{
		var level = HuntingLevel.Build ();
		Engine.Run (1);
		float before = Vector3.Distance (level.deer.transform.position, level.player.transform.position);

		Input.Click ();
		Engine.Run (1);
		Assert.True (FPSInputController.isShoot);
		Assert.True (Vector3.Distance (level.deer.transform.position, level.player.transform.position) < before - 5);

		Engine.Run (8);
		Assert.True (level.deer.GetComponent<Animation> ().IsPlaying ("hornAttack1"));
		Assert.True (level.failedDialog.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.False (level.player.GetComponent<FPSInputController> ().enabled);
	}
}
