/*
 * Drives an enemy that approaches the player, plays an attack animation and firing sound when
 * close, and lowers the player's health on a cooldown. Each frame, Update first keeps the enemy on
 * ground tagged "scene". It then chooses what to do from the distance to Target against farDist
 * and from the static FPSInputController.isShoot flag. Health loss runs through the Decrease
 * coroutine, gated by isHit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Enemy2 : MonoBehaviour {

	public Transform Myself;
	public float farDist;
	public  string animationPlay;
	public AudioClip[] footstepSound;
	public Vector3 targetPosition;
	public int timethink =0;
	public Transform Target;
	public Transform targe1;
	public Transform target2;
	public float distanceLimit;
	RaycastHit hit;
	bool isHit;

	PlayerHealthScript PHS;
	public Transform fireSpark;
	public bool fireSparkCheck;
	public  float Speed =3f;
	public AudioClip enemyshootingSound;
	public AudioClip playerHitSound;
	int timeSpark;
	public bool isPlayerStationary;
	public GameObject bulletHitSprite;
	bool isBulletShoot;

	void Start ()
	{
		Target = targe1;
		isHit = false;
		// Overwrites the targe1 assignment above, so Target starts as the object tagged "Player";
		// with no such object this line throws.
		Target = GameObject.FindGameObjectWithTag ("Player").transform;

		PHS = FindObjectOfType (typeof(PlayerHealthScript)) as PlayerHealthScript;

		Myself.GetComponent<Animation> ().CrossFade (animationPlay, 0.3f);
	}
	
	void Update ()
	{
		Vector3 target1 = new Vector3 (Target.position.x, transform.position.y, Target.position.z);

		Myself.GetComponent<Animation> ().CrossFade (animationPlay, 0.3f);

		// The countdown drops once per frame, so a new random point within ±200 on X and Z is
		// picked every 100 to 499 frames.
		if (timethink <= 0) {
			targetPosition = new Vector3 (Random.Range (-200, 200), 0, Random.Range (-200, 200));
			timethink = Random.Range (100, 500);
		} else {
			timethink--;
		}

		if (Physics.Raycast (transform.position, -Vector3.up, out hit, 10))
		{
			if (hit.collider.tag == "scene")
			{
				// Snaps onto ground hit up to 10 units below, lifted by 0.1 × deltaTime, about
				// 0.0017 units at 60 fps.
				transform.position = hit.point + Vector3.up * 0.1f * Time.deltaTime;
			}
		}

		// Once a shot is seen while far away, Target switches to target2 and the enemy runs toward
		// it at 4 units per second.
		if (FPSInputController.isShoot && CalculateDistance (transform.position, Target.position) > farDist) {
			Debug.Log ("Shooted");
			Target = target2;
			transform.GetComponent<Animation> ().Play ("run");
			transform.position = Vector3.MoveTowards (transform.position, Target.position, 4 * Time.deltaTime);
			// Nothing in this class clears this latch, so the approach-and-fire block below stops
			// running after the first frame that reaches this branch.
			isBulletShoot = true;

		} else if (CalculateDistance (transform.position, Target.position) <= farDist) {
			GetComponent<Animation> ().CrossFade ("2LegsClawsAttackR", 0.3f);
		}


		if (!isBulletShoot) {
			if (CalculateDistance (transform.position, Target.position) > farDist) {
				if (bulletHitSprite) {
					bulletHitSprite.SetActive (false);
				}
				if (fireSpark) {
					fireSpark.gameObject.SetActive (false);
				}
				if (!isPlayerStationary) {
					transform.position = Vector3.MoveTowards (transform.position, Target.position, 0.9f * Time.deltaTime);
				}

				transform.LookAt (target1);

				GetComponent<AudioSource> ().Stop ();


			} else {
				GetComponent<Animation> ().CrossFade ("2LegsClawsAttackR", 0.3f);

				// The sound and spark start only when no clip is playing, so the firing sound is
				// not restarted partway through.
				if (!GetComponent<AudioSource> ().isPlaying && GetComponent<Animation> ().isPlaying) {
					GetComponent<AudioSource> ().clip = enemyshootingSound;
					GetComponent<AudioSource> ().Play ();
					Debug.Log ("Out Side");

					if (fireSpark) {
						fireSpark.gameObject.SetActive (true);
					}
				}

				transform.LookAt (target1);

			}
		}


		// isHit stays true for the 3 seconds Decrease waits, so a player inside farDist loses
		// health once every 3 seconds instead of every frame.
		if (CalculateDistance (transform.position, Target.position) < farDist && isHit == false) {
			Debug.Log ("Enter in the Area");
			StartCoroutine ("Decrease");
			isHit = true;
		}
		
	}

	public float CalculateDistance (Vector3 position, Vector3 target)
	{
		return Vector3.Distance (position, target);
	}
		
	IEnumerator Decrease ()
	{
		PHS.HealthReduce ();
		yield return new WaitForSeconds (3f);
		
		isHit = false;
	}


}
