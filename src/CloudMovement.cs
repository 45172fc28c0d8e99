/*
 * After a short delay, moves the object along local x by dir times 0.2 every 0.015 seconds. It
 * wraps from below -500 to 7000 and from above 7000 to -500. dir is drawn from -2 to 2, and a dir
 * of 0 never moves.
 */
using UnityEngine;
using System.Collections;

public class CloudMovement : MonoBehaviour {

	Vector3 pos;
	int dir = 1;
	
	// Use this for initialization
	void Start () {
		StartCoroutine (DelayedStart ());
	}

	IEnumerator DelayedStart()
	{
		yield return new WaitForSeconds (0.03f);
		pos = transform.localPosition;
		dir = UnityEngine.Random.Range (-2,3);
		InvokeRepeating ("Move", 0, 0.015f);
	}

	void Move()
	{
		// increment x
		pos.x += dir * 0.2f;
			
		if (pos.x < -500 && dir < 0)
		{
			pos.x = 7000;
		}
		else if (pos.x > 7000 && dir > 0)
		{
			pos.x = -500;
		}
		
		transform.localPosition = pos;
	}
}
