/*
 * Automated orbiting drop. After a random delay it orbits a randomly chosen target, stops after
 * the same delay again, then leaves a Splash carrying its dropNumber and destroys itself. Start
 * schedules both steps, startMovement starts the startRotation coroutine, and stopMovement clears
 * isPressed so that coroutine leaves its loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Movement : MonoBehaviour {

	public GameObject[] targets;
	public GameObject eyesObject;

	public GameObject eyeballs;
	public float orbitDegreesPerSec = 180.0f;
	private float orbitDistance;

	public GameObject splashObject;
	public GameObject splashParent;

	public int startTime1;
	public int startTime2;
	public int stopTime1;
	public int stopTime2;

	public int dropNumber;

	Vector3 target;
	Vector3 originalPosition;

	private bool isPressed ;
	private bool isEyesOpened;

	private int randomTime;
	// Use this for initialization
	void Start () {
		isPressed = true;
		isEyesOpened = true;

		// Int Random.Range gives 2 to 11 seconds. For example, 5 starts the orbit at 5 s and stops
		// it at 10 s.
		randomTime = Random.Range (2, 12);
		originalPosition = this.transform.position;

		Invoke ("startMovement", randomTime);
		Invoke  ("stopMovement", randomTime * 2);
	}
	
	void orbitMovement () {
		transform.position = target + (transform.position - target).normalized * orbitDistance;
        transform.RotateAround(target, Vector3.forward, orbitDegreesPerSec * Time.deltaTime);
		// Approximate Vector3 equality can also end the orbit early if the drop comes back near
		// its start point.
		if (this.transform.position == originalPosition) {
			isPressed = false;
		}
	}

	void Update()
	{
		
	}


	void LateUpdate()
	{
	}

	void startMovement()
	{
		isPressed = true;
		eyesObject.transform.rotation = Quaternion.Euler(0,0,0);
		StartCoroutine (startRotation ());
	}

	void stopMovement()
	{
		eyesObject.transform.rotation = Quaternion.Euler(0,0,90);
		isPressed = false;
	}

	IEnumerator startBlinking()
	{
		Debug.LogError(isPressed);
		while (!isPressed) {
			Debug.LogError(isPressed);
			if (isEyesOpened) {
				isEyesOpened = false;
				eyeballs.gameObject.SetActive (false);
			} else {
				isEyesOpened = true;
				eyeballs.gameObject.SetActive (true);
			}
			yield return new WaitForSeconds (0.5f);
		}
	}

	IEnumerator startRotation()
	{
		// The target is chosen when the orbit begins, and targets must not be empty.
		target = targets[Random.Range (0,targets.Length)].transform.position;
		orbitDistance = Vector3.Distance(transform.position, new Vector3(target.x,target.y, target.z));
		while (isPressed) {
			orbitMovement();
			yield return new WaitForEndOfFrame ();
		}
		// The splash appears where the orbit ended and is parented under the object tagged
		// SplashParent before this drop is destroyed.
		GameObject tempObject = Instantiate (splashObject, transform.position, Quaternion.identity);
		tempObject.GetComponent<Splash> ().splashNumber = dropNumber;
		tempObject.transform.SetParent (GameObject.FindGameObjectWithTag("SplashParent").transform);
		Destroy (this.gameObject);
	}
}
