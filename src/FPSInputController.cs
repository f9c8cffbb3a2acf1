using UnityEngine;

/// <summary>
/// The player's input; isShoot tells the animals that the player has fired.
/// </summary>
public class FPSInputController : MonoBehaviour
{
	public static bool isShoot;

	void Awake ()
	{
		// A level starts with no shot fired.
		isShoot = false;
	}

	void Update ()
	{
		if (Input.GetMouseButtonDown (0))
		{
			isShoot = true;
		}
	}
}
