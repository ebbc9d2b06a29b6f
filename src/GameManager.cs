/*
 * A singleton that runs the menus, score, level progression, health bar, collectible spawning,
 * splash effects and ads. At start it spawns menu drops every 5 seconds through
 * startInitialMovement. onPlayButton then either opens the tutorial or resets and starts play.
 * During play each setNewQuest adds a point, recomputes gameLevel, spawns the next Eatable and
 * refills health, while startHealthBar drains health every frame and calls onGameOver once it runs
 * out. onGameOver splashes the current player figure and shakes the camera, and gameOver shows the
 * results screen and restarts the menu drops. resetGame must come before setNewQuest so the score
 * starts at -1 and the first quest brings it to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake. Other scripts reach the manager through this field.
	/// </summary>
	public static GameManager instance = null;
	public GameObject[] allObjects;
	public GameObject soundObjectOne;
	public GameObject soundObjectTwo;

	public Sprite soundOnSprite;
	public Sprite soundOffSprite;

	public Color32[] dropsColor;

	public GameObject startingPosition;
	public GameObject endingPosition;

	public GameObject initialDrops;

	public GameObject healthBarObject;
	public GameObject eatableObject;

	public GameObject mainMenuObject;
	public GameObject gamePlayObject;
	public GameObject gameOverObejt;

	public GameObject tutorialObject;

	public GameObject hurdleObject;
	public GameObject playerObject;

	public GameObject splashObject;
	public GameObject splashObjectParent;

	public GameObject tutorialThings;

	public GameObject playersObject;

	public GameObject blackBG;
	public GameObject gamePlayBG;

	public Vector3[] upperLimit;
	public Vector3[] lowerLimit;

	public int splashNumber;

	public int score;
	public int highScore;
	public int gameLevel;
	public bool isVideoShown;

	/// <summary>
	/// Spawn-area extents. instantiateEatables reads rightItem and upperItem as the positive x and
	/// y limits and mirrors them for the negative side.
	/// </summary>
	public float upperItem;
	public float lowerItem;
	public float leftItem;
	public float rightItem;

	public Text scoreText;
	public Text highScoreText;

	public Text scoreGamePlayText;

	public bool isTutorial;

	public bool isRewardingVideo;

	/// <summary>
	/// Alternates the menu drops between the starting and ending positions.
	/// </summary>
	bool isRight ;
	int randomNumber;

	int previousGameLevel;

	int colorNumber;
	float xPosition;
	float yPosition;
	float healthBarDecreament;

	float xRandomValue;
	float yRandomValue;

	Vector3 playerPosition;

	GameObject tempObject;

	/// <summary>
	/// Holds the running health coroutine so onGameOver can stop that exact instance.
	/// </summary>
	IEnumerator healthIEnumrator;

	void Awake()
	{
		//Check if instance already exists
		if (instance == null)
			
			//if not, set instance to this
			instance = this;

		//If instance already exists:
		else

			//Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a GameManager.
			Destroy(gameObject);   

		// Missing keys are given defaults, so later GetInt reads start from known values.
		if (!PlayerPrefs.HasKey ("highScore")) {
			PlayerPrefs.SetInt ("highScore", 0);
		}
		if (!PlayerPrefs.HasKey ("isTutorialShown")) {
			PlayerPrefs.SetInt ("isTutorialShown", 0);
		}

		if (!PlayerPrefs.HasKey ("adsCount")) {
			PlayerPrefs.SetInt ("adsCount", 0);
		}


	}

	// Use this for initialization
	void Start () {
		// Starts at -1 because setNewQuest increments before showing the score, so the first item
		// gives 0.
		score = -1;
		
		isTutorial = true;

		isRight = true;

		colorNumber = 0;

		isVideoShown = false;
		isRewardingVideo = false;

		healthBarDecreament = 0.0005f;

		InvokeRepeating ("startInitialMovement", 0f, 5f);
		SoundManager.instance.playGamePlaySound();
		// Only created here, not started. Play and replay start a fresh one.
		healthIEnumrator = startHealthBar();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void onPlayButton()
	{
		SoundManager.instance.playButtonClickSound();
		// Once the tutorial has been shown, the flag is 1 and Play goes straight into the game.
		if (PlayerPrefs.GetInt("isTutorialShown") == 1) {
			isTutorial = false;
			tutorialThings.SetActive (false);
			CancelInvoke ("startInitialMovement");
			resetGame ();
			destorySplash ();
			mainMenuObject.SetActive (false);
			tutorialObject.SetActive (false);
			gamePlayObject.SetActive (true);
			hurdleObject.SetActive (true);
			playerObject.SetActive (true);
			setNewQuest ();
			// A finished enumerator cannot run again, so a new one is created, and the field is
			// updated so StopCoroutine targets the running instance.
			StartCoroutine (healthIEnumrator = startHealthBar ());

		} else {
			// The flag is set before the tutorial runs, so the tutorial appears once unless
			// onTutorialButton clears the flag.
			PlayerPrefs.SetInt ("isTutorialShown", 1);
			mainMenuObject.SetActive (false);
			tutorialObject.SetActive (true);
			tutorialThings.SetActive (true);
			CancelInvoke ("startInitialMovement");
			destorySplash ();
		}
	}

	public void onSoundButton()
	{
		SoundManager.instance.playButtonClickSound();
		// Volume toggles between 0 and 1. Any other nonzero volume counts as on and gets muted.
		if (AudioListener.volume == 0) {
			AudioListener.volume = 1;
			soundObjectOne.GetComponent<Image>().sprite = soundOnSprite;
			soundObjectTwo.GetComponent<Image>().sprite = soundOnSprite;
		} else {
			AudioListener.volume = 0;
			soundObjectOne.GetComponent<Image>().sprite = soundOffSprite;
			soundObjectTwo.GetComponent<Image>().sprite = soundOffSprite;

		}
	}

	public void onExitButton()
	{
		SoundManager.instance.playButtonClickSound();
		Application.Quit ();
	}

	public void onRewardedVideoButton()
	{
		SoundManager.instance.playButtonClickSound();
		FindObjectOfType<unityAdsManager>().ShowAd("rewardedVideo");
	}

	public void onReplayButton()
	{
		SoundManager.instance.playButtonClickSound();
		CancelInvoke ("startInitialMovement");
		resetGame ();
		destorySplash ();
		gameOverObejt.SetActive (false);
		gamePlayObject.SetActive (true);
		hurdleObject.SetActive (true);
		// The player is placed back at the fixed point (5,-3,0) before it is reactivated.
		playerObject.transform.position = new Vector3(5f,-3f,0);
		playerObject.SetActive (true);
		setNewQuest ();
		StartCoroutine (healthIEnumrator = startHealthBar ());
		splashObjectParent.SetActive (true);
	}



	void startInitialMovement()
	{
		// Int Random.Range leaves out the maximum, so this is 0 or 1.
		randomNumber = Random.Range (0, 2);
		if (isRight) {
			isRight = false;
			colorNumber = randomNumber;
			tempObject = Instantiate (initialDrops.transform.GetChild (randomNumber).gameObject, startingPosition.transform.position, Quaternion.identity);
		} else {
			isRight = true;
			
			// Children 2 and 3 spawn at the ending side, and colorNumber keeps the child index so
			// it also indexes dropsColor. For example, 1 on one turn picks child 1 at the start,
			// and 0 on the next picks child 2 at the end.
			colorNumber = randomNumber + 2;
			tempObject =  Instantiate (initialDrops.transform.GetChild (randomNumber + 2).gameObject, endingPosition.transform.position,  Quaternion.identity);
		}
		tempObject.transform.SetParent (GameObject.FindGameObjectWithTag("SplashParent").transform);
	}

	IEnumerator changeColor()
	{
		float timeElapsed = 0f;
		float totalTime =  5f;
		while (timeElapsed < totalTime) {
			timeElapsed += Time.deltaTime;
			// Each step blends from the current colour toward dropsColor[colorNumber] with a
			// factor that rises to 1, so the colour converges on the drop colour.
			allObjects[0].GetComponent<Text> ().color = Color.Lerp (allObjects[0].GetComponent<Text> ().color, dropsColor [colorNumber], timeElapsed / totalTime);
			allObjects[1].GetComponent<Image> ().color = Color.Lerp (allObjects[1].GetComponent<Image> ().color, dropsColor [colorNumber], timeElapsed / totalTime);
			allObjects[2].GetComponent<Image> ().color = Color.Lerp (allObjects[1].GetComponent<Image> ().color, dropsColor [colorNumber], timeElapsed / totalTime);
			allObjects[3].GetComponent<Image> ().color = Color.Lerp (allObjects[1].GetComponent<Image> ().color, dropsColor [colorNumber], timeElapsed / totalTime);
			allObjects[4].GetComponent<Image> ().color = Color.Lerp (allObjects[1].GetComponent<Image> ().color, dropsColor [colorNumber], timeElapsed / totalTime);
			yield return new WaitForSeconds (0.2f);
		}
	}

	public void onGameOver()
	{
		// Stopping the drain first keeps startHealthBar from reaching onGameOver a second time.
		StopCoroutine (healthIEnumrator);
		// setPlayer keeps the visible player figure at child index gameLevel, so the splash
		// appears where that figure stands.
		playerPosition = playersObject.transform.GetChild (gameLevel).transform.position;
		GameObject tempInstance = Instantiate (splashObject, new Vector3(playerPosition.x,playerPosition.y,playerPosition.z), Quaternion.identity);
		setSplash (tempInstance);
		tempInstance.transform.SetParent (splashObjectParent.transform);
		// FindGameObjectWithTag returns only an active object, here the current player figure.
		GameObject.FindGameObjectWithTag ("Player").gameObject.SetActive (false);
		SoundManager.instance.playPopSound();
		GetComponent<CameraShake> ().startShaking ();
	}

	public void gameOver() {

		// Ads play only on every second game over; between them, the "video" zone and the
		// default ad alternate.
		if (PlayerPrefs.GetInt ("adsCount") < 1) {
			PlayerPrefs.SetInt ("adsCount", PlayerPrefs.GetInt ("adsCount") + 1);
		} else {
			// isVideoShown is not saved, so after Start clears it the first ad shown uses the
			// "video" zone.
			if (instance.isVideoShown) {
				instance.isVideoShown = false;
				FindObjectOfType<unityAdsManager> ().ShowAd (string.Empty);
			} else {
				instance.isVideoShown = true;
				FindObjectOfType<unityAdsManager> ().ShowAd ("video");
			}
			PlayerPrefs.SetInt ("adsCount", 0);
		}

		scoreText.text = "SCORE " + score;
		highScoreText.text = "HIGHSCORE " + highScore;
		
		destorySplash ();
		InvokeRepeating ("startInitialMovement", 0f, 5f);
		// Only one object tagged Item is found and removed.
		Destroy (GameObject.FindGameObjectWithTag ("Item"));
		gamePlayObject.SetActive (false);
		gameOverObejt.SetActive (true);
		hurdleObject.SetActive (true);
	}

	IEnumerator startHealthBar() {
		// Health drops by a fixed amount per frame, not per second. From full at 0.0005 that is
		// about 2000 frames, so real time depends on frame rate.
		while (healthBarObject.GetComponent<Image> ().fillAmount >= healthBarDecreament) {
			healthBarObject.GetComponent<Image> ().fillAmount -= healthBarDecreament;
			yield return new WaitForEndOfFrame ();
		}
		onGameOver ();
	}

	public void setNewQuest()
	{
		SoundManager.instance.playEatSound();
		score += 1;
		scoreGamePlayText.text = "Score " + score;
		if (score > highScore) {
			highScore = score;
			PlayerPrefs.SetInt ("highScore", highScore);
		}
		// This works out to score divided by 10, capped at 4. For example, score 23 gives level 2.
		if (score < 10) {
			gameLevel = 0;
		} else if (score >= 10 && score < 20) {
			gameLevel = 1;
		} else if (score >= 20 && score < 30) {
			gameLevel = 2;
		} else if (score >= 30 && score < 40) {
			gameLevel = 3;
		} else if (score >= 40) {
			gameLevel = 4;
		}

		// On a level change the background takes dropsColor[gameLevel] and the player figure is
		// swapped, so dropsColor and the players' children need at least five entries.
		if (gameLevel != previousGameLevel) {
			previousGameLevel = gameLevel;
			Handheld.Vibrate();
			blackBG.GetComponent<Animator> ().Play ("BlackBG");
			gamePlayBG.GetComponent<Image> ().color = dropsColor [gameLevel];
			setPlayer ();
		}

		instantiateEatables ();
		// Health is refilled by 0.15 only while fill is at most 0.8. For example, 0.7 becomes
		// 0.85, but 0.85 stays as it is.
		if (healthBarObject.GetComponent<Image> ().fillAmount + 0.2f > 1) {
		}
		else
		healthBarObject.GetComponent<Image>().fillAmount += 0.15f;

	}

	public void resetGame()
	{
		// After a rewarded video the score drops by one instead of resetting, so the next
		// setNewQuest brings it back. For example, 17 becomes 16, then 17 again.
		if (!isRewardingVideo) {
			score = -1;
		} else {
			score -= 1;
			isRewardingVideo = false;
		}
		// The level is zeroed even when the score is kept, so the next setNewQuest recomputes it
		// and replays the level-change effects.
		gameLevel = 0;
		previousGameLevel = 0;
		gamePlayBG.GetComponent<Image> ().color = dropsColor [gameLevel];
		highScore = PlayerPrefs.GetInt("highScore");
		healthBarObject.GetComponent<Image>().fillAmount = 1f;
	}

	void instantiateEatables()
	{
		// The spawn area grows and health drains faster with each level, with divisors 3.5, 3, 2.5
		// and 1.5, then the full extent minus a margin. For example, rightItem 7 gives x within ±2
		// at level 0.
		if (gameLevel == 0) {
			xPosition = instance.rightItem / 3.5f;
			yPosition = instance.upperItem / 3.5f;
			healthBarDecreament = 0.0005f;
			xRandomValue = Random.Range (-xPosition, xPosition);
			yRandomValue = Random.Range (-yPosition, yPosition);
			// Only level 0 retries, by recursion, until the point is more than 2 units from the
			// player.
			if (Vector3.Distance (playerObject.transform.position, new Vector3 (xRandomValue, yRandomValue, 0)) > 2) {
				GameObject tempObject = Instantiate (eatableObject, new Vector3 (xRandomValue, yRandomValue, 0), Quaternion.identity);
				tempObject.GetComponent<Eatable> ().level = Eatable.levelNumber.levelOne;
			} else {
				instantiateEatables ();
			}


		} else if (gameLevel == 1) {

			xPosition = instance.rightItem / 3f;
			yPosition = instance.upperItem / 3f;

			healthBarDecreament = 0.0006f;
			

			GameObject tempObject = Instantiate (eatableObject, new Vector3 (Random.Range (-xPosition, xPosition), Random.Range (-yPosition, yPosition), 0), Quaternion.identity);
			tempObject.GetComponent<Eatable>().level = Eatable.levelNumber.levelTwo;

		} else if (gameLevel == 2) {

			xPosition = instance.rightItem / 2.5f;
			yPosition = instance.upperItem / 2.5f;

			healthBarDecreament = 0.00075f;
			GameObject tempObject = Instantiate (eatableObject, new Vector3 (Random.Range (-xPosition, xPosition), Random.Range (-yPosition, yPosition), 0), Quaternion.identity);
			tempObject.GetComponent<Eatable>().level = Eatable.levelNumber.levelThree;

		} else if (gameLevel == 3) {

			xPosition = instance.rightItem / 1.5f;
			yPosition = instance.upperItem / 1.5f;

			healthBarDecreament = 0.00085f;

			GameObject tempObject = Instantiate (eatableObject, new Vector3 (Random.Range (-xPosition, xPosition), Random.Range (-yPosition, yPosition), 0), Quaternion.identity);
			tempObject.GetComponent<Eatable>().level = Eatable.levelNumber.levelFour;

		} else if (gameLevel == 4) {

			xPosition = instance.rightItem - 1f;
			yPosition = instance.upperItem - 1.5f;

			healthBarDecreament = 0.00095f;
			GameObject tempObject = Instantiate (eatableObject, new Vector3 (Random.Range (-xPosition, xPosition), Random.Range (-yPosition, yPosition), 0), Quaternion.identity);
			tempObject.GetComponent<Eatable>().level = Eatable.levelNumber.LevelFive;

		}
	}

	void destorySplash()
	{
		// Destroy takes effect later in the frame, so the children stay in place and the indices
		// stay valid during the loop.
		for (int i = 0; i < splashObjectParent.transform.childCount; i++) {
			Destroy (splashObjectParent.transform.GetChild (i).gameObject);
		}
	}

	public void onTutorialButton()
	{
		SoundManager.instance.playButtonClickSound();
		// Clearing the flag makes onPlayButton take the tutorial branch.
		PlayerPrefs.SetInt ("isTutorialShown", 0);
		onPlayButton ();
	}

	void setPlayer()
	{
		// Starts from playerObject's position, then uses the last active child's position, so the
		// new figure appears where the old one was.
		Vector3 position = playerObject.transform.position;
		int childCount = playersObject.transform.childCount;
		for (int i = 0; i < childCount; i++) {
			if (playersObject.transform.GetChild (i).gameObject.activeSelf) {
				position = playersObject.transform.GetChild (i).position;
			}
			playersObject.transform.GetChild (i).gameObject.SetActive (false);
		}
		// The players object needs more than gameLevel children, which means five for levels 0 to
		// 4.
		playersObject.transform.GetChild (gameLevel).gameObject.transform.position = position;
		playersObject.transform.GetChild (gameLevel).gameObject.SetActive (true);
	}

	void setSplash(GameObject obj)
	{
		// A gameLevel outside 0 to 4 leaves the splash at its prefab level.
		if (gameLevel == 0) {
			obj.GetComponent<Splashes> ().level = Splashes.levelNumber.levelOne;
		} else if (gameLevel == 1) {
			obj.GetComponent<Splashes> ().level = Splashes.levelNumber.levelTwo;
		} else if (gameLevel == 2) {
			obj.GetComponent<Splashes> ().level = Splashes.levelNumber.levelThree;
		} else if (gameLevel == 3) {
			obj.GetComponent<Splashes> ().level = Splashes.levelNumber.levelFour;
		} else if (gameLevel == 4) {
			obj.GetComponent<Splashes> ().level = Splashes.levelNumber.LevelFive;
		}
	}

}
