using UnityEngine;

public class Splash : MonoBehaviour {

	public Sprite[] splashSprites;
	public int splashNumber;

	// Use this for initialization
	void Start () {
		// splashNumber must be a valid index into splashSprites.
		GetComponent<SpriteRenderer>().sprite = splashSprites[splashNumber];		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
