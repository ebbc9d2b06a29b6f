/*
 * While the left mouse button is held, the object orbits the clicked world point at
 * orbitDegreesPerSec and keeps the distance it had at the moment of the click. LateUpdate reads
 * the button, stores the orbit centre and radius, and starts startRotation. That coroutine calls
 * orbitMovement once per frame for as long as isPressed stays true, and releasing the button
 * clears it. Outside the tutorial, a 3D trigger contact with an "Item" scores through GameManager,
 * and one with a "Hurdle" ends the game and hides this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CircleMovement : MonoBehaviour {

	public float orbitDegreesPerSec = 180.0f;
	private float orbitDistance;
	public GameObject eyesObject;

	public GameObject eyeballs;

	public Sprite newFace;
	public Sprite oldFaceSprite;

	public GameObject eatableObject;

	public GameObject splashObject;

	Vector3 target;
	Vector3 originalPosition;

	private bool isPressed ;
	private bool isEyesOpened;

	// Use this for initialization
	void Start () {
		isPressed = true;
		isEyesOpened = true;

		originalPosition = this.transform.position;

		
	}
	
	void orbitMovement () {
		// Before each rotation the position is pushed back onto the circle of radius
		// orbitDistance, so the radius does not drift as RotateAround builds up floating-point
		// error.
		transform.position = target + (transform.position - target).normalized * orbitDistance;
        transform.RotateAround(target, Vector3.forward, orbitDegreesPerSec * Time.deltaTime);
		// Unity's Vector3 equality is approximate, so the orbit ends on its own only when the
		// object comes back very close to the spot it held at Start.
		if (this.transform.position == originalPosition) {
			isPressed = false;
		}
	}

	void Update()
	{
		
	}

	void LateUpdate()
	{
		if (Input.GetMouseButtonDown(0)) {
			isPressed = true;
			eyesObject.transform.rotation = Quaternion.Euler(0,0,0);
			// The click is converted to world space and z is set to 0, so the orbit stays in the z
			// = 0 plane.
			target = new Vector3(Camera.main.ScreenToWorldPoint (Input.mousePosition).x,Camera.main.ScreenToWorldPoint (Input.mousePosition).y, 0);
			// Radius is fixed at the click, e.g. object at (3,0,0) and click at (0,0,0) gives an
			// orbit of radius 3.
			orbitDistance = Vector3.Distance(transform.position, new Vector3(target.x,target.y, target.z));
			StartCoroutine (startRotation());
		}
		if (Input.GetMouseButtonUp(0)) {
			eyesObject.transform.rotation = Quaternion.Euler(0,0,90);
			isPressed = false;
		}
	}

	void changeFace()
	{
		this.GetComponent<SpriteRenderer>().sprite = newFace;
		// Invoke looks oldFace up by name, so renaming that method stops the face from changing
		// back after 2 seconds.
		Invoke ("oldFace", 2f);
	}

	void oldFace()
	{
		this.GetComponent<SpriteRenderer> ().sprite = oldFaceSprite;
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
		while (isPressed) {
			orbitMovement();
			yield return new  WaitForEndOfFrame();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (!GameManager.instance.isTutorial) {
			if (other.gameObject.tag == "Item") {
				Handheld.Vibrate ();
				GameManager.instance.setNewQuest ();

			}

			if (other.gameObject.tag == "Hurdle") {
				Handheld.Vibrate ();
				GameManager.instance.onGameOver ();
				this.gameObject.SetActive (false);
			}

		}
	}
}
