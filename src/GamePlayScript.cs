/*
 * Creates an inactive template object with a Timer, activates a clone set to a duration of 12, and
 * also calls Start on the template's own Timer.
 */
using UnityEngine;

public class GamePlayScript : MonoBehaviour
{

	GameObject timer;	
	Timer t;
	public static bool IsgameOver;
	public static bool IsGamePaused;
	void Start ()
	{
		timer = new GameObject("timerForgame");
		t=timer.AddComponent<Timer>();
		timer.SetActive(false);
		gametime(12);
		t.Start();
    }
	
	void Update ()
	{
		
	}
	
	/// <summary>
	/// Cloning the inactive template and then activating the copy leaves the template itself
	/// untouched.
	/// </summary>
	Timer gametime(int t)
	{
		GameObject timerObj = Instantiate(timer,Vector3.zero,Quaternion.identity) as GameObject;
		timerObj.SetActive(true);
		
		Timer timerComponent= timerObj.GetComponent<Timer>();
		timerComponent.SetTimeDuration(t);
		return timerComponent;
	}
}
