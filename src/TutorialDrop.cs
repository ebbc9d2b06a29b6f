/*
 * Moves this object in a circle around the point where the left mouse button was pressed, for as
 * long as the button is held. LateUpdate captures the click point and radius on press and starts
 * the startRotation coroutine, which calls orbitMovement once per frame while isPressed stays
 * true. Releasing the button clears isPressed, which ends the coroutine on its next check. The
 * eyes object is set to 0 degrees of z rotation on press and 90 degrees on release.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialDrop : MonoBehaviour
{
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
    bool isPressed;
    bool isEyesOpened;
    // Use this for initialization
    void Start()
    {
        isPressed = true;
        isEyesOpened = true;
        originalPosition = transform.position;
    }

    private void orbitMovement()
    {
        // Snaps the offset back to the radius captured on press so the circle does not drift, and
        // only then rotates about the z axis.
        transform.position = target + (transform.position - target).normalized * orbitDistance;
        transform.RotateAround(target, Vector3.forward, orbitDegreesPerSec * Time.deltaTime);
        // Unity's Vector3 == compares approximately, so this stops the orbit when the object is
        // back at its starting position.
        if(transform.position == originalPosition)
        {
            isPressed = false;
        }
    }
    // Update is called once per frame
    void Update()
    {
    }

    private void LateUpdate()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isPressed = true;
            eyesObject.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            // z is forced to 0 so the pivot lies on the z = 0 plane, whatever depth
            // ScreenToWorldPoint returns.
            target = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0.00f);
            // The radius is fixed once per press; for example, an object 3 units from the click
            // circles at 3 units.
            orbitDistance = Vector3.Distance(transform.position, new Vector3(target.x, target.y, target.z));
            StartCoroutine(startRotation());

        }
        if (Input.GetMouseButtonUp(0))
        {
            eyesObject.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 90.0f);
            isPressed = false;
        }
    }

    IEnumerator startRotation()
    {
        while (isPressed)
        {
            orbitMovement();
            // Waits one frame between steps.
            yield return new WaitForEndOfFrame();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Item")
        {
         }
    }

}
