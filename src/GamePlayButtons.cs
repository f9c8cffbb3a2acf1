/*
 * Drives the in-game pause, fail and win dialogs and the scene changes made from them. Update
 * opens the pause dialog on Escape and, every frame, shows the fail or win dialog according to
 * showDialog. Pausing and both dialogs follow the same pattern: they disable player input, hide
 * the gun view, un-zoom the gun once and set Time.timeScale to 0. Each button handler sets
 * timeScale back to 1 before loading a scene, because timeScale is global and would otherwise stay
 * at 0 in the next scene.
 */
using UnityEngine;

public class GamePlayButtons : MonoBehaviour
{
	//---for hiding the unwanted gameObjects
	public GameObject bgBackground;
	public GameObject pause;
	public GameObject restart;
	public GameObject main;
	public GameObject resume;
	public GameObject next;
	//--for pause and complete dialogs----
	public GameObject pauseDialog;
	public GameObject gameFaileDialog;
	public GameObject gameWonDialog;
	public GameObject scoreBg;
	public GameObject timerBg;

	//---for Showing Faile and win Dialogs--
	public int showDialog;
	public static bool isGamePaused;
	GameObject playerHands;
	GameObject playerObj;
	/// <summary>
	/// Guard so gun.Zoom(false) runs only once per pause or dialog; only ButtonResume clears it.
	/// </summary>
	bool uniCheck;
	
	Gun gun;
	FPSController fps;

	void Start ()
	{
		// A previous scene may have left time frozen.
		Time.timeScale = 1;
		playerHands = GameObject.Find ("Player/FPSmain/GunView");
		gun = FindObjectOfType(typeof(Gun)) as Gun;
		ChartboostSDK.Chartboost.cacheInterstitial( ChartboostSDK.CBLocation.Default );


	}
	
	void  Update ()
	{
		// Looked up every frame, so ButtonPaused only works after at least one Update has set
		// playerObj.
		playerObj = GameObject.FindWithTag ("Player");

		if (Input.GetKeyDown (KeyCode.Escape))
		{
			ButtonPaused ();
			ChartboostSDK.Chartboost.showInterstitial( ChartboostSDK.CBLocation.Default );
		} 

		//--------------for failed Dialog-------------
		switch(showDialog)
		{
		case 1:
			playerObj.GetComponent<FPSInputController>().enabled = false;
			pause.SetActive(false);
			playerHands.SetActive(false);
			if(!uniCheck)
			{
				gun.Zoom(false);
				uniCheck =true;
			}
			// Setting timeScale to 0 does not stop Update, so this block runs again every frame
			// while showDialog stays 1.
			Time.timeScale = 0;
			gameFaileDialog.SetActive(true);
			break;
			
			//--------------for win Dialog-------------
		case 2:
			playerObj.GetComponent<FPSInputController>().enabled = false;
			pause.SetActive(false);
			playerHands.SetActive(false);
			if(!uniCheck)
			{
				gun.Zoom(false);			
				uniCheck =true;
			}
			Time.timeScale = 0;
			gameWonDialog.SetActive(true);
			break;
		case 3:
			break;
		default:
			break;
			
		}
	}
	
	public void ButtonPaused ()
	{
		playerObj.GetComponent<FPSInputController>().enabled = false;
		pause.SetActive (false);
		scoreBg.SetActive(false);
		timerBg.SetActive(false);
		admobnew.showinerstial();
		isGamePaused = true;
		playerHands.SetActive (false);
		if(!uniCheck)
		{
			gun.Zoom(false);			
			uniCheck =true;
		}
		Debug.Log ("actived");
		Time.timeScale = 0;
		pauseDialog.SetActive (true);
	}
	
	public void ButtonResume ()
	{
		ChartboostSDK.Chartboost.showInterstitial( ChartboostSDK.CBLocation.Default );
		playerObj.GetComponent<FPSInputController>().enabled = true;
		pause.SetActive (true);
		scoreBg.SetActive(true);
		timerBg.SetActive(true);
		Time.timeScale = 1;
		playerHands.SetActive (true);	
		// Cleared so the next pause un-zooms the gun again.
		uniCheck =false;
		isGamePaused = false;
		AdController.initAdWithSectionId("YOUR_SECTION_ID",AdController.TYPE_DISPLAY);
		AdController.loadAd();
		pauseDialog.SetActive (false);
		}
	
	public void ButtonRestart ()
	{
		Time.timeScale = 1;
		isGamePaused = false;	
		admobnew.showinerstial();
		pauseDialog.SetActive (false);
		gameFaileDialog.SetActive (false);
		gameWonDialog.SetActive (false);
		// Reloading the current scene index restarts the level.
		Application.LoadLevel (Application.loadedLevel);
		ChartboostSDK.Chartboost.showInterstitial( ChartboostSDK.CBLocation.Default );

	}
	
	public void ButtonMain ()
	{
		Time.timeScale = 1;
		isGamePaused = false;
		pauseDialog.SetActive (false);
		gameFaileDialog.SetActive (false);
		gameWonDialog.SetActive (false);
		admobnew.showinerstial();
		Application.LoadLevel (0);
	}
	
	public void ButtonNext ()
	{	
		Time.timeScale = 1;
		isGamePaused = false;
 		admobnew.showinerstial();
		// Scenes up to index 12 advance by one, and later ones wrap to the menu. For example, from
		// scene 11 it loads 12, and from 12 it loads 0.
		if (Application.loadedLevel < 12)
    {
			Application.LoadLevel (Application.loadedLevel + 1);
		}  else
		{   
			Application.LoadLevel (0); 
		}
		
	}
}
