using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game (or, with the argument orbit, the DragMouseOrbit scene) and plays it by typed
/// commands, one a line: down X Y, up, wait S, click NAME, show. Each is followed by one frame or
/// more; end of input, or the exit button, ends it.
/// </summary>
public static class Program {

	public static void Main(string[] args)
	{
		PlayerPrefs.open ("prefs.txt");
		launch (args.Length > 0 && args[0] == "orbit");
		run (Console.In);
	}

	public static void launch(bool orbit = false)
	{
		if (orbit) {
			Scene.buildOrbit ();
		} else {
			Scene.build ();
		}
		Engine.frame ();
	}

	public static void run(TextReader input)
	{
		string line;
		while (!Application.quit && (line = input.ReadLine ()) != null) {
			command (line.Split (' ', StringSplitOptions.RemoveEmptyEntries));
		}
	}

	static void command(string[] words)
	{
		switch (words.Length > 0 ? words[0] : "") {
		case "down":
			Input.press (number (words[1]), number (words[2]));
			break;
		case "up":
			Input.release ();
			break;
		case "wait":
			Engine.run (number (words[1]));
			return;
		case "click":
			Scene.click (words[1]);
			break;
		case "show":
			Scene.show ();
			break;
		default:
			Console.WriteLine ("commands: down X Y, up, wait S, click NAME, show");
			break;
		}
		Engine.frame ();
	}

	static float number(string word)
	{
		return float.Parse (word, CultureInfo.InvariantCulture);
	}
}
