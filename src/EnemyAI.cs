/*
 * Moves an animal toward the object tagged "Player" and attacks once it is within 8 units,
 * steering around obstacles with raycasts. Update turns the animal toward the player unless
 * isThereAnyThing is set, and moves it forward while it is farther than 8 units. The forward rays
 * set that flag and turn the body, and the side rays clear it. Inside 8 units the animal freezes
 * its physics, plays the attack animation and shows bloodSprite through BloodSpriteOnOff.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemyAI : MonoBehaviour {
	int range;
	public float speed;
	bool isThereAnyThing;
	public GameObject target;
	float rotationSpeed;
	public GameObject bloodSprite;

	public bool isSeen;

	void Start () {
		target = GameObject.FindWithTag ("Player");
		range = 80;
		rotationSpeed = 15;
	}

	void Update () {
		if(Vector3.Distance(transform.position, target.transform.position) > 8)
		{
			if (!isThereAnyThing) 
			{
				Vector3 direction = target.transform.position - transform.position;
				Quaternion rotation = Quaternion.LookRotation(direction);
				// A Slerp factor of deltaTime covers about a sixtieth of the remaining angle per
				// frame at 60 fps, so the turn eases in rather than snapping.
				transform.rotation = Quaternion.Slerp(transform.rotation,rotation , Time.deltaTime);

				GetComponent<Animation> ().CrossFade ("walk",0.3f);
				if (bloodSprite) {
					bloodSprite.SetActive (false);
				}
				
			}
			// Because isSeen is cleared just before the test, the forward step runs on every frame
			// beyond 8 units, at speed units per second.
			isSeen = false;

			if (!isSeen) {
				transform.Translate (Vector3.forward * Time.deltaTime * speed);
				
			}
		}else {
			isSeen = true;
			GetComponent<Rigidbody>().isKinematic = true;

			GetComponent<Animation> ().CrossFade ("hornAttack1",0.3f);
			transform.LookAt(target.transform);
			// A new coroutine starts on every frame in range, so the flashes overlap and the
			// sprite is switched back on each frame while attacking.
			StartCoroutine ( BloodSpriteOnOff ());
		}

		// Two forward rays, 7 units to each side and 80 long, flag an obstacle; a hit on one
		// alone turns away from it at 15 degrees per second, and both together turn right at 30.
		if(Physics.Raycast(transform.position + transform.right * 7, transform.forward, range))
		{
			
			isThereAnyThing = true;
			float turn = Physics.Raycast (transform.position - transform.right * 7, transform.forward, range) ? rotationSpeed : -rotationSpeed;
			transform.Rotate(Vector3.up * Time.deltaTime * turn);
		}
		
		if (Physics.Raycast (transform.position - transform.right * 7, transform.forward, range)) {
			
			isThereAnyThing = true;
			transform.Rotate (Vector3.up * Time.deltaTime * rotationSpeed);
		}
		
		// Rays 10 units long to either side, cast from 4 units behind, clear the flag while
		// something is beside the body, so turning toward the player resumes once the obstacle is
		// alongside.
		if (Physics.Raycast (transform.position - transform.forward * 4, transform.right,10)) {
			
			isThereAnyThing = false;
		}
		
		if (Physics.Raycast (transform.position - transform.forward * 4, -transform.right, 10)) {
			
			isThereAnyThing = false;
		}
		//Draw fake view
		Debug.DrawRay (transform.position + transform.right * 3, transform.forward * 20, Color.red);
		Debug.DrawRay (transform.position - transform.right * 3, transform.forward * 20, Color.red);
		Debug.DrawRay (transform.position - transform.forward *4,  -transform.right * 20, Color.yellow);
		Debug.DrawRay (transform.position - transform.forward *4,  transform.right * 20, Color.yellow);
	}
	IEnumerator BloodSpriteOnOff()
	{
		if (bloodSprite) {
			bloodSprite.SetActive (true);
		}
		yield return new WaitForSeconds(1.5f);
		if (bloodSprite) {
			bloodSprite.SetActive (false);
		}
	}
}
