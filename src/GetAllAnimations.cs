/*
 * Collects the clip names of goPlayer's Animation into animationsAll in enumeration order, logging
 * each one. Pressing Return cross-fades this object's own Animation to the fifth name.
 */
using UnityEngine;

public class GetAllAnimations : MonoBehaviour {

	public GameObject goPlayer;
	public string[] animationsAll;
	// Use this for initialization
	void Start () {
	
		int howMuchAnimations = goPlayer.GetComponent<Animation>().GetClipCount ();
		animationsAll = new string[howMuchAnimations];
		int counter = 0;
		//MIXAMO ANIMATIONS.-----------------------------
		foreach(AnimationState animationState in goPlayer.GetComponent<Animation>())
		{			
				animationsAll[counter] = animationState.name;
				Debug.Log("Animation (" + counter + "): " + animationState.name);
				counter++;			
		}
	}
	void Update()
	{
		if(Input.GetKeyDown("return"))
		{
			// Index 4 requires at least five clips on goPlayer; with fewer, this throws.
			GetComponent<Animation>().CrossFadeQueued(animationsAll[4], 1.0f, QueueMode.PlayNow);
		}
	}
}
