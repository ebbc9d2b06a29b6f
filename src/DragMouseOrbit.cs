/*
 * Orbits the object around the clicked world point for as long as the left mouse button is held,
 * using the radius measured at the click. startRotation calls Orbit every frame until releasing
 * the button clears isPressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragMouseOrbit : MonoBehaviour {

	public float orbitDegreesPerSec = 180.0f;
	public Vector3 target;
	private float orbitDistance;
	public GameObject newCircle;
	
	bool isPressed ;

	// Use this for initialization
	void Start () {
		isPressed = false;
	}
	
	void Orbit () {

		// The radius is restored before rotating, so it does not drift from float error over many
		// frames.
		transform.position = target + (transform.position - target).normalized * orbitDistance;
        transform.RotateAround(target, Vector3.forward, orbitDegreesPerSec * Time.deltaTime);
	}

	void Update()
	{
		
	}

	void LateUpdate()
	{
		if (Input.GetMouseButtonDown(0)) {
			isPressed = true;
			target = new Vector3(Camera.main.ScreenToWorldPoint (Input.mousePosition).x,Camera.main.ScreenToWorldPoint (Input.mousePosition).y, 0);
			orbitDistance = Vector3.Distance(transform.position, new Vector3(target.x,target.y, target.z));
			StartCoroutine (startRotation());
		}
		if (Input.GetMouseButtonUp(0)) {
			isPressed = false;
		}
	}

	IEnumerator startRotation()
	{
		while (isPressed) {
			Orbit();
			yield return new  WaitForEndOfFrame();
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Item") {
			// The new circle spawns at the current orbit centre, which is the last click point, or
			// the zero vector before any click.
			Instantiate(newCircle, target, Quaternion.identity);
		}
	}
}
