// A plain stand-in for the Unity engine: the frame loop, the levels, input, time, the camera and
// the raycast.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The Unity player's part: the host registers a builder for each level and runs frames; taps and
	/// keys it gives count for the next frame.
	/// </summary>
	public static class Player {

		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static bool quit;
		internal static List<GameObject> destroyed = new List<GameObject> ();
		internal static string next_level;
		private static Dictionary<string, System.Action> levels = new Dictionary<string, System.Action> (System.StringComparer.OrdinalIgnoreCase);
		private static List<(MonoBehaviour behaviour, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)> ();

		public static void Register (string level, System.Action build) {
			levels[level] = build;
		}

		public static void Tap (Vector3 screen_point) {
			Input.tapped = true;
			Input.mousePosition = screen_point;
		}

		public static void Hold (KeyCode key) {
			Input.held = key;
		}

		/// <summary>
		/// One frame: Start of new behaviours, Update of each on an active object, due coroutines,
		/// destroys, then a pending level load.
		/// </summary>
		public static void Frame (float seconds) {
			Time.deltaTime = seconds;
			Time.time += seconds;
			Time.timeSinceLevelLoad += seconds;
			// Only Start and Update are called in this stub, while Unity also sends Awake,
			// OnEnable, FixedUpdate, LateUpdate and other messages.
			var behaviours = objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var b in behaviours.Where (b => !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
			foreach (var b in behaviours.Where (b => b.gameObject.activeInHierarchy))
				Call (b, "Update");
			foreach (var r in routines.Where (r => r.due <= Time.time).ToList ()) {
				routines.Remove (r);
				if (objects.Contains (r.behaviour.gameObject))
					Resume (r.behaviour, r.routine);
			}
			foreach (var g in destroyed) {
				if (g.transform.parent != null)
					g.transform.parent.children.Remove (g.transform);
				Remove (g);
			}
			destroyed.Clear ();
			Input.tapped = false;
			Input.held = null;
			if (next_level != null) {
				objects.Clear ();
				routines.Clear ();
				Time.timeSinceLevelLoad = 0;
				var level = next_level;
				next_level = null;
				levels[level] ();
			}
		}

		static void Remove (GameObject g) {
			objects.Remove (g);
			foreach (var child in g.transform.children)
				Remove (child.gameObject);
		}

		internal static object Call (MonoBehaviour b, string method) {
			var m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke (b, null);
		}

		internal static void Resume (MonoBehaviour b, IEnumerator routine) {
			if (routine != null && routine.MoveNext ()) {
				var wait = routine.Current as WaitForSeconds;
				routines.Add ((b, routine, Time.time + (wait == null ? 0 : wait.seconds)));
			}
		}
	}

	public static class Time {

		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Input {

		internal static bool tapped;
		internal static KeyCode? held;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonUp (int button) {
			// Only the left button (0) is modelled, and a tap counts as its release, while Unity
			// also reports buttons 1 and 2.
			return button == 0 && tapped;
		}

		public static bool GetKey (KeyCode key) {
			// Only one key can be held at a time, and only for the frame after Hold.
			return held == key;
		}
	}

	public static class Application {

		public static string dataPath { get; set; } = Path.TrimEndingDirectorySeparator (System.AppContext.BaseDirectory);
		public static string persistentDataPath { get; set; } = dataPath;
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

		/// <summary>Swaps the level at the end of the frame.</summary>
		public static void LoadLevel (string name) {
			Player.next_level = name;
		}

		public static void Quit () {
			Player.quit = true;
		}
	}

	public static class Screen {

		public static int width { get; set; } = 800;
		public static int height { get; set; } = 1280;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout {

		public const int NeverSleep = -1;
	}

	/// <summary>Writes to standard error, as Unity's player log.</summary>
	public static class Debug {

		public static void Log (object message) {
			System.Console.Error.WriteLine (message);
		}
	}

	public static class Random {

		private static System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}

		public static float Range (float min, float max) {
			return min + (max - min) * random.Next (0, 1000001) / 1000000f;
		}
	}

	/// <summary>The vibrator's stand-in: prints that it vibrates.</summary>
	public static class iPhoneUtils {

		public static void Vibrate () {
			System.Console.WriteLine ("vibrate");
		}
	}

	/// <summary>An orthographic camera looking along +z.</summary>
	public class Camera : Component {

		public float orthographicSize = 5;

		public static Camera main {
			// Unity picks the first enabled camera tagged MainCamera, while this stub takes the
			// first camera on any active object, with no tag check.
			get { return Player.objects.Where (g => g.activeInHierarchy).Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}

		float halfWidth {
			get { return orthographicSize * Screen.width / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			var c = transform.position;
			return new Vector3 (c.x + (p.x * 2 / Screen.width - 1) * halfWidth, c.y + (p.y * 2 / Screen.height - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 p) {
			var c = transform.position;
			return new Vector3 (((p.x - c.x) / halfWidth + 1) * Screen.width / 2, ((p.y - c.y) / orthographicSize + 1) * Screen.height / 2, p.z - c.z);
		}

		public Ray ScreenPointToRay (Vector3 p) {
			return new Ray (ScreenToWorldPoint (new Vector3 (p.x, p.y, 0)), new Vector3 (0, 0, 1));
		}
	}

	public static class Physics {

		/// <summary>
		/// The nearest active BoxCollider whose box holds the ray's x and y, within distance along z;
		/// of two as near, the older.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit ();
			foreach (var g in Player.objects.Where (g => g.activeInHierarchy)) {
				var box = g.GetComponent<BoxCollider> ();
				var p = g.transform.position;
				float d = p.z - ray.origin.z;
				// Colliders here ignore rotation, the object's scale and the box's depth along z,
				// unlike Unity, whose box colliders are scaled and rotated with their transform.
				if (box != null && d >= 0 && (d < distance || d == distance && hit.transform == null) && System.Math.Abs (ray.origin.x - p.x) <= box.size.x / 2
				    && System.Math.Abs (ray.origin.y - p.y) <= box.size.y / 2) {
					distance = d;
					hit.transform = g.transform;
				}
			}
			return hit.transform != null;
		}
	}
}
