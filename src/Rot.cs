using UnityEngine;

public class Rot : MonoBehaviour {

	public GameObject target2;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.A))
		 transform.position = target2.transform.position;
		// Turns half a degree per frame, so the speed depends on frame rate.
		transform.Rotate (0, -0.5f, 0);
	}
}
