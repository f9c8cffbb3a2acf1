/*
 * Shows player health as a row of icon transforms, and each HealthReduce call hides one icon,
 * counting down from index 8. At 0 it shows the failure dialog, disables input, destroys every
 * Enemy-tagged object and freezes time. While failed, Update raycasts mouse clicks from Cam
 * against the three dialog buttons to load scene 2, reload, or go to scene 0, setting timeScale
 * back to 1 first.
 */
using UnityEngine;

public class PlayerHealthScript : MonoBehaviour
{
	public Transform[] playerhealth;
	float playerHealthCounter;
	GameObject [] Enemies;
	bool isFailedGame;
	bool  isDestroy;
	public GameObject dia_missionFailed;
	public GameObject spnr;
	public Camera Cam;
	RaycastHit hit;
	public AudioClip buttonClick;
	public GameObject button_level;
	public GameObject button_rest;
	public GameObject button_main;
	public static bool isGameOver;
	public static bool isGamecomplete;
	
	/// <summary>
	/// playerhealth needs at least nine entries. The ninth call hides index 0 and ends the game.
	/// </summary>
	int i = 8;

	// Use this for initialization
	void Start ()
	{
		isGamecomplete=false;
		isGameOver = false;
	}

	// Update is called once per frame
	void Update ()
	{
		// Refreshed every frame, so HealthReduce destroys the enemies found at the last Update.
		Enemies = GameObject.FindGameObjectsWithTag("Enemy");
		if(isFailedGame==true)
		{
			Ray ray = Cam.ScreenPointToRay (Input.mousePosition);
			
			if(Input.GetMouseButtonDown(0))
			{
				if (Physics.Raycast (ray, out hit)) 
				{				
					GetComponent<AudioSource>().PlayOneShot(buttonClick);
					
					if (hit.collider.gameObject == button_level) 
					{
						Time.timeScale=1;
						Application.LoadLevel(2);
					}
					if (hit.collider.gameObject == button_rest) 
					{
						Time.timeScale=1;
						Application.LoadLevel(Application.loadedLevel);
					}
					if (hit.collider.gameObject == button_main) 
					{
						Time.timeScale=1;
						Application.LoadLevel(0);
					}
				}
			}
		}
	}

	public void HealthReduce ()
	{
		if (i == 0) {
			dia_missionFailed.SetActive(true);
			button_level.SetActive(true);
			button_rest.SetActive(true);
			button_main.SetActive(true);
			isGameOver = true;
			gameObject.GetComponent<FPSInputController>().enabled=false;
			spnr.SetActive(false);
			if(isDestroy==false)
			{
				foreach(GameObject enemy in Enemies)
				{
					Destroy(enemy);
				}
			}
						
			isFailedGame=true;
			Time.timeScale=0;
		}
		playerhealth [i].gameObject.SetActive(false);
		// Once failed, i stays at 0, so later calls repeat the failure branch instead of going
		// below zero.
		if(isFailedGame==false)
		{ i--;
		  
						}
			

	}


}
