/*
 * Spawns a random prefab from enemies at this object's position and rotation after a random delay
 * between minTime and maxTime. isSpawning keeps just one wait pending at a time.
 */
using UnityEngine;
using System.Collections;

public class RandomSpawner : MonoBehaviour {
	
	bool isSpawning;
	public GameObject[] enemies;
	public float minTime = 5.0f;
    public float maxTime = 15.0f;
 
	IEnumerator SpawnObject (int index, float seconds)
	{
		Debug.Log ("Waiting for " + seconds + " seconds");
		yield return new WaitForSeconds(seconds);
	
		Instantiate(  enemies[index], transform.position, transform.rotation);
	
		// Clearing the flag only after spawning makes the next Update start the next delay.
		isSpawning = false;
	}
	
	void Update () {
		if(!isSpawning)
		{
			isSpawning = true;
			int index = Random.Range(0, enemies.Length);

			StartCoroutine(SpawnObject(index, Random.Range(minTime, maxTime)));
		}
	}
}
