using UnityEngine;

/// <summary>
/// Counts a round down and sets GamePlayScript.IsgameOver when its time runs out.
/// </summary>
public class Timer : MonoBehaviour
{
	int duration;
	float timeLeft;

	public void SetTimeDuration (int seconds)
	{
		duration = seconds;
	}

	public void Start ()
	{
		timeLeft = duration;
		GamePlayScript.IsgameOver = false;
	}

	void Update ()
	{
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0)
		{
			GamePlayScript.IsgameOver = true;
		}
	}
}
