// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.AI): a plain stand-in, not a
// rebuilt engine. It holds the members the game's scripts call, and a frame loop (Runtime) that the
// example drives in the engine's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public static class Runtime
	{
		class Timer { public MonoBehaviour owner; public float due; public IEnumerator routine; public Action act; }

		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object> ();
		public static string scene;
		public static bool quit;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Timer> timers = new List<Timer> ();
		static readonly List<(float due, Object obj)> destroys = new List<(float, Object)> ();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();
		internal static float time;
		internal static string toLoad;
		static bool loading;
		static KeyCode? pressed;
		internal static KeyCode? down;

		public static IEnumerable<GameObject> sceneObjects => objects.Where (o => o.activeInHierarchy && !Kept (o)).ToList ();

		static bool Kept (GameObject o) => o.kept || o.transform.parent != null && Kept (o.transform.parent.gameObject);

		public static void Press (KeyCode key) => pressed = key;

		public static void Reset ()
		{
			foreach (var o in objects.ToArray ())
				Object.Destroy (o);
			timers.Clear ();
			destroys.Clear ();
			prefs.Clear ();
			Time.timeScale = 1;
			toLoad = scene = null;
			pressed = down = null;
			quit = false;
		}

		public static void Step (float seconds)
		{
			down = pressed;
			pressed = null;
			if (toLoad != null)
				Load ();
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			var live = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var b in live.Where (b => b.awoken && !b.started))
				if (Runs (b)) {
					b.started = true;
					Call (b, "Start");
				}
			Each (live, "Update");
			foreach (var t in timers.ToArray ()) {
				if (!t.owner)
					timers.Remove (t);
				else if (t.due <= time && t.owner.gameObject.activeInHierarchy) {
					if (t.act == null)
						Advance (t);
					else if (timers.Remove (t))
						Guard (t.act);
				}
			}
			Each (live, "LateUpdate");
			foreach (var d in destroys.Where (d => d.due <= time).ToList ()) {
				destroys.Remove (d);
				Object.Destroy (d.obj);
			}
			down = null;
		}

		static bool Runs (MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

		static void Each (List<MonoBehaviour> live, string method)
		{
			foreach (var b in live)
				if (b.started && Runs (b))
					Call (b, method);
		}

		static void Load ()
		{
			foreach (var o in objects.ToArray ())
				if (!Kept (o))
					Object.Destroy (o);
			scene = toLoad;
			toLoad = null;
			loading = true;
			try {
				scenes [scene] ();
			} finally {
				loading = false;
			}
			foreach (var o in objects.ToArray ())
				foreach (var c in o.components.ToArray ())
					Wake (c);
		}

		internal static void Wake (Component c)
		{
			// Only Awake is called here; OnEnable never is, though Unity calls it after Awake for
			// an enabled behaviour.
			if (loading || !(c is MonoBehaviour b) || b.awoken || !c || !c.gameObject.activeInHierarchy)
				return;
			b.awoken = true;
			Call (b, "Awake");
		}

		internal static void Later (float delay, Object obj) => destroys.Add ((time + delay, obj));

		internal static void Invoke (MonoBehaviour owner, float delay, Action act) =>
			timers.Add (new Timer { owner = owner, due = time + delay, act = act });

		internal static void Start (MonoBehaviour owner, IEnumerator routine) => Advance (new Timer { owner = owner, routine = routine });

		static void Advance (Timer t)
		{
			timers.Remove (t);
			bool more = false;
			Guard (() => more = t.routine.MoveNext ());
			if (more) {
				t.due = time + (t.routine.Current is WaitForSeconds w ? w.seconds : 0);
				timers.Add (t);
			}
		}

		static void Guard (Action act)
		{
			try {
				act ();
			} catch (Exception e) {
				Console.Error.WriteLine ((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString ());
			}
		}

		internal static bool Call (object target, string name, params object[] args)
		{
			var key = (target.GetType (), name, args.Length);
			if (!methods.TryGetValue (key, out var m)) {
				for (var t = target.GetType (); m == null && t != null; t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == args.Length);
				methods [key] = m;
			}
			if (m != null)
				Guard (() => m.Invoke (target, args));
			return m != null;
		}

		// Raises an event to its live subscribers: nothing of a destroyed object runs again.
		internal static void Raise (Delegate d, params object[] args)
		{
			foreach (var h in d?.GetInvocationList () ?? new Delegate[0])
				if (!(h.Target is Object o) || o)
					Guard (() => h.DynamicInvoke (args));
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) => o != null && !o.destroyed;

		/// <summary>
		/// Destroy acts at once here, removing the object and its children immediately, unlike
		/// Unity, which destroys at the end of the current frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (!obj)
				return;
			obj.destroyed = true;
			if (obj is Component c)
				c.gameObject.components.Remove (c);
			if (obj is GameObject g) {
				Runtime.objects.Remove (g);
				g.transform.parent = null;
				foreach (var k in g.components)
					k.destroyed = true;
				foreach (var child in g.transform.children.ToArray ())
					Destroy (child.gameObject);
			}
		}

		public static void Destroy (Object obj, float t) => Runtime.Later (t, obj);

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// The copy here is an empty object with only the name, tag, position and rotation,
			// unlike Unity, which clones every component and child.
			var copy = new GameObject (original.name + "(Clone)") { tag = (original as GameObject).tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy as T;
		}

		public static void DontDestroyOnLoad (Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

		public override string ToString () => name;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Runtime.objects.Add (this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			active = value;
			WakeAll (this);
		}

		static void WakeAll (GameObject o)
		{
			foreach (var c in o.components.ToArray ())
				Runtime.Wake (c);
			foreach (var child in o.transform.children.ToArray ())
				WakeAll (child.gameObject);
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));

		public Component AddComponent (Type type)
		{
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			Runtime.Wake (c);
			return c;
		}

		public void SendMessage (string methodName) => SendMessage (methodName, null);

		public void SendMessage (string methodName, object value)
		{
			// A message no behaviour handles is dropped silently here, unlike Unity, whose default
			// SendMessage logs an error when there is no receiver.
			if (activeInHierarchy)
				foreach (var b in GetComponents<MonoBehaviour> ())
					if (!Runtime.Call (b, methodName, value))
						Runtime.Call (b, methodName);
		}

		public static GameObject Find (string name) => Runtime.objects.FirstOrDefault (o => o.activeInHierarchy && o.name == name);
		public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag (tag).FirstOrDefault ();
		public static GameObject[] FindGameObjectsWithTag (string tag) => Runtime.objects.Where (o => o.activeInHierarchy && o.tag == tag).ToArray ();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T[] GetComponents<T> () => gameObject.GetComponents<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print (object message) => Debug.Log (message);
		public void Invoke (string methodName, float time) => Runtime.Invoke (this, time, () => Runtime.Call (this, methodName));
		public void StartCoroutine (IEnumerator routine) => Runtime.Start (this, routine);
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform up;
		/// <summary>
		/// position is a plain field here, so moving a parent leaves its children where they are,
		/// unlike Unity, where children follow their parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get => up;
			set {
				up?.children.Remove (this);
				up = value;
				up?.children.Add (this);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];
		public Vector3 right => rotation * new Vector3 (1, 0, 0);
		public Vector3 forward => rotation * Vector3.forward;

		public void LookAt (Transform target) => LookAt (target.position);

		public void LookAt (Vector3 worldPosition)
		{
			var d = worldPosition - position;
			if (d.magnitude > 0)
				rotation = Quaternion.Euler (-MathF.Asin (d.y / d.magnitude) * 180 / MathF.PI, MathF.Atan2 (d.x, d.z) * 180 / MathF.PI, 0);
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			var q = new Quaternion (N.Quaternion.CreateFromAxisAngle (N.Vector3.Normalize (axis.v), angle * MathF.PI / 180));
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3 (N.Vector3 v) : this (v.X, v.Y, v.Z) { }
		internal N.Vector3 v => new N.Vector3 (x, y, z);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public float magnitude => v.Length ();
		public Vector3 normalized => magnitude > 0 ? this / magnitude : this;
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.v + b.v);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.v - b.v);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.v * d);
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.v / d);
		public override string ToString () => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public struct Quaternion
	{
		readonly N.Quaternion value;
		internal Quaternion (N.Quaternion q) { value = q; }
		/// <summary>
		/// A default-constructed Quaternion counts as identity in this stub, while Unity's default
		/// has all four components zero.
		/// </summary>
		N.Quaternion q => value == default ? N.Quaternion.Identity : value;
		public static Quaternion identity => new Quaternion (N.Quaternion.Identity);

		public static Quaternion Euler (float x, float y, float z) =>
			new Quaternion (N.Quaternion.CreateFromYawPitchRoll (y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));

		public Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward, r = this * new Vector3 (1, 0, 0), u = this * Vector3.up;
				return new Vector3 (Deg (MathF.Asin (Math.Clamp (-f.y, -1, 1))), Deg (MathF.Atan2 (f.x, f.z)), Deg (MathF.Atan2 (r.y, u.y)));
			}
		}

		static float Deg (float radians) => (radians * 180 / MathF.PI + 360) % 360;
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (a.q * b.q);
		public static Vector3 operator * (Quaternion a, Vector3 p) => new Vector3 (N.Vector3.Transform (p.v, a.q));
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
		public static Color red => new Color (1, 0, 0);
		public static Color white => new Color (1, 1, 1);
	}

	public static class Mathf
	{
		public static int RoundToInt (float f) => (int)Math.Round (f);
		public static float Abs (float f) => Math.Abs (f);
		public static float Clamp (float value, float min, float max) => Math.Clamp (value, min, max);
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with a fixed value, so every run draws the same numbers, unlike Unity, whose seed
		/// differs between runs.
		/// </summary>
		static readonly System.Random r = new System.Random (1);
		public static int Range (int min, int max) => r.Next (min, max);
		public static float Range (float min, float max) => min + (float)r.NextDouble () * (max - min);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) => Runtime.down == key;
	}

	public static class Application
	{
		public static void LoadLevel (string name) => Runtime.toLoad = name;
		public static void OpenURL (string url) => Console.WriteLine ("Opening " + url);
		public static void Quit () => Runtime.quit = true;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and are cleared by Runtime.Reset here, unlike Unity, which
		/// stores them on the device between runs.
		/// </summary>
		public static int GetInt (string key, int defaultValue = 0) => Runtime.prefs.TryGetValue (key, out var v) && v is int i ? i : defaultValue;
		public static string GetString (string key, string defaultValue = "") => Runtime.prefs.TryGetValue (key, out var v) && v is string s ? s : defaultValue;
		public static void SetInt (string key, int value) => Runtime.prefs [key] = value;
		public static void SetString (string key, string value) => Runtime.prefs [key] = value;
		public static bool HasKey (string key) => Runtime.prefs.ContainsKey (key);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.Error.WriteLine (message);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute { }
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Collider : Behaviour { }

	public class Rigidbody : Component
	{
		/// <summary>
		/// velocity is only stored here and nothing moves the object by it, unlike a Unity
		/// Rigidbody, which physics moves each fixed step.
		/// </summary>
		public Vector3 velocity;
		public bool isKinematic;
		public void AddForce (Vector3 force) => velocity = velocity + force * 0.02f;
	}

	public struct ContactPoint { public Vector3 point; }

	public class Collision
	{
		public readonly GameObject gameObject;
		public readonly ContactPoint[] contacts;
		public Collision (GameObject other, Vector3 point) { gameObject = other; contacts = new[] { new ContactPoint { point = point } }; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public void SetInteger (string name, int value) => ints [name] = value;
		public int GetInteger (string name) => ints.TryGetValue (name, out var v) ? v : 0;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public void Play () => Debug.Log ("music: " + (clip?.name ?? "none") + (loop ? ", looping" : ""));
		public void Stop () { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : MonoBehaviour
	{
		Vector3? goal;
		public float speed = 3.5f;
		public Vector3 destination { get => goal ?? transform.position; set => goal = value; }
		public float remainingDistance => Vector3.Distance (transform.position, destination);

		/// <summary>
		/// Moves in a straight line at full speed toward the destination, with no path search or
		/// acceleration, unlike Unity's agent, which follows a NavMesh path.
		/// </summary>
		void Update ()
		{
			var d = destination - transform.position;
			transform.position = d.magnitude <= speed * Time.deltaTime ? destination : transform.position + d.normalized * (speed * Time.deltaTime);
		}
	}
}
