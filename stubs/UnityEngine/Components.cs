// Stand-in for the Unity engine's components and services that the game's scripts call: camera,
// colliders, animator, sprites, audio, PlayerPrefs, logging. What a player would see or hear is
// printed. Not Unity; see README.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Camera : Component {
		public float orthographicSize = 5f;
		public int pixelWidth = 960, pixelHeight = 540;
		public float aspect => (float)pixelWidth / pixelHeight;
		public static Camera main => Object.FindObjectOfType<Camera>();

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return transform.position + new Vector3((position.x / pixelWidth - 0.5f) * 2f * orthographicSize * aspect, (position.y / pixelHeight - 0.5f) * 2f * orthographicSize, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 offset = position - transform.position;
			return new Vector3((offset.x / (2f * orthographicSize * aspect) + 0.5f) * pixelWidth, (offset.y / (2f * orthographicSize) + 0.5f) * pixelHeight, offset.z);
		}
	}

	// Box colliders in the XY plane; the host part sets their size.
	public class Collider : Component {
		public Vector3 size;
	}

	public class Collider2D : Component {
		public Vector3 size;
	}

	// Plays a state for the length the host part gives it, then sends the state's animation event.
	public class Animator : Component {
		readonly Dictionary<string, (float length, string animationEvent)> states = new Dictionary<string, (float, string)>();
		public string playing { get; private set; }
		float end;

		public void addState(string state, float length, string animationEvent = null) {
			states[state] = (length, animationEvent);
		}

		public void Play(string stateName) {
			playing = stateName;
			end = Time.time + states[stateName].length;
		}

		internal void advance() {
			if (playing != null && Time.time >= end) {
				string animationEvent = states[playing].animationEvent;
				playing = null;
				if (animationEvent != null) {
					Engine.sendAll(gameObject, animationEvent);
				}
			}
		}
	}

	// Sprites and clips are named blank placeholders.
	public class Sprite : Object {
		public Sprite(string name) {
			this.name = name;
		}
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	public class AudioSource : Component {
		public AudioClip clip;

		public void Play() {
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip sound) {
			if (AudioListener.volume > 0f) {
				Console.WriteLine("sound " + sound.name);
			}
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	// Kept in a small text file, one key=value a line, so that the values outlive the program.
	public static class PlayerPrefs {
		static string path;
		static Dictionary<string, int> values;

		public static void open(string file) {
			path = file;
			values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static int GetInt(string key) {
			return values.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("error: " + message);
		}
	}

	public static class Handheld {
		public static void Vibrate() {
			Console.WriteLine("vibrate");
		}
	}

	public static class Application {
		// Set by Quit; the host part ends when it sees it.
		public static bool quit;

		public static void Quit() {
			quit = true;
		}
	}
}
