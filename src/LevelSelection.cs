/*
 * Unlocks level buttons from the saved LevelOpens count, then loads a scene when a collider under
 * the mouse is clicked.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{

	public BoxCollider[] levelsColliders;
	public SpriteRenderer[] levelLocks;
	public GameObject buttonBack;
	public GameObject loadingScreen;
	public GameObject buttonClicked;
	
	RaycastHit hit;
	int levelOpens;


	void Awake ()
	{
	}

	// Use this for initialization
	void Start ()
	{

		levelOpens = PlayerPrefs.GetInt ("LevelOpens");
		Debug.Log (levelOpens.ToString ());
		// An unset key reads as 0, so the first level is always open. A saved 3 enables colliders
		// 0 to 2 and hides their locks.
		if (PlayerPrefs.GetInt ("LevelOpens") == 0) {
			levelOpens = 1;
				}
		for (int i = 0; i < levelOpens; i++) {
			levelsColliders [i].enabled = true;
			levelLocks [i].enabled = false;
		}

	}

	// Update is called once per frame
	void Update ()
	{
	
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (ray, out hit)) {
			if (Input.GetMouseButtonDown (0)) {
				loadingScreen.SetActive (true);

				// The back button loads the previous build index. Any other collider's name is
				// used as the scene name.
				if (hit.collider.gameObject == buttonBack) {
					Application.LoadLevel (Application.loadedLevel - 1);
				} else { 
					Application.LoadLevel (hit.collider.name);
				}

			}
		}
	}
}
