// Stand-in for the Unity engine: objects, components and behaviours, with only the members that
// the game's scripts and the host part (example/) call. Not Unity; see README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		// Copies the object with its children and components; fields that point into the copied
		// tree point to the copy.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var copies = new Dictionary<object, object>();
			GameObject copy = original.copy(null, copies, position - original.transform.position);
			copy.name += "(Clone)";
			copy.transform.rotation = rotation;
			foreach (Component component in copies.Values.OfType<Component>()) {
				component.remap(copies);
			}
			return copy;
		}

		public static void Destroy(GameObject obj, float t = 0f) {
			if (obj != null) {
				Engine.destroyAt(obj, Time.time + t);
			}
		}

		/// <summary>
		/// Does nothing here. In Unity it keeps the object through scene loads, and this stub loads
		/// no scenes.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
		}

		public static T FindObjectOfType<T>() where T : Component {
			return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only sets the flag. Awake and Start run at the next Engine.frame, and OnEnable or
		/// OnDisable is never sent, whereas Unity calls Awake and OnEnable during SetActive(true)
		/// itself.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}

		internal GameObject copy(Transform parent, Dictionary<object, object> copies, Vector3 shift) {
			var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copies[this] = copy;
			copies[transform] = copy.transform;
			copy.transform.position = transform.position + shift;
			copy.transform.rotation = transform.rotation;
			copy.transform.SetParent(parent);
			foreach (Component component in components.Skip(1)) {
				Component clone = component.clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				copies[component] = clone;
			}
			foreach (Transform child in transform.children) {
				child.gameObject.copy(copy.transform, copies, shift);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component clone() {
			return (Component)MemberwiseClone();
		}

		internal void remap(Dictionary<object, object> copies) {
			for (Type type = GetType(); type != typeof(Component); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (typeof(Object).IsAssignableFrom(field.FieldType) && field.GetValue(this) is object value && copies.TryGetValue(value, out object copy)) {
						field.SetValue(this, copy);
					}
				}
			}
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent { get; private set; }
		internal readonly List<Transform> children = new List<Transform>();

		public int childCount => children.Count;

		public Transform GetChild(int index) {
			return children[index];
		}

		public void SetParent(Transform newParent) {
			parent?.children.Remove(this);
			parent = newParent;
			parent?.children.Add(this);
		}

		// Turns the position about the axis through point (Rodrigues' rotation formula).
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Vector3 k = axis.normalized, v = position - point;
			float radians = angle * MathF.PI / 180f, cos = MathF.Cos(radians), sin = MathF.Sin(radians);
			Vector3 cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
			float dot = k.x * v.x + k.y * v.y + k.z * v.z;
			position = point + v * cos + cross * sin + k * (dot * (1f - cos));
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine) {
			Engine.startCoroutine(this, routine);
		}

		public void StopCoroutine(IEnumerator routine) {
			Engine.coroutines.RemoveAll(c => c.routine == routine);
		}

		public void Invoke(string methodName, float time) {
			InvokeRepeating(methodName, time, 0f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, time = Time.time + time, repeatRate = repeatRate });
		}

		public void CancelInvoke(string methodName) {
			Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}
	}

	public class SerializeField : Attribute {
	}

	public class RequireComponent : Attribute {
		/// <summary>
		/// The argument is ignored. Unity adds the required component when the component carrying
		/// this attribute is added; this stub adds nothing.
		/// </summary>
		public RequireComponent(Type requiredComponent) {
		}
	}
}
