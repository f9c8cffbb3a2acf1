/*
 * Main menu: shows the saved best score, quits on Escape, and has buttons that start the next
 * scene, toggle all audio, or open store pages.
 */
using UnityEngine;

public class MainMenuButtons : MonoBehaviour {

	public TextMesh bestHunt;

	// Use this for initialization
	void Start () {

		ChartboostSDK.Chartboost.cacheInterstitial( ChartboostSDK.CBLocation.Default );
		// Reads 0 if no best score has been saved.
		bestHunt.text = PlayerPrefs.GetInt ("Best").ToString ();
		ChartboostSDK.Chartboost.showInterstitial( ChartboostSDK.CBLocation.Default );
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		} 
	}

	public void PlayButton ()
	{
		// The scene after the menu in build order is taken to be the first playable one.
		Application.LoadLevel (Application.loadedLevel + 1);
		ChartboostSDK.Chartboost.showInterstitial( ChartboostSDK.CBLocation.Default );
	}

	public void SoundButton ()
	{
		// AudioListener.pause is global, so this mutes or resumes all audio at once.
		AudioListener.pause = !AudioListener.pause;
	}

	public void MoreButton ()
	{
		Application.OpenURL("market://search?q=pub:gartera+dev");
	}

	public void RateButton ()
	{
		Application.OpenURL("market://details?id=com.gartera.dev.killdeerjungleanimal");
	}
}
