using UnityEngine;

/// <summary>
/// Places the tutorial hand midway between the drop and the food, updating on every release.
/// </summary>
public class Hand : MonoBehaviour {

	public GameObject dropObject;
	public GameObject eatableObject;

	// Use this for initialization
	void Start () {
		this.transform.position = (dropObject.transform.position + eatableObject.transform.position) / 2;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonUp (0)) {
			this.transform.position = (dropObject.transform.position + eatableObject.transform.position) / 2;
		}
	}
}
