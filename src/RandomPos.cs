/*
 * Moves the object back and forth forever between its start position and pointB, with each leg
 * taking about 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class RandomPos : MonoBehaviour {

	
	public Vector3 pointB;
	
	IEnumerator Start()
    {
        Vector3 pointA = transform.position;
        while (true)
        {
            yield return StartCoroutine(MoveObject(transform, pointA, pointB, 3.0f));
            yield return StartCoroutine(MoveObject(transform, pointB, pointA, 3.0f));
        }
    }

    IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
    {
        float i = 0.0f;
        float rate = 1.0f / time;
        // i grows by deltaTime/time each frame. With time 3 at 60 fps, that is about 0.0056 per
        // frame. A final step past 1 is clamped by Lerp to endPos.
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }
    }
	
	}
