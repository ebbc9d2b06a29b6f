/*
 * On Start, picks this object's sprite from splashSprites by level, using indexes 0 to 4.
 */
using UnityEngine;

public class Splashes : MonoBehaviour {

	public levelNumber level;
	public Sprite[] splashSprites;
	
	/// <summary>
	/// The declared order matches the array index, so LevelFive uses index 4, and none leaves the
	/// current sprite unchanged.
	/// </summary>
	public enum levelNumber{levelOne , levelTwo, levelThree, levelFour, LevelFive, none};
	// Use this for initialization
	void Start () {

		if (level == levelNumber.levelOne)
			GetComponent<SpriteRenderer>().sprite = splashSprites[0];		
		else if(level == levelNumber.levelTwo)
			GetComponent<SpriteRenderer>().sprite = splashSprites[1];	
		else if(level == levelNumber.levelThree)
			GetComponent<SpriteRenderer>().sprite = splashSprites[2];	
		else if(level == levelNumber.levelFour)
			GetComponent<SpriteRenderer>().sprite = splashSprites[3];	
		else if(level == levelNumber.LevelFive)
			GetComponent<SpriteRenderer>().sprite = splashSprites[4];	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
