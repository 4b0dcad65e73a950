// Stand-in for the Unity engine (UnityEngine): only what the game's scripts and the host call,
// each doing the plain thing its name says. Engine.Step is the host's frame; there is no physics.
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
	public static Vector2 zero => new Vector2(0, 0);
	public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
	public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
	public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new Vector3(0, 0, 0);
	public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
	public void Normalize() { float m = magnitude; if (m > 0) { x /= m; y /= m; z /= m; } }
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
}

public static class Mathf {
	public static float Abs(float f) => Math.Abs(f);
}

public static class Debug {
	public static void Log(object message) => Console.WriteLine(message);
	public static void LogError(object message) => Console.WriteLine("Error: " + message);
}

public enum KeyCode { Escape }

public static class Input {
	internal static KeyCode[] down = new KeyCode[0];
	public static bool GetKeyDown(KeyCode key) => down.Contains(key);
}

public static class Time {
	public static float deltaTime;
	public static float timeScale = 1;
	internal static double time;
}

public static class Application {
	// The host's list of scenes, the one it loaded last, the one the game asks for, and a quit.
	public static string[] scenes = new string[0];
	public static string loadedLevelName;
	public static string levelToLoad;
	public static bool quitting;
	public static int loadedLevel => Array.IndexOf(scenes, loadedLevelName);
	/// <summary>
	/// Only records the name. The host's Run builds the scene after the command, instead of Unity
	/// replacing the scene itself.
	/// </summary>
	public static void LoadLevel(string name) => levelToLoad = name;
	public static void LoadLevel(int index) => levelToLoad = scenes[index];
	/// <summary>
	/// Only sets a flag that ends the host's read loop, whereas Unity shuts the player down.
	/// </summary>
	public static void Quit() => quitting = true;
}

public static class PlayerPrefs {
	/// <summary>
	/// Values live in a tab-separated text file beside the program and reach it only through Save.
	/// Unity uses per-platform storage and also saves on quit.
	/// </summary>
	static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
	static readonly Dictionary<string, string> values = File.Exists(file)
		? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
		: new Dictionary<string, string>();
	static string Get(string key) => values.TryGetValue(key, out var v) ? v : null;
	public static float GetFloat(string key, float defaultValue) => Get(key) is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
	public static int GetInt(string key, int defaultValue) => Get(key) is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
	public static void SetFloat(string key, float value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
	public static void SetInt(string key, int value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
	public static void DeleteAll() => values.Clear();
	public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
}

public class Object {
	public string name;
	/// <summary>
	/// Removes the object at once, whereas Unity destroys objects at the end of the frame.
	/// </summary>
	public static void Destroy(Object obj) {
		if (obj is GameObject g) {
			GameObject.all.Remove(g);
			foreach (Transform child in g.transform.children.ToArray()) Destroy(child.gameObject);
		}
		else if (obj is Component c) c.gameObject.components.Remove(c);
	}
}

public class GameObject : Object {
	internal static readonly List<GameObject> all = new List<GameObject>();
	internal readonly List<Component> components = new List<Component>();
	public string tag = "Untagged";
	public bool activeSelf = true;
	public Transform transform;
	public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); all.Add(this); }
	public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	public void SetActive(bool value) => activeSelf = value;
	public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	/// <summary>
	/// Also searches inactive children, unlike Unity's default, which skips them.
	/// </summary>
	public T GetComponentInChildren<T>() {
		T c = GetComponent<T>();
		foreach (Transform child in transform.children)
			if (c == null) c = child.gameObject.GetComponentInChildren<T>();
		return c;
	}
	public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
	public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
	// Calls the method on every MonoBehaviour of this object that has it.
	public void SendMessage(string methodName, object value = null) {
		foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) {
			MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) continue;
			ParameterInfo[] p = m.GetParameters();
			m.Invoke(b, p.Length == 0 ? null : new[] { value is string s ? Convert.ChangeType(s, p[0].ParameterType, CultureInfo.InvariantCulture) : value });
		}
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public string tag { get => gameObject.tag; set => gameObject.tag = value; }
	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class Transform : Component {
	public Transform parent;
	internal readonly List<Transform> children = new List<Transform>();
	public Vector3 localPosition;
	public Vector3 localScale = new Vector3(1, 1, 1);
	public Vector3 position {
		// Adds the parent's position only. Unity would also apply the parent's rotation and scale.
		get => parent == null ? localPosition : parent.position + localPosition;
		set => localPosition = parent == null ? value : value - parent.position;
	}
	public void Translate(Vector3 translation) => localPosition += translation;
	public Transform GetChild(int index) => children[index];
	public void SetParent(Transform p) { parent?.children.Remove(this); parent = p; p?.children.Add(this); }
}

