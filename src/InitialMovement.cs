/*
 * Moves its object in a straight line to endingObject's position at speed units per second, then
 * destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InitialMovement : MonoBehaviour
{
	public GameObject startingObject;
	public GameObject endingObject;
	public float speed;

	// Use this for initialization
	void Start ()
	{
		gameObject.SetActive (true);
		StartCoroutine (MoveOverSpeed (gameObject,endingObject.transform.position, speed));
	}

	public IEnumerator MoveOverSpeed (GameObject objToMove, Vector3 endingPosition, float speed)
	{
		// MoveTowards lands exactly on the target, so the loop ends. With speed 0 the object never
		// arrives and is never destroyed.
		while (objToMove.transform.position != endingPosition) {
			objToMove.transform.position = Vector3.MoveTowards (objToMove.transform.position,endingPosition, speed * Time.deltaTime);
			yield return new WaitForEndOfFrame ();
		}

		Destroy (this.gameObject);
	}
}
