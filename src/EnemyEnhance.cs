/*
 * Drives an enemy that moves with a CharacterController. Each live, unpaused frame it counts down
 * to a new random wander point and walks toward it while the player is more than 35 units away;
 * closer than that, it switches to the chase mode chosen by EB. Within 3.5 units it lowers the
 * player's health through PlayerHealthScript, with the ishit flag and a coroutine spacing the
 * hits. Hitting an obstacle sets Iscollided and Detect, which hold the steering target on a new
 * point for four seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemyEnhance : MonoBehaviour {


	public Transform Myself;
	public	float Speed = 3.0f;
	public float pushPower = 2.0f;
	public AudioClip[] footstepSound;
	public Vector3 targetPosition;
	public int timethink;
	public Transform Target;
	public float distanceLimit;
	private RaycastHit hit;
	private PlayerHealthScript HPS;
	private bool ishit;
	private AudioClip deathSound;
	private AudioSource DeathSound;
	public bool isSeen;



	public enum EnemyBehaviour
	{
		EnemyForFps,
		EnemyForCar
	}

	private CharacterController cc;
	private Vector3 BoundLook;
	public bool Detect;
	private bool Iscollided;
	private Vector3 Movedirection;
	public EnemyBehaviour EB;
	void Start () {

		cc = transform.GetComponent<CharacterController> ();
		// An object tagged Player must exist when Start runs, because Target is used for every
		// distance check.
		Target = GameObject.FindGameObjectWithTag ("Player").transform;
		HPS = FindObjectOfType (typeof(PlayerHealthScript)) as PlayerHealthScript;
		ishit = false;




		// Reuses an existing AudioSource or adds one, so the Stop, Play and isPlaying calls in the
		// chase methods find a source.
		if (!transform.GetComponent<AudioSource> () ) {
			DeathSound = transform.gameObject.AddComponent<AudioSource> ();
		} else {
			DeathSound = transform.gameObject.GetComponent<AudioSource>();
		}

		isSeen = false;

	}


	void Update () {



		// When the player is within 35 units, isSeen is set here and the chase starts on the
		// following frame.
		if (GamePlayScript.IsgameOver == false && GamePlayButtons.isGamePaused == false) {
			RandomLocationGenerator ();

			if (isSeen) {
				switch (EB) {
				case EnemyBehaviour.EnemyForFps:
					EnemyForPerson ();
					break;
				case EnemyBehaviour.EnemyForCar:
					EnemyForCar ();
					break;

				}


			}

			else if (CalculateDistance (transform.position, Target.position) > 35f) {
				cc.SimpleMove (transform.TransformDirection (Vector3.forward) * 0.9f);

				// While a detour is active, BoundLook keeps the point chosen in
				// OnControllerColliderHit instead of the wander point.
				if (Iscollided) {
				} else {
					BoundLook = new Vector3 (targetPosition.x, transform.position.y, targetPosition.z);

				}
				Myself.GetComponent<Animation>().CrossFade("walk", 0.3f);
				isSeen = false;
			
				MoveSmoothly (BoundLook);
			}

			else {
				isSeen = true;
			}

			// ishit stays true until WaitForDecreaseScore finishes, so staying within 3.5 units
			// costs one health reduction every 1.5 seconds rather than one per frame.
			if (CalculateDistance (transform.position, Target.position) < 3.5f && ishit == false) {

				StartCoroutine ("WaitForDecreaseScore");
				ishit = true;


			} else {
			}

		}





				// After game over the enemy ignores the player and only wanders, even if isSeen is
				// set.
				if (GamePlayScript.IsgameOver == true) {
			RandomLocationGenerator ();
			cc.SimpleMove (transform.TransformDirection (Vector3.forward) * 0.9f);
			if (Iscollided) {
			} else {
				BoundLook = new Vector3 (targetPosition.x, transform.position.y, targetPosition.z);

			}
					Myself.GetComponent<Animation> ().CrossFade ("walk", 0.3f);
			MoveSmoothly (BoundLook);
		}






		}


		public float CalculateDistance(Vector3 position, Vector3 target)
		{
			return Vector3.Distance(position, target);
		}

	private IEnumerator WaitForDecreaseScore()
	{
		HPS.HealthReduce();
		yield return new WaitForSeconds(1.5f);
		ishit = false;

	}

	void OnControllerColliderHit (ControllerColliderHit hit) {


		Rigidbody body = hit.collider.attachedRigidbody;
		// Only hits with something other than the terrain, the player or a car start a detour.
		// Detect blocks further detours until PositionReset clears it four seconds later.
		if (hit.collider.name != "GreenTerrain" && Detect == false && hit.collider.tag != "Player" && hit.collider.tag != "Car") {
			Debug.Log ("Changing Position due to" + hit.collider.name);
			Iscollided = true;
			// The turn point lies on the world X axis at the zombie's own height, with x between
			// -200 and 199.
			Vector3 NewDirection = new Vector3 (UnityEngine.Random.Range (-200, 200), transform.position.y, 0);
			StartCoroutine (PositionReset ());
			Detect = true;
			BoundLook = NewDirection;

		}
	}
	 IEnumerator PositionReset()
	{
		yield return new WaitForSeconds (4);
		Iscollided = false;
		Detect = false;
	}

	/// <summary>
	/// Each frame the enemy turns a fraction of 0.5 times deltaTime of the remaining angle. At 60
	/// fps that is about 0.83 percent per frame, so turns are gradual.
	/// </summary>
	public void MoveSmoothly(Vector3 NewPosition)
	{
		Quaternion newRotation =  Quaternion.LookRotation(NewPosition- transform.position );
		transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, 0.5f* Time.deltaTime);
	}

	/// <summary>
	/// timethink counts frames, not seconds. At zero it picks a point with x and z from -200 to
	/// 199, then resets to between 100 and 499 frames.
	/// </summary>
	private void RandomLocationGenerator()
	{

		if (timethink <= 0) {
			targetPosition = new Vector3 (UnityEngine.Random.Range (-200, 200), 0, UnityEngine.Random.Range (-200, 200));
			timethink = UnityEngine.Random.Range (100, 500);
		} else {
			timethink -= 1;
		}

	}

	/// <summary>
	/// Beyond 7.5 units the enemy runs at 4.7 and faces BoundLook at once with LookAt. Closer in,
	/// it stops moving, plays the attack animation and loops the sound.
	/// </summary>
	private void EnemyForPerson()
	{
		if (CalculateDistance (transform.position, Target.position) > 7.5f) {
			cc.SimpleMove (transform.TransformDirection (Vector3.forward) * 4.7f);
		Myself.GetComponent<Animation>().CrossFade("run", 0.3f);

			if (Iscollided) {
			} else {
				BoundLook = new Vector3 (Target.transform.position.x, transform.position.y, Target.transform.position.z);
			}

			GetComponent<AudioSource>().Stop();

			transform.LookAt (BoundLook);



		}


		else{
		Myself.GetComponent<Animation>().CrossFade("hornAttack1", 0.3f);

			if (cc.isGrounded) {

				Movedirection .y = 10f;
			}
			if(!transform.GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Play();
			}



			transform.LookAt (BoundLook);


		}
		if (CalculateDistance (transform.position, Target.position) >= 35f) {
			isSeen = false;
		}
	}

	/// <summary>
	/// Same idea as EnemyForPerson, but with a 4 unit attack range and smooth turning. During the
	/// attack it keeps moving forward at 4.7.
	/// </summary>
	private void EnemyForCar()
	{
		if (CalculateDistance (transform.position, Target.position) > 4f) {
			cc.SimpleMove (transform.TransformDirection (Vector3.forward) * 4.7f);
		Myself.GetComponent<Animation>().CrossFade("run", 0.3f);
			if (Iscollided) {
			} else {
				BoundLook = new Vector3 (Target.transform.position.x, transform.position.y, Target.transform.position.z);
			}


			GetComponent<AudioSource>().Stop();
			MoveSmoothly (BoundLook);


		}

		else{
		Myself.GetComponent<Animation>().CrossFade("jumpAttack", 0.3f);
			// Vector3.forward has x 0 and z 1, so after TransformDirection this is the enemy's own
			// forward direction.
			Movedirection = new Vector3(Vector3.forward .x , 0 , Vector3.forward.z );

			if (cc.isGrounded) {

				Movedirection .y = 10f;
			}

			Movedirection.y -= 20.0f * Time.deltaTime;
			cc.SimpleMove (transform.TransformDirection (Movedirection) * 4.7f);

			if(!transform.GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Play();
			}


			MoveSmoothly (BoundLook);
		}
		if (CalculateDistance (transform.position, Target.position) >= 35f) {
			isSeen = false;
		}
	}
}
