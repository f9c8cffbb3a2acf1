/*
 * Builds the objects and components of one hunting level in the stub engine's single scene, wires
 * their public fields to each other, and returns them as fields so the host and the tests can act
 * on them and inspect them. Build does all the work in one call. Child parents an object, Hidden
 * makes an inactive one, and Button makes an inactive box-collider target that a screen ray can
 * reach. Nothing runs until the engine's next Frame, which wakes and starts the new behaviours.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// One hunting level as its scene would hold it, built from the game's own classes.
/// </summary>
public class HuntingLevel
{
	public GameObject camera, player, gunView, fake, deer, pauseDialog, failedDialog, wonDialog, missionFailed;
	public GameObject buttonLevel, buttonRestart, buttonMain;
	public PlayerHealthScript health;
	public GamePlayButtons buttons;

	public static HuntingLevel Build ()
	{
		var level = new HuntingLevel ();
		level.camera = new GameObject ("Main Camera");
		level.camera.AddComponent<Camera> ();
		level.camera.transform.position = new Vector3 (0, 1, 0);

		// The constructor has already put the object in the scene, so setting the tag in the
		// initializer is enough for tag searches to find it.
		level.player = new GameObject ("Player") { tag = "Player" };
		level.player.AddComponent<FPSInputController> ();
		level.player.AddComponent<AudioSource> ();
		level.health = level.player.AddComponent<PlayerHealthScript> ();
		var fpsMain = Child ("FPSmain", level.player);
		level.gunView = Child ("GunView", fpsMain);
		level.gunView.AddComponent<Gun> ();
		level.health.Cam = level.camera.GetComponent<Camera> ();
		// Range (1, 9) yields nine values, 1 to 9, so the icons are Health1 to Health9, each at
		// the scene root.
		level.health.playerhealth = Enumerable.Range (1, 9).Select (i => new GameObject ("Health" + i).transform).ToArray ();
		// Each chained assignment stores one object in both the component's field and the level's
		// field, so a change the game makes is what the tests read back.
		level.health.dia_missionFailed = level.missionFailed = Hidden ("MissionFailed");
		level.health.spnr = new GameObject ("Spinner");
		// The failed screen's buttons stand side by side in front of the camera.
		level.health.button_rest = level.buttonRestart = Button ("ButtonRestart", -2);
		level.health.button_level = level.buttonLevel = Button ("ButtonLevel", 0);
		level.health.button_main = level.buttonMain = Button ("ButtonMain", 2);

		// An object tagged fake at (30, 0, 60), off to the side of and beyond the deer at (0, 0,
		// 40).
		level.fake = new GameObject ("Fake") { tag = "fake" };
		level.fake.transform.position = new Vector3 (30, 0, 60);

		level.deer = new GameObject ("Deer") { tag = "Enemy" };
		level.deer.transform.position = new Vector3 (0, 0, 40);
		level.deer.AddComponent<Animation> ();
		level.deer.AddComponent<Rigidbody> ();
		var deerAI = level.deer.AddComponent<EnemyAI2> ();
		deerAI.moveSpeed = 4;
		deerAI.rotationSpeed = 5;
		deerAI.maxdistance = 3;

		var ui = new GameObject ("GamePlayButtons");
		level.buttons = ui.AddComponent<GamePlayButtons> ();
		level.buttons.bgBackground = new GameObject ("Background");
		level.buttons.pause = new GameObject ("ButtonPause");
		level.buttons.restart = new GameObject ("ButtonRestart");
		level.buttons.main = new GameObject ("ButtonMain");
		level.buttons.resume = new GameObject ("ButtonResume");
		level.buttons.next = new GameObject ("ButtonNext");
		level.buttons.scoreBg = new GameObject ("Score");
		level.buttons.timerBg = new GameObject ("Timer");
		level.buttons.pauseDialog = level.pauseDialog = Hidden ("PauseDialog");
		level.buttons.gameFaileDialog = level.failedDialog = Hidden ("FailedDialog");
		level.buttons.gameWonDialog = level.wonDialog = Hidden ("WonDialog");

		// This object is kept in no field and runs only through the frame loop once frames start.
		new GameObject ("GamePlay").AddComponent<GamePlayScript> ();
		return level;
	}

	static GameObject Child (string name, GameObject parent)
	{
		var child = new GameObject (name);
		// In the stub a parent only links the hierarchy: the child goes inactive with it, a slash
		// path can find it, and it is destroyed with the parent. Positions are not made relative
		// to the parent.
		child.transform.parent = parent.transform;
		return child;
	}

	static GameObject Hidden (string name)
	{
		var hidden = new GameObject (name);
		// While inactive, the frame loop skips the object's behaviours and the name and tag
		// searches skip the object, until something calls SetActive (true).
		hidden.SetActive (false);
		return hidden;
	}

	static GameObject Button (string name, float x)
	{
		// Starts hidden like the dialogs, and BoxCollider.all looks only at active objects, so no
		// ray can hit the button until it is shown.
		var button = Hidden (name);
		button.AddComponent<BoxCollider> ();
		// With the camera at (0, 1, 0) looking along +z, the stub's screen ray for a point (x, 0)
		// starts at (x, 1, 0) and enters this unit box at z 5. Buttons 2 apart never share a ray.
		button.transform.position = new Vector3 (x, 1, 5);
		return button;
	}
}
