/*
 * Gives a collectible the sprite and fade behaviour for its level when it starts, and removes or
 * moves it when the player touches it. GameManager sets level right after Instantiate, before
 * Start runs, so Start already sees that value. In tutorial mode the item jumps to a new spot and
 * the tutorial text advances instead of the item being destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eatable : MonoBehaviour {

	public enum levelNumber
	{
		levelOne = 0,
		levelTwo = 1,
		levelThree = 2,
		levelFour = 3,
		LevelFive = 4,
		none = 5
	}
	/// <summary>
	/// Each level's enum value equals its index into eatableSprites (levelOne 0 to LevelFive 4), so
	/// level five needs five sprites. The value none has no branch and keeps the prefab's sprite.
	/// </summary>
	public levelNumber level;
	public Sprite[] eatableSprites;



	// Use this for initialization
	void Start () {
		if (!GameManager.instance.isTutorial) {
			
			
			
			
			
			if (level == levelNumber.levelOne) {
				this.GetComponent<SpriteRenderer> ().sprite = eatableSprites [0];
				
			} else if (level == levelNumber.levelTwo) {
				
				this.GetComponent<SpriteRenderer> ().sprite = eatableSprites [1];
				
			} else if (level == levelNumber.levelThree) {
				
				this.GetComponent<SpriteRenderer> ().sprite = eatableSprites [2];
				
			} else if (level == levelNumber.levelFour) {
				
				this.GetComponent<SpriteRenderer> ().sprite = eatableSprites [3];
				// At level four the item shows for 2 seconds before it starts fading, while at
				// level five it fades at once.
				Invoke ("startFading", 2f);
				
			} else if (level == levelNumber.LevelFive) {
				
				this.GetComponent<SpriteRenderer> ().sprite = eatableSprites [4];
				this.GetComponent<Animator> ().Play ("FadeAnimation");
				
			} 
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player") {
			if (GameManager.instance.isTutorial) {
				// With int arguments Random.Range leaves out the maximum, so x is a whole number
				// from -3 to 2 and y from -2 to 1.
				transform.position = new Vector3 (Random.Range (-3, 3), Random.Range (-2, 2), 0);
				GameObject.FindGameObjectWithTag ("Tutorial").GetComponent<Tutorial> ().changeText ();
			} else {
				Destroy (gameObject);
			}
		}
	}

	public void fadeComplete()
	{
		// An item that fades out still counts as a new quest, which adds a point, spawns the next
		// item and refills health, before the item is destroyed.
		GameManager.instance.setNewQuest();
		Destroy(this.gameObject);
	}

	void startFading()
	{
		this.GetComponent<Animator> ().Play ("FadeAnimation");
	}

	IEnumerator blackBGCoroutine()
	{
		float elapsedTime = 0f;
		while (elapsedTime < 1f) {
			elapsedTime += Time.deltaTime;
			yield return new WaitForSeconds (0.01f);
		}
	}
}
