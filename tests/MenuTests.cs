/*
 * Tests the menu components by building bare GameObjects, filling in their public fields, and
 * running the test engine with Engine.Frame before checking what changed in PlayerPrefs,
 * Application, AudioListener or object active flags. Each test gets an empty scene from SceneTest,
 * so all objects are rebuilt per test. The animal test shows that the animal chosen with
 * ButtonsSelections is still picked by AnimalSelection after a level load, but not after
 * PlayerPrefs is cleared.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void TheMainMenuShowsTheBestHuntAndItsButtonsWork ()
	{
		PlayerPrefs.SetInt ("Best", 7);
		Application.loadedLevel = 1;
		var menu = new GameObject ("Menu").AddComponent<MainMenuButtons> ();
		menu.bestHunt = new GameObject ("Best").AddComponent<TextMesh> ();
		// One frame lets the menu copy the stored best score into its text.
		Engine.Frame ();
		Assert.Equal ("7", menu.bestHunt.text);

		menu.RateButton ();
		Assert.StartsWith ("market://details", Application.openedURL);
		menu.MoreButton ();
		Assert.StartsWith ("market://search", Application.openedURL);
		// SoundButton toggles the pause, so two presses return to unpaused.
		menu.SoundButton ();
		Assert.True (AudioListener.pause);
		menu.SoundButton ();
		Assert.False (AudioListener.pause);
		// The Escape press is only seen during the following frame.
		Input.Press (KeyCode.Escape);
		Engine.Frame ();
		Assert.True (Application.quit);
		menu.PlayButton ();
		Assert.Equal (2, Application.loadedLevel);
	}

	/// <summary>
	/// Fixed order Deer, Bear, Wolf, Boar, so index i of Shown always means the same animal.
	/// </summary>
	static GameObject[] Animals (bool active) =>
		new[] { "Deer", "Bear", "Wolf", "Boar" }.Select (name => { var a = new GameObject (name); a.SetActive (active); return a; }).ToArray ();

	static bool[] Shown (GameObject[] animals) => animals.Select (a => a.activeSelf).ToArray ();

	[Fact]
	public void TheArrowsWrapShowOneAnimalAndTheChoiceCarriesIntoTheLevel ()
	{
		var animals = Animals (false);
		var selection = new GameObject ("Selection").AddComponent<ButtonsSelections> ();
		selection.selectAnimal = animals;
		Engine.Frame ();
		// Left from the first animal wraps to the last, Boar; two Rights then go Boar, Deer, Bear,
		// index 1.
		selection.LeftArrow ();
		Engine.Frame ();
		Assert.Equal (new[] { false, false, false, true }, Shown (animals));
		selection.RightArrow ();
		selection.RightArrow ();
		Engine.Frame ();
		Assert.Equal (new[] { false, true, false, false }, Shown (animals));

		Application.LoadLevel ("Hunt");
		// All animals start active, so the component must hide every one but the chosen Bear.
		var hunted = Animals (true);
		new GameObject ("Level").AddComponent<AnimalSelection> ().HuntingAnimal = hunted;
		Engine.Frame ();
		Assert.Equal (new[] { false, true, false, false }, Shown (hunted));

		// With no stored choice, the level falls back to the first animal.
		PlayerPrefs.DeleteAll ();
		hunted = Animals (true);
		new GameObject ("Level").AddComponent<AnimalSelection> ().HuntingAnimal = hunted;
		Engine.Frame ();
		Assert.Equal (new[] { true, false, false, false }, Shown (hunted));
	}

	/// <summary>Three locked level buttons and a back button, 5 ahead of the camera; x is the screen x.</summary>
	static LevelSelection LevelScreen ()
	{
		new GameObject ("Camera").AddComponent<Camera> ();
		var selection = new GameObject ("LevelSelection").AddComponent<LevelSelection> ();
		selection.levelsColliders = Enumerable.Range (1, 3).Select (i => Box ("Level" + i, i * 2)).ToArray ();
		selection.levelLocks = selection.levelsColliders.Select (c => c.gameObject.AddComponent<SpriteRenderer> ()).ToArray ();
		foreach (var c in selection.levelsColliders)
			c.enabled = false;
		selection.buttonBack = Box ("Back", -2).gameObject;
		selection.loadingScreen = new GameObject ("Loading");
		selection.loadingScreen.SetActive (false);
		Engine.Frame ();
		return selection;
	}

	static BoxCollider Box (string name, float x)
	{
		var box = new GameObject (name).AddComponent<BoxCollider> ();
		box.transform.position = new Vector3 (x, 0, 5);
		return box;
	}

	static void ClickAt (float x)
	{
		Input.mousePosition = new Vector3 (x, 0, 0);
		Input.Click ();
		Engine.Frame ();
	}

	[Fact]
	public void UnlockedLevelsLoadByNameAndBackLoadsTheLevelBefore ()
	{
		// Two opened levels enable colliders 1 and 2 and show the lock only on level 3.
		PlayerPrefs.SetInt ("LevelOpens", 2);
		Application.loadedLevel = 3;
		var selection = LevelScreen ();
		Assert.Equal (new[] { true, true, false }, selection.levelsColliders.Select (c => c.enabled));
		Assert.Equal (new[] { false, false, true }, selection.levelLocks.Select (l => l.enabled));
		// x 6 hits Level3, whose collider stays disabled, so nothing loads.
		ClickAt (6);
		Assert.Null (Application.loadedLevelName);
		ClickAt (4);
		Assert.True (selection.loadingScreen.activeSelf);
		Assert.Equal ("Level2", Application.loadedLevelName);

		PlayerPrefs.DeleteAll ();
		selection = LevelScreen ();
		Assert.Equal (new[] { true, false, false }, selection.levelsColliders.Select (c => c.enabled));
		// Back sits at x -2; loadedLevel was set to 3 above and Back ends on level 2.
		ClickAt (-2);
		Assert.Equal (2, Application.loadedLevel);
	}
}
