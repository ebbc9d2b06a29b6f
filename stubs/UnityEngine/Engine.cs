// Stand-in for the Unity engine's player loop, time and input, driven by the host part (example/):
// each frame runs Awake, Start, Update, invokes, coroutines, LateUpdate, trigger messages,
// animation events and destroys. Not Unity; see README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public int frame;
			public float time;
		}

		internal class Invocation {
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float repeatRate;
		}

		const float epsilon = 0.0001f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> coroutines = new List<Routine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
		static readonly Dictionary<GameObject, float> destroys = new Dictionary<GameObject, float>();
		static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();
		static int frameCount;

		// A fresh launch: no objects, time 0, sound on, random numbers from the start.
		public static void reset() {
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			awoken.Clear();
			started.Clear();
			destroys.Clear();
			touching.Clear();
			frameCount = 0;
			Time.time = 0f;
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
			Random.generator = new System.Random(0);
			Application.quit = false;
		}

		public static void run(float seconds) {
			// Game time advances a fixed 1/60 second per frame, unlike Unity's measured frame
			// time. For example, wait 0.5 runs 30 frames, and wait 0 still runs one.
			int frames = Math.Max(1, (int)Math.Round(seconds * 60f));
			for (int i = 0; i < frames; i++) {
				frame();
			}
		}

		public static void frame() {
			List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in live) {
				if (behaviour.gameObject.activeInHierarchy && awoken.Add(behaviour)) {
					send(behaviour, "Awake");
				}
			}
			foreach (MonoBehaviour behaviour in live) {
				if (behaviour.gameObject.activeInHierarchy && awoken.Contains(behaviour) && started.Add(behaviour)) {
					send(behaviour, "Start");
				}
			}
			each(live, "Update");
			foreach (Invocation invocation in invokes.Where(i => i.time <= Time.time + epsilon).ToList()) {
				if (invokes.Contains(invocation)) {
					if (invocation.repeatRate > 0f) {
						invocation.time += invocation.repeatRate;
					} else {
						invokes.Remove(invocation);
					}
					send(invocation.owner, invocation.method);
				}
			}
			foreach (Routine routine in coroutines.Where(r => r.frame < frameCount && r.time <= Time.time + epsilon).ToList()) {
				if (coroutines.Contains(routine)) {
					step(routine);
				}
			}
			each(live, "LateUpdate");
			triggers();
			foreach (Animator animator in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Animator>()).ToList()) {
				animator.advance();
			}
			foreach (GameObject obj in destroys.Where(d => d.Value <= Time.time + epsilon).Select(d => d.Key).ToList()) {
				destroys.Remove(obj);
				obj.transform.SetParent(null);
				markDestroyed(obj);
			}
			objects.RemoveAll(o => o.destroyed);
			coroutines.RemoveAll(r => r.owner.gameObject.destroyed);
			invokes.RemoveAll(i => i.owner.gameObject.destroyed);
			Input.endFrame();
			Time.time += Time.deltaTime;
			frameCount++;
		}

		internal static void destroyAt(GameObject obj, float time) {
			destroys[obj] = destroys.TryGetValue(obj, out float earlier) ? Math.Min(earlier, time) : time;
		}

		static void markDestroyed(GameObject obj) {
			obj.destroyed = true;
			foreach (Transform child in obj.transform.children) {
				markDestroyed(child.gameObject);
			}
		}

		internal static void startCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var entry = new Routine { owner = owner, routine = routine };
			coroutines.Add(entry);
			step(entry);
		}

		// Runs a coroutine to its next yield; null and WaitForEndOfFrame resume in the next frame,
		// WaitForSeconds after that much game time.
		static void step(Routine routine) {
			if (!routine.owner.gameObject.activeInHierarchy || !routine.routine.MoveNext()) {
				coroutines.Remove(routine);
				return;
			}
			routine.frame = frameCount;
			routine.time = Time.time + (routine.routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
		}

		static void each(List<MonoBehaviour> behaviours, string message) {
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy)) {
				send(behaviour, message);
			}
		}

		// Messages are found by name, private methods included, as Unity finds them.
		internal static void send(MonoBehaviour behaviour, string message, params object[] args) {
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && method.GetParameters().Length == args.Length) {
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		internal static void sendAll(GameObject obj, string message, params object[] args) {
			foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToList()) {
				send(behaviour, message, args);
			}
		}

		// Box colliders in the XY plane: each pair of one kind that starts to overlap gets
		// OnTriggerEnter (Collider) or OnTriggerEnter2D (Collider2D) on both sides.
		static void triggers() {
			List<Component> colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.Where(c => c is Collider || c is Collider2D)).ToList();
			var now = new HashSet<(Component, Component)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Component a = colliders[i], b = colliders[j];
					if (a.GetType() != b.GetType() || !overlap(a, b)) {
						continue;
					}
					now.Add((a, b));
					if (!touching.Contains((a, b))) {
						// Only enter is sent. Unity would also send OnTriggerStay and
						// OnTriggerExit and would need a trigger collider and a Rigidbody; neither
						// is required here.
						string message = a is Collider ? "OnTriggerEnter" : "OnTriggerEnter2D";
						sendAll(a.gameObject, message, b);
						sendAll(b.gameObject, message, a);
					}
				}
			}
			touching = now;
		}

		static bool overlap(Component a, Component b) {
			Vector3 sizeA = a is Collider colliderA ? colliderA.size : ((Collider2D)a).size;
			Vector3 sizeB = b is Collider colliderB ? colliderB.size : ((Collider2D)b).size;
			Vector3 distance = a.transform.position - b.transform.position;
			// Boxes are centred on the position and ignore rotation and scale, unlike Unity's
			// physics shapes. Boxes that only touch at an edge do not count as overlapping.
			return Math.Abs(distance.x) < (sizeA.x + sizeB.x) / 2f && Math.Abs(distance.y) < (sizeA.y + sizeB.y) / 2f;
		}
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime => timeScale / 60f;
		public static float time { get; internal set; }
	}

	public static class Input {
		static bool down, up;
		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && up;
		}

		// The host part's press at screen pixel (x, y), origin bottom left, and release.
		public static void press(float x, float y) {
			mousePosition = new Vector3(x, y, 0f);
			down = true;
		}

		public static void release() {
			up = true;
		}

		internal static void endFrame() {
			down = up = false;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}
}
