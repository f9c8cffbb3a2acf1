/*
 * Moves an animal toward the object tagged "fake" until FPSInputController.isShoot is set. After
 * that it chases the player at double speed and ends the game after an attack. Awake caches the
 * transform used for movement, and Start picks the decoy target. Once the shoot branch runs,
 * target stays the player.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemyAI2 : MonoBehaviour {

	public Transform target;
	public Transform target1;
	public Transform target2;
	public int moveSpeed;
	public int rotationSpeed;
	public int maxdistance  ;

	private Transform myTransform;
	GamePlayButtons gamePlayButtons;

	void Awake() {
		myTransform = transform;
	}
	
	void Start () {
		target1 = GameObject.FindWithTag ("fake").transform;
		target = target1;
	}

	void Update() {
		
		Debug.DrawLine(target.position, myTransform.position, Color.red);
		if (!FPSInputController.isShoot) {
			
			// LookAt snaps to target1 first, so the Slerp below only has an effect once target
			// differs from target1.
			transform.LookAt (target1);
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
			                                        Quaternion.LookRotation(target.position - myTransform.position), rotationSpeed * Time.deltaTime);
			
			//if distance is bigger than stopping distance, chase
			
			
			if(Vector3.Distance(target.position, myTransform.position) > maxdistance)
			{
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;

			}
			
		} else {

			target2 = GameObject.FindWithTag ("Player").transform;
			target = target2;
			transform.LookAt (target2);
			if (Vector3.Distance (target.position, myTransform.position) > maxdistance) {
				GetComponent<Animation>().CrossFade ("run",0.3f);
				// Running doubles moveSpeed, so a moveSpeed of 3 becomes 6 units per second.
				myTransform.position += myTransform.forward * moveSpeed * 2 * Time.deltaTime;
			} else {
				// The attack animation is chosen by the GameObject's exact name; names other than
				// these four keep the current animation.
				if (transform.name == "Bear") {
					GetComponent<Animation> ().CrossFade ("4LegsBiteAttack", 0.3f);
				}
				if (transform.name == "Wolf") {
					GetComponent<Animation> ().CrossFade ("standBite", 0.3f);
				}
				if (transform.name == "Boar") {
					GetComponent<Animation> ().CrossFade ("attack2", 0.3f);
				}
				if (transform.name == "Deer") {
					GetComponent<Animation> ().CrossFade ("hornAttack1", 0.3f);
				}
		
				transform.GetComponent<Rigidbody>().isKinematic = true;
				// This coroutine is started on every frame in range; 2 seconds later each one sets
				// showDialog to 1 on the GamePlayButtons it found when it began.
				StartCoroutine ("GameOverByAttack", 2f);

				
			}
			
		}
	}
	IEnumerator GameOverByAttack(float t)
	{
		gamePlayButtons = FindObjectOfType (typeof(GamePlayButtons)) as GamePlayButtons;
		yield return new WaitForSeconds (t);
		gamePlayButtons.showDialog = 1;
	}
}
