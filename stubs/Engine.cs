// Stand-in for the Unity engine's player loop: not Unity. One Step is one frame with one fixed step of
// 0.02 s: scene load, Awake, Start, FixedUpdate, bodies, collisions, coroutines, Update, OnGUI, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {

		public const float fixedStep = 0.02f;
		internal const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>The scene builders, by the names that the code loads.</summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static string sceneName, nextScene;
		public static bool quit;
		/// <summary>Where the host holds the pointer, in GUI coordinates; null when lifted.</summary>
		public static Vector2? pointer;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static List<Component> components = new List<Component> ();
		internal static List<GameObject> doomed = new List<GameObject> ();
		internal static HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)> ();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();
		static List<Routine> routines = new List<Routine> ();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
		}

		public static void Press (KeyCode key) {
			keys.Add (key);
		}

		/// <summary>The components of a kind on active objects, in the order they were made.</summary>
		public static IEnumerable<T> All<T> () where T : Component {
			return components.OfType<T> ().Where (c => c.gameObject.activeInHierarchy);
		}

		public static void Step () {
			if (nextScene != null) {
				components.Clear ();
				ignored.Clear ();
				touching.Clear ();
				routines.Clear ();
				sceneName = nextScene;
				nextScene = null;
				scenes [sceneName] ();
			}
			foreach (var c in All<Component> ().ToList ()) {
				if (!c.awoken && c.gameObject.activeInHierarchy) {
					c.awoken = true;
					(c as AudioSource)?.Play ();
					Send (c, "Awake");
				}
			}
			foreach (var c in All<MonoBehaviour> ().ToList ()) {
				if (!c.started && c.gameObject.activeInHierarchy) {
					c.started = true;
					Send (c, "Start");
				}
			}
			if (Time.timeScale > 0) {
				Each ("FixedUpdate");
				foreach (var body in All<Rigidbody2D> ()) {
					body.transform.position += (Vector3)body.velocity * fixedStep;
				}
				Collide ();
				// Coroutines resume here, after FixedUpdate and the collisions and before Update,
				// where Unity resumes them after Update.
				foreach (var routine in routines.ToList ()) {
					if (routine.owner.gameObject.activeInHierarchy && (routine.wait -= fixedStep * Time.timeScale) <= 0) {
						Advance (routine);
					}
				}
			}
			Each ("Update");
			Each ("OnGUI");
			doomed.ForEach (Drop);
			doomed.Clear ();
			keys.Clear ();
		}

		static void Drop (GameObject obj) {
			obj.activeSelf = false;
			components.RemoveAll (c => c.gameObject == obj);
			obj.transform.children.ForEach (child => Drop (child.gameObject));
		}

		static void Each (string message) {
			foreach (var c in All<MonoBehaviour> ().ToList ()) {
				if (c.started && c.gameObject.activeInHierarchy) {
					Send (c, message);
				}
			}
		}

		static void Send (Component c, string message, params object[] args) {
			var key = (c.GetType (), message);
			if (!messages.TryGetValue (key, out var method)) {
				messages [key] = method = c.GetType ().GetMethod (message, members);
			}
			method?.Invoke (c, args);
		}

		/// <summary>Each pair of boxes that now overlap and did not the step before, one with a body, gets a collision enter.</summary>
		static void Collide () {
			var colliders = All<Collider2D> ().Where (c => c.awoken).ToList ();
			var now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders [i], b = colliders [j];
					Vector3 d = a.transform.position - b.transform.position;
					if ((a.GetComponent<Rigidbody2D> () != null || b.GetComponent<Rigidbody2D> () != null)
						&& a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy && !ignored.Contains ((a, b))
						&& Math.Abs (d.x) * 2 < a.size.x + b.size.x && Math.Abs (d.y) * 2 < a.size.y + b.size.y) {
						now.Add ((a, b));
						// Only the enter message is sent; no stay, exit or trigger messages
						// follow, which Unity would send.
						if (!touching.Contains ((a, b))) {
							Enter (a, b);
							Enter (b, a);
						}
					}
				}
			}
			touching = now;
		}

		static void Enter (Collider2D self, Collider2D other) {
			var collision = new Collision2D { gameObject = other.gameObject, collider = other };
			foreach (var script in self.gameObject.components.OfType<MonoBehaviour> ().ToList ()) {
				Send (script, "OnCollisionEnter2D", collision);
			}
		}

		internal static void Run (MonoBehaviour owner, IEnumerator body) {
			var routine = new Routine { owner = owner, body = body };
			routines.Add (routine);
			Advance (routine);
		}

		static void Advance (Routine routine) {
			if (routine.body.MoveNext ()) {
				// Any other yielded value, a nested IEnumerator too, resumes one step later; Unity
				// would run a nested coroutine to its end first.
				routine.wait = (routine.body.Current as WaitForSeconds)?.seconds ?? 0;
			} else {
				routines.Remove (routine);
			}
		}
	}
}