public class WaitForSeconds {
	internal readonly float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, started;
	public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
	public static void print(object message) => Debug.Log(message);
}

// Stand-in only: the host's frame step.
public static class Engine {
	static readonly List<(MonoBehaviour owner, IEnumerator routine, double at, int frame)> waiting = new List<(MonoBehaviour, IEnumerator, double, int)>();
	static int frame;

	internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
		if (routine.MoveNext())
			waiting.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
	}

	static IEnumerable<MonoBehaviour> Behaviours() =>
		GameObject.all.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());

	static void Call(MonoBehaviour b, string name) =>
		b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(b, null);

	// One frame of the given seconds; the keys are those pressed since the last frame.
	public static void Step(float seconds, params KeyCode[] keys) {
		frame++;
		Time.deltaTime = seconds * Time.timeScale;
		Time.time += Time.deltaTime;
		Input.down = keys;
		for (bool woke = true; woke; ) {
			woke = false;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken)) { b.awoken = woke = true; Call(b, "Awake"); }
		}
		foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && !b.started)) { b.started = true; Call(b, "Start"); }
		foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled)) Call(b, "Update");
		foreach (var w in waiting.ToArray()) {
			if (!GameObject.all.Contains(w.owner.gameObject)) waiting.Remove(w);
			else if (w.frame < frame && Time.time >= w.at) { waiting.Remove(w); Resume(w.owner, w.routine); }
		}
		Input.down = new KeyCode[0];
	}
}

public class Camera : Behaviour {
	public float aspect;
	/// <summary>
	/// Returns the first camera on an active object, whereas Unity picks an enabled camera tagged
	/// MainCamera.
	/// </summary>
	public static Camera main => GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
}

public class Animator : Behaviour {
	public float speed = 1;
	public string playing;
	readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
	public void SetBool(string name, bool value) => bools[name] = value;
	public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
	public void Play(string stateName) => playing = stateName;
}

public class AudioSource : Behaviour {
	public float volume = 1;
	public bool isPlaying;
	public void Play() => isPlaying = true;
	public void Stop() => isPlaying = false;
}

public class Renderer : Behaviour {
	public int sortingOrder;
}
public class SpriteRenderer : Renderer { }
public class MeshRenderer : Renderer { }

public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }

public class Rigidbody2D : Component {
	public float gravityScale = 1;
	public RigidbodyConstraints2D constraints;
}

public class Collision2D {
	public GameObject gameObject;
}

public struct RaycastHit2D {
	public Collider2D collider;
}

public abstract class Collider2D : Behaviour {
	public Vector2 offset;
	public bool isTrigger;
	// The points that bound the collider's area, relative to its centre.
	internal abstract Vector2[] Corners();
	/// <summary>
	/// Tests the axis-aligned box around the points, ignoring rotation and scale. A circle
	/// therefore acts as a square, and a polygon as its bounds.
	/// </summary>
	internal bool Holds(Vector2 p) {
		Vector2[] c = Corners();
		Vector2 o = (Vector2)transform.position + offset;
		return c.Length > 0 && p.x >= c.Min(v => v.x) + o.x && p.x <= c.Max(v => v.x) + o.x
			&& p.y >= c.Min(v => v.y) + o.y && p.y <= c.Max(v => v.y) + o.y;
	}
}
public class BoxCollider2D : Collider2D {
	public Vector2 size = new Vector2(1, 1);
	internal override Vector2[] Corners() => new[] { size / -2, size / 2 };
}
public class CircleCollider2D : Collider2D {
	public float radius = 0.5f;
	internal override Vector2[] Corners() => new[] { new Vector2(-radius, -radius), new Vector2(radius, radius) };
}
public class EdgeCollider2D : Collider2D {
	public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
	internal override Vector2[] Corners() => points;
}
public class PolygonCollider2D : Collider2D {
	public Vector2[] points = new Vector2[0];
	internal override Vector2[] Corners() => points;
}

public static class Physics2D {
	// Only the zero direction the game uses: the first collider lying under the point.
	public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D {
		collider = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>())
			.FirstOrDefault(c => c.enabled && c.Holds(origin))
	};
}
}
