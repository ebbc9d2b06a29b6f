/*
 * Builds either the game's scene or a small DragMouseOrbit scene by hand, then lets the command
 * loop press buttons and print the screen. Both builders call start first, which empties the
 * engine and the two registries. Each object then comes from make, which sets position, tag,
 * parent and activity and records the object by name; button also records the action that click
 * runs. build wires GameManager, SoundManager and the scripts' fields to these objects, with the
 * objects under the inactive Prefabs holder serving as originals to copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of a Unity scene: creates the objects, components and prefabs that the editor
/// would, and fills their fields. Sprites and clips are blank placeholders with names.
/// </summary>
public static class Scene {

	/// <summary>
	/// Maps a name to an object. A later make with the same name replaces the entry, so
	/// objects["Eyes"] holds only the last Eyes made, while lookups of "Walls" and "Drop0" rely on
	/// those names being made once.
	/// </summary>
	public static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
	/// <summary>
	/// Names may repeat, as the two "sound" buttons do. click takes the first entry whose object is
	/// active in the hierarchy, so the screen that is showing decides which one is pressed.
	/// </summary>
	static readonly List<(string name, GameObject button, Action press)> buttons = new List<(string, GameObject, Action)>();

	public static void build()
	{
		// Must run before any make: Engine.reset empties the engine's object list, and the statics
		// cleared here would otherwise carry over from an earlier launch.
		start ();
		GameObject managerObject = make ("GameManager");
		GameManager manager = managerObject.AddComponent<GameManager> ();
		managerObject.AddComponent<CameraShake> ();
		managerObject.AddComponent<unityAdsManager> ();
		manager.dropsColor = new[] { new Color32 (70, 160, 240, 255), new Color32 (90, 200, 120, 255), new Color32 (240, 200, 60, 255), new Color32 (240, 130, 50, 255), new Color32 (220, 60, 80, 255) };
		manager.soundOnSprite = new Sprite ("soundOn");
		manager.soundOffSprite = new Sprite ("soundOff");

		GameObject soundObject = make ("SoundManager");
		SoundManager sound = soundObject.AddComponent<SoundManager> ();
		sound.gamePlayBGAudioSource = soundObject.AddComponent<AudioSource> ();
		sound.gameAudioSource = soundObject.AddComponent<AudioSource> ();
		sound.popSound = new AudioClip ("pop");
		sound.eatSound = new AudioClip ("eat");
		sound.buttonClickSound = new AudioClip ("buttonClick");
		sound.gamePlaySound = new AudioClip ("gamePlay");

		// Each wall's inner edge is at the screen's edge, so it is hit by a drop that leaves it.
		manager.hurdleObject = make ("Walls");
		// The side walls are 12 tall and the top and bottom 20 long, more than the view they
		// border: with orthographic size 5 at 960×540 pixels, the view is 10 units high and 10 ×
		// 960/540 ≈ 17.8 wide.
		wall ("Left", PushWallsToCameraSides.ScreenEdge.LEFT, -0.5f, 0f, 1f, 12f);
		wall ("Right", PushWallsToCameraSides.ScreenEdge.RIGHT, 0.5f, 0f, 1f, 12f);
		wall ("Top", PushWallsToCameraSides.ScreenEdge.TOP, 0f, 0.5f, 20f, 1f);
		wall ("Bottom", PushWallsToCameraSides.ScreenEdge.BOTTOM, 0f, -0.5f, 20f, 1f);
		wall ("TopLeft", PushWallsToCameraSides.ScreenEdge.TOPLEFT, -0.5f, 0.5f, 1f, 1f);
		wall ("TopRight", PushWallsToCameraSides.ScreenEdge.TOPRIGHT, 0.5f, 0.5f, 1f, 1f);
		manager.splashObjectParent = make ("SplashParent", tag: "SplashParent");

		manager.startingPosition = make ("StartingPosition", x: -8f, y: 3f);
		manager.endingPosition = make ("EndingPosition", x: 8f, y: -3f);
		GameObject[] targets = { make ("Target0", x: -3f, y: 1f), make ("Target1", x: 3f, y: -1f), make ("Target2", y: 2f) };
		InitialMovement menuDrop = make ("MenuDrop", x: -8f, y: 3f).AddComponent<InitialMovement> ();
		menuDrop.startingObject = manager.startingPosition;
		menuDrop.endingObject = manager.endingPosition;
		menuDrop.speed = 2f;

		// Prefabs lie under an inactive holder, so that only their copies run.
		GameObject prefabs = make ("Prefabs", active: false);
		manager.eatableObject = make ("Eatable", prefabs, tag: "Item");
		manager.eatableObject.AddComponent<Eatable> ().eatableSprites = sprites ("food", 5);
		manager.eatableObject.AddComponent<SpriteRenderer> ();
		// When FadeAnimation is played, the animator waits one second of game time, then sends
		// fadeComplete to every behaviour on its object. Copies made by Instantiate keep this
		// state, since the cloned animator shares the same state table.
		manager.eatableObject.AddComponent<Animator> ().addState ("FadeAnimation", 1f, "fadeComplete");
		manager.eatableObject.AddComponent<Collider> ().size = square (0.5f);
		manager.splashObject = make ("GameOverSplash", prefabs);
		manager.splashObject.AddComponent<Splashes> ().splashSprites = sprites ("splash", 5);
		manager.splashObject.AddComponent<SpriteRenderer> ();
		GameObject menuSplash = make ("MenuSplash", prefabs);
		menuSplash.AddComponent<Splash> ().splashSprites = sprites ("menuSplash", 4);
		menuSplash.AddComponent<SpriteRenderer> ();
		manager.initialDrops = make ("InitialDrops", prefabs);
		for (int i = 0; i < 4; i++) {
			GameObject drop = make ("InitialDrop" + i, manager.initialDrops);
			Movement movement = drop.AddComponent<Movement> ();
			movement.dropNumber = i;
			movement.splashObject = menuSplash;
			movement.targets = targets;
			// When the InitialDrops holder is copied by Instantiate, this field is pointed at the
			// copy's own Eyes, because Eyes lies inside the copied tree. splashObject lies outside
			// that tree, and targets is an array, which remapping skips, so both keep pointing at
			// MenuSplash and the scene's targets.
			movement.eyesObject = make ("Eyes", drop);
			drop.AddComponent<SpriteRenderer> ().sprite = new Sprite ("menuDrop" + i);
		}
		GameObject echo = make ("Echo", prefabs);
		echo.AddComponent<SpriteRenderer> ().sprite = new Sprite ("echo");

		manager.playersObject = make ("Players");
		for (int i = 0; i < 5; i++) {
			// Five inactive player drops at (5, -3). The Eyes child is made at the same point
			// because make sets the world position, not a position relative to the parent.
			GameObject drop = make ("Drop" + i, manager.playersObject, 5f, -3f, "Player", false);
			drop.AddComponent<CircleMovement> ().eyesObject = make ("Eyes", drop, 5f, -3f);
			// Trigger boxes meet when their centres are closer than half their summed sizes on
			// both axes. A drop (0.6) and a food item (0.5) touch once |dx| and |dy| are both
			// under 0.55.
			drop.AddComponent<Collider> ().size = square (0.6f);
			drop.AddComponent<SpriteRenderer> ().sprite = new Sprite ("drop" + i);
			Effect effect = drop.AddComponent<Effect> ();
			effect.echo = echo;
			effect.startTimeBtwSpawns = 0.1f;
		}
		manager.playerObject = objects["Drop0"];

		// TutorialThings is inactive, so the tutorial drop, food and hand inside it get no Awake,
		// Start, Update or trigger checks until it is turned on.
		manager.tutorialThings = make ("TutorialThings", active: false);
		GameObject tutorialDrop = make ("TutorialDrop", manager.tutorialThings, 4f, -2f, "Player");
		tutorialDrop.AddComponent<TutorialDrop> ().eyesObject = make ("Eyes", tutorialDrop, 4f, -2f);
		tutorialDrop.AddComponent<Collider> ().size = square (0.6f);
		GameObject tutorialFood = make ("TutorialFood", manager.tutorialThings, -1.5f, 1.5f, "Item");
		tutorialFood.AddComponent<Eatable> ();
		tutorialFood.AddComponent<SpriteRenderer> ().sprite = new Sprite ("food0");
		tutorialFood.AddComponent<Collider> ().size = square (0.5f);
		Hand hand = make ("Hand", manager.tutorialThings).AddComponent<Hand> ();
		hand.dropObject = tutorialDrop;
		hand.eatableObject = tutorialFood;

		manager.blackBG = make ("BlackBG");
		manager.blackBG.AddComponent<Animator> ().addState ("BlackBG", 1f);

		// Only the main menu starts active, while the game play, game over and tutorial screens
		// start inactive. At first, click therefore finds only the play, tutorial, sound and exit
		// buttons.
		manager.mainMenuObject = make ("MainMenu");
		button ("play", manager.mainMenuObject, manager.onPlayButton);
		button ("tutorial", manager.mainMenuObject, manager.onTutorialButton);
		manager.soundObjectOne = button ("sound", manager.mainMenuObject, manager.onSoundButton);
		button ("exit", manager.mainMenuObject, manager.onExitButton);
		manager.gamePlayObject = make ("GamePlay", active: false);
		manager.scoreGamePlayText = make ("Score", manager.gamePlayObject).AddComponent<Text> ();
		manager.healthBarObject = make ("HealthBar", manager.gamePlayObject);
		manager.healthBarObject.AddComponent<Image> ();
		manager.gamePlayBG = make ("GamePlayBG", manager.gamePlayObject);
		manager.gamePlayBG.AddComponent<Image> ();
		manager.gameOverObejt = make ("GameOver", active: false);
		manager.scoreText = make ("GameOverScore", manager.gameOverObejt).AddComponent<Text> ();
		manager.highScoreText = make ("HighScore", manager.gameOverObejt).AddComponent<Text> ();
		button ("replay", manager.gameOverObejt, manager.onReplayButton);
		button ("rewarded", manager.gameOverObejt, manager.onRewardedVideoButton);
		manager.soundObjectTwo = button ("sound", manager.gameOverObejt, manager.onSoundButton);
		manager.soundObjectOne.GetComponent<Image> ().sprite = manager.soundObjectTwo.GetComponent<Image> ().sprite = manager.soundOnSprite;
		// While this object is inactive, FindGameObjectWithTag("Tutorial") returns null, because
		// that search matches only objects active in the hierarchy.
		manager.tutorialObject = make ("Tutorial", tag: "Tutorial", active: false);
		Tutorial tutorial = manager.tutorialObject.AddComponent<Tutorial> ();
		tutorial.text = make ("TutorialText", manager.tutorialObject).AddComponent<Text> ();
		tutorial.startButton = button ("start", manager.tutorialObject, manager.onPlayButton);
		tutorial.startButton.SetActive (false);
	}

	/// <summary>
	/// The small scene for DragMouseOrbit: a circle, an item beside it and the NewCircle prefab.
	/// </summary>
	public static void buildOrbit()
	{
		start ();
		GameObject newCircle = make ("NewCircle", make ("Prefabs", active: false));
		newCircle.AddComponent<SpriteRenderer> ().sprite = new Sprite ("circle");
		GameObject circle = make ("Circle");
		circle.AddComponent<DragMouseOrbit> ().newCircle = newCircle;
		// Triggers pair only colliders of the same class, so this Collider2D meets the Item's
		// Collider2D. At the start they are 3 apart, more than the 1 needed to overlap.
		circle.AddComponent<Collider2D> ().size = square (1f);
		circle.AddComponent<SpriteRenderer> ().sprite = new Sprite ("circle");
		make ("Item", x: 3f, tag: "Item").AddComponent<Collider2D> ().size = square (1f);
	}

	/// <summary>
	/// Presses the button NAME when it is on screen.
	/// </summary>
	public static void click(string name)
	{
		// With no match, FirstOrDefault gives the default tuple, whose press is null; that null
		// signals that no button was found.
		var found = buttons.FirstOrDefault (b => b.name == name && b.button.activeInHierarchy);
		if (found.press == null) {
			Console.WriteLine (name + " is not on screen");
		} else {
			found.press ();
		}
	}

	/// <summary>
	/// Prints each active object, its screen position in pixels and what it shows.
	/// </summary>
	public static void show()
	{
		foreach (GameObject obj in Engine.objects.Where (o => o.activeInHierarchy)) {
			// The camera sits at the origin in x and y, with size 5 and 960×540 pixels.
			// StartingPosition at (-8, 3) therefore maps to x = (-8/17.78 + 0.5) × 960 = 48 and y
			// = (3/10 + 0.5) × 540 = 432. Math.Round rounds halves to even.
			Vector3 position = Camera.main.WorldToScreenPoint (obj.transform.position);
			string line = obj.name + " (" + Math.Round (position.x) + ", " + Math.Round (position.y) + ")";
			SpriteRenderer renderer = obj.GetComponent<SpriteRenderer> ();
			Image image = obj.GetComponent<Image> ();
			Text text = obj.GetComponent<Text> ();
			Animator animator = obj.GetComponent<Animator> ();
			if (renderer != null && renderer.sprite != null) line += " sprite " + renderer.sprite.name;
			if (image != null) line += (image.sprite != null ? " sprite " + image.sprite.name : "") + " fill " + image.fillAmount.ToString ("0.00") + " color " + image.color;
			if (text != null) line += " \"" + text.text + "\"";
			if (animator != null && animator.playing != null) line += " playing " + animator.playing;
			Console.WriteLine (line);
		}
	}

	// A fresh launch: an empty engine and no GameManager or SoundManager yet.
	static void start()
	{
		Engine.reset ();
		objects.Clear ();
		buttons.Clear ();
		GameManager.instance = null;
		SoundManager.instance = null;
		make ("Main Camera", z: -10f).AddComponent<Camera> ();
	}

	static GameObject make(string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = "Untagged", bool active = true, float z = 0f)
	{
		GameObject obj = new GameObject (name) { tag = tag };
		obj.transform.position = new Vector3 (x, y, z);
		obj.transform.SetParent (parent?.transform);
		// An object made inactive here also hides every object made under it, as activeInHierarchy
		// checks each parent in turn.
		obj.SetActive (active);
		objects[name] = obj;
		return obj;
	}

	static GameObject button(string name, GameObject parent, Action press)
	{
		GameObject obj = make (name, parent);
		obj.AddComponent<Image> ();
		buttons.Add ((name, obj, press));
		return obj;
	}

	static void wall(string name, PushWallsToCameraSides.ScreenEdge edge, float xOffset, float yOffset, float width, float height)
	{
		// Needs the Walls object to exist already; otherwise objects["Walls"] throws
		// KeyNotFoundException.
		GameObject obj = make (name, objects["Walls"], tag: "Hurdle");
		PushWallsToCameraSides push = obj.AddComponent<PushWallsToCameraSides> ();
		push.screenEdge = edge;
		push.xOffset = xOffset;
		push.yOffset = yOffset;
		obj.AddComponent<Collider> ().size = new Vector3 (width, height, 0f);
	}

	static Sprite[] sprites(string name, int count)
	{
		return Enumerable.Range (0, count).Select (i => new Sprite (name + i)).ToArray ();
	}

	static Vector3 square(float size)
	{
		return new Vector3 (size, size, 0f);
	}
}
