/*
 * Plays the game end to end through its text commands: each test launches the program, feeds it
 * newline-separated lines such as click, down, up and wait through Program.run, then checks scene
 * objects, GameManager fields, saved preferences and console text. Console output is redirected
 * into this instance's StringWriter, so sounds, ads and vibrations are asserted as printed lines.
 * xUnit builds a new GameTests for every test, so each gets its own writer and its own temporary
 * preferences file, opened before any launch. The helper properties look objects up again on every
 * access, so they follow objects that appear or vanish mid-run.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene as a player would: frames, presses at screen pixels, buttons by name.
/// </summary>
public class GameTests {

	/// <summary>
	/// Everything the game prints lands here; some tests clear it first so that only later lines
	/// are searched or counted.
	/// </summary>
	readonly StringWriter output = new StringWriter ();
	/// <summary>
	/// A fresh temp file per test keeps the tutorial flag and high score from leaking between
	/// tests; the relaunch test reopens this same path to read what was saved.
	/// </summary>
	readonly string prefs = Path.GetTempFileName ();

	static GameManager game => GameManager.instance;
	static GameObject drop => GameObject.FindGameObjectWithTag ("Player");
	/// <summary>
	/// Takes the last active Item in the list, so after an eat it returns the newly spawned food
	/// rather than the one just eaten.
	/// </summary>
	static GameObject food => Engine.objects.Last (o => o.tag == "Item" && o.activeInHierarchy);
	/// <summary>
	/// Health is the bar image's fill fraction, 1 when full as after a plain replay; tests also
	/// write it directly to stage a case.
	/// </summary>
	static float health => game.healthBarObject.GetComponent<Image> ().fillAmount;
	static Transform splashes => game.splashObjectParent.transform;

	public GameTests()
	{
		Console.SetOut (output);
		// Runs before any Program.launch so the game reads and writes this test's file.
		PlayerPrefs.open (prefs);
	}

	static void run(string commands)
	{
		Program.run (new StringReader (commands));
	}

	static string down(Vector3 world)
	{
		// Turns a world point into the screen pixel the main camera draws it at, so a press lands
		// on that world spot.
		Vector3 pixel = Camera.main.WorldToScreenPoint (world);
		// Invariant formatting keeps the decimal separator a dot on every machine.
		return FormattableString.Invariant ($"down {pixel.x} {pixel.y}\n");
	}

	static void play()
	{
		// With the flag set, click play goes straight to gameplay; without it the tutorial opens,
		// as the tutorial test shows.
		PlayerPrefs.SetInt ("isTutorialShown", 1);
		Program.launch ();
		run ("click play");
	}

	// Holds at the midpoint of drop and food until the drop has orbited onto the food.
	static void eat()
	{
		int score = game.score;
		// The midpoint is as far from the food as from the drop, so the circle the drop follows
		// around it passes through the food.
		run (down ((drop.transform.position + food.transform.position) / 2));
		// Stops as soon as the score changes, and after 120 frames at most, so a missed eat ends
		// instead of hanging.
		for (int i = 0; i < 120 && game.score == score; i++) {
			Engine.frame ();
		}
		run ("up");
	}

	// From the drop's starting spot, an orbit about the screen's centre reaches the top wall.
	static void hitWall()
	{
		// 480 270 is the centre of a 960 by 540 screen; one second of holding reaches the wall,
		// and half a second after release the game-over screen is up.
		run ("down 480 270\nwait 1\nup\nwait 0.5");
	}

	// Puts the drop onto obj, as an orbit would, for two frames.
	static void touch(GameObject obj)
	{
		// Moving the drop directly is quicker and surer than steering it there.
		drop.transform.position = obj.transform.position;
		run ("wait 0.03");
	}

	[Fact]
	public void launchPlaysMusicAndSendsMenuDropsThatTurnIntoSplashes()
	{
		Program.launch ();
		Assert.Contains ("sound gamePlay", output.ToString ());
		Movement first = splashes.GetChild (0).GetComponent<Movement> ();
		// The first menu drop starts at startingPosition, and the newest one after five seconds
		// has reached endingPosition.
		Assert.Equal (game.startingPosition.transform.position, first.transform.position);
		run ("wait 5");
		Movement second = splashes.GetChild (splashes.childCount - 1).GetComponent<Movement> ();
		Assert.Equal (game.endingPosition.transform.position, second.transform.position);
		Assert.InRange (first.dropNumber, 0, 1);
		Assert.InRange (second.dropNumber, 2, 3);
		run ("wait 25");
		string[] splashed = Engine.objects.Where (o => o.activeInHierarchy && o.GetComponent<Splash> () != null).Select (o => o.GetComponent<SpriteRenderer> ().sprite.name).ToArray ();
		Assert.Contains ("menuSplash" + first.dropNumber, splashed);
		Assert.Contains ("menuSplash" + second.dropNumber, splashed);
		// The MenuDrop template itself never joins the engine's live objects.
		Assert.DoesNotContain (Scene.objects["MenuDrop"], Engine.objects);
	}

	[Fact]
	public void firstPlayOpensTheTutorialWhoseDropEatsAtTheHandsPoint()
	{
		Program.launch ();
		Text text = game.tutorialObject.GetComponent<Tutorial> ().text;
		GameObject tutorialFood = Scene.objects["TutorialFood"];
		Vector3 foodPosition = tutorialFood.transform.position;
		run ("click play\nclick start");
		// Before the tutorial's drop has eaten, start is not shown: the command prints this and
		// gameplay stays off, though the tutorial flag is already saved.
		Assert.Contains ("start is not on screen", output.ToString ());
		Assert.False (game.gamePlayObject.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("isTutorialShown"));
		Assert.StartsWith ("Click where index finger points", text.text);
		run (down (Scene.objects["Hand"].transform.position) + "wait 1.5\nup");
		Assert.NotEqual (foodPosition, tutorialFood.transform.position);
		Assert.Equal ("Click the start button when you are ready. ", text.text);
		run ("click start");
		Assert.True (game.gamePlayObject.activeSelf);
		Assert.False (game.tutorialObject.activeSelf);
	}

	[Fact]
	public void holdingAtTheMidpointEatsTheFood()
	{
		play ();
		GameObject eaten = food;
		// Half health leaves room for the top-up after eating to show as a rise past 0.6.
		game.healthBarObject.GetComponent<Image> ().fillAmount = 0.5f;
		eat ();
		Assert.DoesNotContain (eaten, Engine.objects);
		Assert.Contains ("sound eat", output.ToString ());
		Assert.Equal ("Score 1", game.scoreGamePlayText.text);
		Assert.NotSame (eaten, food);
		// Food spawns within the item bounds divided by 3.5; at 16:9, rightItem is 5 × 16/9 + 0.5
		// ≈ 9.39, so x stays within about ±2.68.
		Assert.InRange (food.transform.position.x, -game.rightItem / 3.5f, game.rightItem / 3.5f);
		Assert.InRange (food.transform.position.y, -game.upperItem / 3.5f, game.upperItem / 3.5f);
		Assert.True (health > 0.6f);
		Assert.Equal (1, PlayerPrefs.GetInt ("highScore"));
	}

	[Fact]
	public void everyTenPointsChangeTheLevelAndItsFoodFades()
	{
		play ();
		// Score 9 means this one eat crosses 10 into level 1.
		game.score = 9;
		output.GetStringBuilder ().Clear ();
		eat ();
		// The first five children of playersObject are one drop per level, indexed by level.
		GameObject[] drops = Enumerable.Range (0, 5).Select (i => game.playersObject.transform.GetChild (i).gameObject).ToArray ();
		Assert.True (drops[1].activeSelf);
		Assert.False (drops[0].activeSelf);
		// The level 1 drop takes over exactly where the level 0 drop was.
		Assert.Equal (drops[0].transform.position, drops[1].transform.position);
		Assert.Equal ((Color)game.dropsColor[1], game.gamePlayBG.GetComponent<Image> ().color);
		Assert.Equal ("BlackBG", game.blackBG.GetComponent<Animator> ().playing);
		// Split gives one more piece than there are matches, so minus one counts exactly two
		// vibrate lines.
		Assert.Equal (2, output.ToString ().Split ("vibrate").Length - 1);
		Assert.Equal ("food1", food.GetComponent<SpriteRenderer> ().sprite.name);

		game.score = 19;
		Vector3 spot = food.transform.position;
		touch (food);
		Assert.True (drops[2].activeSelf);
		// The level 2 drop appears at the spot of the food it ate.
		Assert.Equal (spot, drops[2].transform.position);

		game.score = 29;
		touch (food);
		Assert.Equal ("food3", food.GetComponent<SpriteRenderer> ().sprite.name);
		// At level 3 the score still reads 30 after 1.9 s but 31 after 1.2 s more, so points also
		// come with time.
		run ("wait 1.9");
		Assert.Equal (30, game.score);
		run ("wait 1.2");
		Assert.Equal (31, game.score);

		game.score = 39;
		touch (food);
		Assert.Equal ("food4", food.GetComponent<SpriteRenderer> ().sprite.name);
		// At level 4 the extra point is there after only 1.1 s.
		run ("wait 1.1");
		Assert.Equal (41, game.score);
	}

	[Fact]
	public void aWallHitSplashesShakesAndEndsTheRun()
	{
		play ();
		// Holding at the centre for 0.7 s brings the drop into a wall while still pressed.
		run ("down 480 270\nwait 0.7");
		Assert.False (game.playerObject.activeSelf);
		Assert.Equal ("splash0", splashes.GetChild (splashes.childCount - 1).GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Contains ("sound pop", output.ToString ());
		// The camera is shaken away from its rest spot and is back there half a second after
		// release.
		Assert.NotEqual (new Vector3 (0f, 0f, -10f), Camera.main.transform.position);
		run ("up\nwait 0.5");
		Assert.Equal (new Vector3 (0f, 0f, -10f), Camera.main.transform.position);
		Assert.True (game.gameOverObejt.activeSelf);
		Assert.False (game.gamePlayObject.activeSelf);
		Assert.Equal ("SCORE " + game.score, game.scoreText.text);
		Assert.Equal ("HIGHSCORE " + game.highScore, game.highScoreText.text);
		Assert.Null (GameObject.FindGameObjectWithTag ("Item"));
		Assert.StartsWith ("InitialDrop", splashes.GetChild (0).gameObject.name);
	}

	[Fact]
	public void anEmptyHealthBarEndsEachRun()
	{
		play ();
		game.score = 9;
		touch (food);
		// 34 s without eating empties the bar at level 1.
		run ("wait 34");
		Assert.True (game.gameOverObejt.activeSelf);
		Assert.Equal ("SCORE 10", game.scoreText.text);
		// A level 0 run after a level 1 run drains at level 0's pace again.
		run ("click replay\nwait 30");
		Assert.True (game.gamePlayObject.activeSelf);
		// 30 s then 4 more bracket the moment the level 0 bar runs out.
		run ("wait 4");
		Assert.False (game.playerObject.activeSelf);
		Assert.True (game.gameOverObejt.activeSelf);
	}

	[Fact]
	public void replayStartsOverUnlessARewardedVideoWasWatched()
	{
		play ();
		game.score = 5;
		hitWall ();
		float fill = health;
		run ("wait 34");
		// Once the run is over the bar no longer drains.
		Assert.Equal (fill, health);
		int score = game.score;
		// Watching the rewarded video before replay carries the score and the run on.
		run ("click rewarded\nclick replay");
		Assert.Contains ("ad rewardedVideo", output.ToString ());
		Assert.Equal ("Score " + score, game.scoreGamePlayText.text);
		Assert.True (game.playerObject.activeSelf);
		hitWall ();
		run ("click replay");
		Assert.Equal ("Score 0", game.scoreGamePlayText.text);
		// A plain replay resets both score and health.
		Assert.Equal (1f, health, 0.01f);
	}

	[Fact]
	public void everySecondGameOverShowsAVideoThatGivesNoReward()
	{
		play ();
		hitWall ();
		Assert.DoesNotContain ("ad ", output.ToString ());
		run ("click replay");
		hitWall ();
		Assert.Contains ("ad video", output.ToString ());
		run ("click replay");
		Assert.Equal ("Score 0", game.scoreGamePlayText.text);
		output.GetStringBuilder ().Clear ();
		hitWall ();
		// After the second game over shows a video, the third shows none again.
		Assert.DoesNotContain ("ad ", output.ToString ());
	}

	[Fact]
	public void theSoundButtonMutesAndUnmutes()
	{
		Program.launch ();
		run ("click sound");
		Assert.Equal (0f, AudioListener.volume);
		Assert.Equal ("soundOff", game.soundObjectOne.GetComponent<Image> ().sprite.name);
		Assert.Equal ("soundOff", game.soundObjectTwo.GetComponent<Image> ().sprite.name);
		run ("click sound");
		Assert.Equal (1f, AudioListener.volume);
		Assert.Equal ("soundOn", game.soundObjectTwo.GetComponent<Image> ().sprite.name);
	}

	[Fact]
	public void exitEndsTheProgram()
	{
		Program.launch ();
		run ("click exit\nclick play");
		// Quitting sets the flag; the later play click leaves the main menu up.
		Assert.True (Application.quit);
		Assert.True (game.mainMenuObject.activeSelf);
	}

	[Fact]
	public void theTutorialButtonShowsTheTutorialAgain()
	{
		PlayerPrefs.SetInt ("isTutorialShown", 1);
		Program.launch ();
		run ("click tutorial");
		Assert.True (game.tutorialObject.activeSelf);
		Assert.True (game.tutorialThings.activeSelf);
		Assert.StartsWith ("Click where", game.tutorialObject.GetComponent<Tutorial> ().text.text);
	}

	[Fact]
	public void aNewLaunchRemembersTheTutorialAndTheHighScore()
	{
		Program.launch ();
		run ("click play");
		// Touching the tutorial food stands in for the hand press and brings up start.
		touch (Scene.objects["TutorialFood"]);
		run ("click start");
		eat ();
		// Reopening the same file before a new launch reads back what the last run saved.
		PlayerPrefs.open (prefs);
		Program.launch ();
		run ("click play");
		Assert.True (game.gamePlayObject.activeSelf);
		Assert.Equal (1, game.highScore);
	}

	[Fact]
	public void echoesFollowTheDropAndFadeAfterHalfASecond()
	{
		play ();
		run ("down 480 270\nwait 0.3");
		GameObject[] echoes = Engine.objects.Where (o => o.name == "Echo(Clone)").ToArray ();
		// While held, no two echoes share a position, so each marks a different point on the path.
		Assert.Equal (echoes.Length, echoes.Select (e => e.transform.position).Distinct ().Count ());
		run ("up\nwait 1");
		echoes = Engine.objects.Where (o => o.name == "Echo(Clone)").ToArray ();
		Assert.InRange (echoes.Length, 4, 5);
		// After release the remaining 4 or 5 echoes all sit on the drop.
		Assert.All (echoes, e => Assert.Equal (drop.transform.position, e.transform.position));
	}

	[Fact]
	public void theOrbitSceneCircleMakesANewCircleWhereItWasPressed()
	{
		// With true, launch opens the scene that holds Circle.
		Program.launch (true);
		GameObject circle = Scene.objects["Circle"];
		Vector3 pressed = new Vector3 (1.5f, 0f, 0f);
		run (down (pressed) + "wait 0.5");
		Assert.NotEqual (new Vector3 (), circle.transform.position);
		// Circle starts at the origin, 1.5 units from the press, and stays on that radius as it
		// circles the pressed point, to 3 decimal places.
		Assert.Equal (1.5f, Vector3.Distance (pressed, circle.transform.position), 3);
		run ("wait 0.6");
		Assert.Equal (pressed, Engine.objects.Single (o => o.name == "NewCircle(Clone)").transform.position);
	}

	[Fact]
	public void eachLevelStartsAtItsScoreWithItsFoodAndSplash()
	{
		play ();
		for (int level = 1; level < 5; level++) {
			// Two short of the level's score: the first touch stays in the old level and the
			// second crosses into the new one.
			game.score = level * 10 - 2;
			touch (food);
			Assert.Equal (level - 1, game.gameLevel);
			touch (food);
			Assert.Equal (level, game.gameLevel);
			Assert.Equal ("food" + level, food.GetComponent<SpriteRenderer> ().sprite.name);
			// Touching the Right wall ends the run and leaves that level's splash as the newest
			// child.
			touch (Scene.objects["Right"]);
			Assert.Equal ("splash" + level, splashes.GetChild (splashes.childCount - 1).GetComponent<SpriteRenderer> ().sprite.name);
			run ("wait 1\nclick replay");
		}
	}

	[Fact]
	public void healthIsToppedUpOnlyWhileItStaysWithinTheBar()
	{
		play ();
		game.healthBarObject.GetComponent<Image> ().fillAmount = 0.9f;
		touch (food);
		Assert.True (health < 0.9f);
		game.healthBarObject.GetComponent<Image> ().fillAmount = 0.7f;
		touch (food);
		Assert.True (health > 0.8f);
	}

	[Fact]
	public void levelOneFoodAppearsAtLeastTwoUnitsFromTheDrop()
	{
		play ();
		for (int i = 0; i < 20; i++) {
			// Resetting to 0 on each pass keeps every spawn at the same level, so 20 spawns are
			// sampled under one rule.
			game.score = 0;
			touch (food);
			Assert.True (Vector3.Distance (food.transform.position, drop.transform.position) > 2f);
		}
	}

	[Fact]
	public void theWallsSitJustOffScreenAndReportTheirBounds()
	{
		Program.launch ();
		// Top sits half a unit past a half-height of 5, so aspect × 5 is the half-width; at 16:9
		// that is about 8.89 and the side walls sit at about ±9.39.
		float width = Camera.main.aspect * 5f;
		Assert.Equal (new Vector3 (-width - 0.5f, 0f, 0f), Scene.objects["Left"].transform.position);
		Assert.Equal (new Vector3 (width + 0.5f, 0f, 0f), Scene.objects["Right"].transform.position);
		Assert.Equal (new Vector3 (0f, 5.5f, 0f), Scene.objects["Top"].transform.position);
		Assert.Equal (new Vector3 (0f, -5.5f, 0f), Scene.objects["Bottom"].transform.position);
		Assert.Equal (new Vector3 (-width - 0.5f, 5.5f, 0f), Scene.objects["TopLeft"].transform.position);
		Assert.Equal (new Vector3 (width + 0.5f, 5.5f, 0f), Scene.objects["TopRight"].transform.position);
		// The four bounds fields match the walls' coordinates in left, right, upper, lower order.
		Assert.Equal (new[] { -width - 0.5f, width + 0.5f, 5.5f, -5.5f }, new[] { game.leftItem, game.rightItem, game.upperItem, game.lowerItem });
	}
}
