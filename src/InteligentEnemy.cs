using UnityEngine;

/// <summary>
/// Walks toward target and turns away when its forward feeler rays hit something.
/// </summary>
public class InteligentEnemy : MonoBehaviour {

	int range;
	float speed;
	bool isThereAnyThing;
	public GameObject target=null;
	float rotationSpeed;
	
	// Use this for initialization
	void Start () {
		range = 80;
		speed = 10;
		rotationSpeed = 15;
	}
	
	// Update is called once per frame
	void Update () {
		
			// Home on the target only while no obstacle is flagged; Slerp by deltaTime turns
			// gradually.
			if(!isThereAnyThing)
			{
				GetComponent<Animation>().CrossFade("walk",0.3f);
				Vector3 dir = target.transform.position - transform.position ;
				Quaternion rotateTo = Quaternion.LookRotation (dir);
				transform.rotation = Quaternion.Slerp(transform.rotation,rotateTo,Time.deltaTime);
			}
			// Always moves forward at speed units per second, even while turning.
			transform.Translate (Vector3.forward * Time.deltaTime * speed);
			//-----Right side
			if (Physics.Raycast(transform.position+transform.right * 7, transform.forward, range))
			{
				// Either feeler, offset 7 units sideways, hitting within range flags an obstacle
				// and turns away from it at rotationSpeed degrees per second; with both hitting,
				// both turn right.
				isThereAnyThing = true;
				float turn = Physics.Raycast(transform.position-transform.right * 7, transform.forward, range) ? rotationSpeed : -rotationSpeed;
				transform.Rotate (Vector3.up * Time.deltaTime * turn);
			}
			//-----Left Side
			if (Physics.Raycast(transform.position-transform.right * 7, transform.forward, range))
			{
				isThereAnyThing = true;
				transform.Rotate (Vector3.up * Time.deltaTime * rotationSpeed);
			}
			//-------Right objects
			if (Physics.Raycast(transform.position-transform.forward * 4, transform.right, 10.0f))
			{
				// A hit beside the body within 10 units clears the flag so homing resumes.
				isThereAnyThing = false;
			}
			//--------Left objects
			if (Physics.Raycast(transform.position-transform.forward * 4, -transform.right, 10.0f))
			{
				isThereAnyThing = false;
			}
			// These rays show in the Scene view only.
			Debug.DrawRay(transform.position+transform.right*7,transform.forward*20,Color.red);
			Debug.DrawRay(transform.position-transform.right*7,transform.forward*20,Color.red);
			Debug.DrawRay(transform.position - transform.forward * 4 , - transform.right * 20 ,Color.yellow);
			Debug.DrawRay(transform.position - transform.forward * 4 , transform.right * 20 ,Color.yellow);
	}
	
}
