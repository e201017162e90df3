// Stand-in for the Unity engine (namespaces UnityEngine, UnityEngine.UI, UnityEngine.Advertisements):
// only the members that the game's scripts, the example and the tests call. A scene is a list of
// live GameObjects; Engine, which the example drives, runs the frames, Invoke, coroutines and level
// loads, and builds prefabs and scenes from their text (format in DESIGN.md). Nothing is drawn or
// heard: what a player would see or hear is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
	}

	/// <summary>Keeps the Euler angles it was made from.</summary>
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity => default;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
	}

	/// <summary>Frames of 1/60 s, scaled by timeScale.</summary>
	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime => timeScale / 60;
		public static float unscaledDeltaTime => 1 / 60f;
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var value) ? value : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : (object)a == b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		static bool IsNull(Object o) => (object)o == null || o.destroyed;

		/// <summary>Builds a prefab's tree into the scene; its root is named NAME(Clone).</summary>
		public static Object Instantiate(Object original) {
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			return Engine.Build(((GameObject)original).source, true);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var made = (GameObject)Instantiate(original);
			made.transform.position = position;
			made.transform.rotation = rotation;
			return made;
		}

		/// <summary>Removes an object with its children at once, or a component from its object.</summary>
		public static void Destroy(Object obj) {
			if (!obj) return;
			obj.destroyed = true;
			if (obj is Component component) {
				component.gameObject.components.Remove(component);
				return;
			}
			var go = (GameObject)obj;
			Engine.scene.Remove(go);
			go.components.ForEach(c => c.destroyed = true);
			go.transform.parent = null;
			foreach (var child in go.transform.children.ToArray()) Destroy(child.gameObject);
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		// A prefab's text, for a prefab that Resources.Load gives; null for an object of the scene.
		internal readonly string source;
		public string tag = "Untagged";
		bool active = true;

		internal GameObject(string name, string source) {
			this.name = name;
			this.source = source;
			components.Add(new RectTransform { gameObject = this });
			if (source == null) Engine.scene.Add(this);
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T AddComponent<T>() where T : Component => (T)Engine.Add(this, typeof(T), true);

		/// <summary>Calls the method, private ones included, on every script of the object.</summary>
		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach (var c in components.ToArray()) received |= c is MonoBehaviour m && m.Call(methodName, value);
			if (!received) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public new string name => gameObject.name;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component =>
			GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
	}

	/// <summary>World position and Euler angles, read back in 0..360; the parent only makes the tree.</summary>
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 angles;
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 eulerAngles { get => new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z)); set => angles = value; }
		public Vector3 localEulerAngles { get => eulerAngles; set => angles = value; }
		public Quaternion rotation { get => Quaternion.Euler(angles.x, angles.y, angles.z); set => angles = value.eulerAngles; }
		static float Wrap(float degrees) => (degrees % 360 + 360) % 360;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public void DetachChildren() { foreach (var child in children.ToArray()) child.parent = null; }
		public void Rotate(float x, float y, float z) => angles += new Vector3(x, y, z);

		/// <summary>Turns a world direction by the yaw into this object's own axes.</summary>
		public Vector3 InverseTransformDirection(Vector3 direction) {
			double yaw = angles.y * Math.PI / 180;
			float sin = (float)Math.Sin(yaw), cos = (float)Math.Cos(yaw);
			return new Vector3(direction.x * cos - direction.z * sin, direction.y, direction.x * sin + direction.z * cos);
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}

	public class MonoBehaviour : Component {
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal bool started;

		/// <summary>Calls a message method by name; false when the script has none.</summary>
		internal bool Call(string method, object value = null) {
			var m = GetType().GetMethod(method, Any);
			m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			return m != null;
		}

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

		/// <summary>Runs the method to its first yield; Engine goes on with it each frame.</summary>
		public void StartCoroutine(string methodName) {
			var routine = (IEnumerator)GetType().GetMethod(methodName, Any).Invoke(this, null);
			if (routine.MoveNext()) Engine.coroutines.Add((this, routine));
		}
	}

	/// <summary>Nothing integrates positions: a force changes the velocity alone, as over one physics step
	/// of 0.02 s with a mass of 1.</summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;

		public void AddForce(float x, float y, float z) => velocity += new Vector3(x, y, z) * 0.02f;

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) {
			var away = transform.position - explosionPosition;
			float distance = away.magnitude;
			var direction = distance > 0 ? away * (1 / distance) : new Vector3(0, 1, 0);
			velocity += direction * (explosionForce * Math.Max(0, 1 - distance / explosionRadius) * 0.02f);
		}
	}

	public class Collider : Component { }

	public class BoxCollider : Collider { }

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public bool mute;
		public void Stop() { }
		public void PlayOneShot(AudioClip clip) { if (!mute) Console.WriteLine(name + " plays " + clip.name); }
	}

	public class AsyncOperation {
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

		/// <summary>Progress rises over four frames; then the level loads.</summary>
		public static AsyncOperation LoadLevelAsync(string name) {
			var load = new AsyncOperation { scene = name };
			Engine.loads.Add(load);
			return load;
		}

		/// <summary>Destroys every object of the scene and builds the named one from the text the host holds.</summary>
		public static void LoadLevel(string name) {
			foreach (var go in Engine.scene.ToArray()) Object.Destroy(go);
			Engine.loads.Clear();
			Time.timeSinceLevelLoad = 0;
			Engine.Build(Engine.scenes[name], false);
		}
	}

	/// <summary>Prefabs are text files under Resources in the build output.</summary>
	public static class Resources {
		public static Object Load(string path) {
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new GameObject(Path.GetFileName(path), File.ReadAllText(file)) : null;
		}

		public static void UnloadUnusedAssets() { }
	}

	/// <summary>The engine's loop, which the host drives: the scene, the scenes' text, and the frame.</summary>
	public static class Engine {
		public static readonly Dictionary<string, string> scenes = new Dictionary<string, string>();
		public static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

		/// <summary>One frame: Start before the first Update, Update for active objects, then the
		/// invokes that are due, the coroutines and the level loads.</summary>
		public static void Frame() {
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (var go in scene.ToArray())
				foreach (var c in go.components.ToArray())
					if (c is MonoBehaviour m && !m.destroyed && go.activeInHierarchy) {
						if (!m.started) {
							m.started = true;
							m.Call("Start");
						}
						m.Call("Update");
					}
			foreach (var invoke in invokes.ToArray())
				if (invoke.time <= Time.time) {
					invokes.Remove(invoke);
					if (invoke.owner) invoke.owner.Call(invoke.method);
				}
			foreach (var c in coroutines.ToArray())
				if (!c.owner || !(c.routine.Current is AsyncOperation { isDone: false }) && !c.routine.MoveNext()) coroutines.Remove(c);
			foreach (var load in loads.ToArray()) {
				load.progress = Math.Min(1, load.progress + 0.25f);
				if (load.progress < 1) continue;
				Application.LoadLevel(load.scene);
				load.isDone = true;
			}
		}

		internal static Component Add(GameObject go, Type type, bool awake) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = go;
			go.components.Add(c);
			if (awake && c is MonoBehaviour m) m.Call("Awake");
			return c;
		}

		/// <summary>Builds a prefab's or a scene's text: objects and their components first, then the
		/// fields, then Awake. Returns the first object.</summary>
		internal static GameObject Build(string text, bool prefab) {
			var made = new List<(GameObject go, string[] words)>();
			var named = new Dictionary<string, GameObject>();
			var parents = new List<Transform>();
			foreach (var line in text.Split('\n')) {
				var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0) continue;
				var head = words[0].TrimEnd('!').Split('#');
				var go = new GameObject(head[0], null);
				if (head.Length > 1) go.tag = head[1];
				go.SetActive(!words[0].EndsWith("!"));
				int depth = line.TakeWhile(ch => ch == ' ').Count() / 2;
				parents.RemoveRange(depth, parents.Count - depth);
				if (depth > 0) go.transform.parent = parents[depth - 1];
				parents.Add(go.transform);
				foreach (var word in words.Skip(1).Where(w => !w.Contains('='))) Add(go, Find(word), false);
				named.TryAdd(head[0], go);
				made.Add((go, words));
			}
			foreach (var (go, words) in made)
				foreach (var pair in words.Where(w => w.Contains('=')).Select(w => w.Split('=', 2)))
					foreach (var c in go.components) {
						var field = c.GetType().GetField(pair[0]);
						var property = c.GetType().GetProperty(pair[0]);
						if (field == null && property == null) continue;
						if (field != null) field.SetValue(c, Value(field.FieldType, pair[1], named));
						else property.SetValue(c, Value(property.PropertyType, pair[1], named));
						break;
					}
			if (prefab) made[0].go.name += "(Clone)";
			foreach (var (go, _) in made)
				foreach (var c in go.components.ToArray())
					if (c is MonoBehaviour m) m.Call("Awake");
			return made.FirstOrDefault().go;
		}

		static Type Find(string component) => new[] { "", "UnityEngine.", "UnityEngine.UI." }
			.Select(ns => Type.GetType(ns + component) ?? Type.GetType(ns + component + ", Assembly-CSharp"))
			.First(t => t != null);

		/// <summary>A value: an object of the same tree (or its transform or component), a comma list
		/// for an array, a vector, a clip's name, a prefab path, a number or text.</summary>
		static object Value(Type type, string text, Dictionary<string, GameObject> named) {
			var parts = text.Split(',');
			if (type.IsArray) {
				var array = Array.CreateInstance(type.GetElementType(), parts.Length);
				for (int i = 0; i < parts.Length; i++) array.SetValue(Value(type.GetElementType(), parts[i], named), i);
				return array;
			}
			var numbers = parts.Select(p => float.TryParse(p, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0).ToArray();
			if (type == typeof(Vector3)) return new Vector3(numbers[0], numbers[1], numbers[2]);
			if (type == typeof(Vector2)) return new Vector2(numbers[0], numbers[1]);
			if (type == typeof(AudioClip)) return new AudioClip { name = text };
			if (type == typeof(GameObject)) return named.TryGetValue(text, out var go) ? go : Resources.Load(text);
			if (typeof(Component).IsAssignableFrom(type)) return named[text].GetComponent(type);
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}
}

namespace UnityEngine.UI {
	public class RawImage : MonoBehaviour {
		public RectTransform rectTransform => (RectTransform)transform;
	}
}

namespace UnityEngine.Advertisements {
	/// <summary>Always ready; showing an ad prints that one was shown.</summary>
	public static class Advertisement {
		public static bool IsReady() => true;
		public static void Show() => Console.WriteLine("Ad shown");
	}
}
