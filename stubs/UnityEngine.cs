// Stand-in for the Unity engine (UnityEngine): not Unity, only the members that the scripts in src/
// call and that example/ needs to build scenes. Engine.cs beside it runs them one fixed step at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public class Object {

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			var map = new Dictionary<Object, Object> ();
			GameObject copy = Copy (original as GameObject ?? ((Component)(Object)original).gameObject, null, map);
			copy.name += "(Clone)";
			// The clone is always made active, unlike Unity, which gives a clone the active state
			// of its original; so cloning the inactive prefabs that the scenes build yields active
			// objects.
			copy.activeSelf = true;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// References that lead inside the copied tree are pointed at the copy's parts.
			foreach (Component part in map.Values.OfType<Component> ()) {
				for (Type type = part.GetType (); type != typeof(Component); type = type.BaseType) {
					foreach (var field in type.GetFields (Engine.members)) {
						if (field.GetValue (part) is Object value && map.ContainsKey (value)) {
							field.SetValue (part, map [value]);
						}
					}
				}
			}
			return (T)map [original];
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject (original.name, parent) { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.angle = original.transform.angle;
			map [original] = copy;
			map [original.transform] = copy.transform;
			foreach (var component in original.components.Skip (1)) {
				var part = (Component)component.MemberwiseClone ();
				part.gameObject = copy;
				part.awoken = part.started = false;
				copy.components.Add (part);
				Engine.components.Add (part);
				map [component] = part;
			}
			foreach (var child in original.transform.children) {
				Copy (child.gameObject, copy.transform, map);
			}
			return copy;
		}

		public static void Destroy (Object obj) {
			// Only a GameObject can be destroyed in this stub; a component or other object throws
			// InvalidCastException, unlike Unity, which destroys just that component or asset.
			Engine.doomed.Add ((GameObject)obj);
		}
	}

	public class GameObject : Object {

		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name, Transform parent = null) {
			this.name = name;
			transform = AddComponent<Transform> ();
			transform.parent = parent;
			parent?.children.Add (transform);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add (component);
			Engine.components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> () where T : Component {
			var found = new List<T> ();
			Gather (this, found);
			return found.ToArray ();
		}

		static void Gather<T> (GameObject obj, List<T> found) {
			if (obj.activeSelf) {
				found.AddRange (obj.components.OfType<T> ());
				foreach (var child in obj.transform.children) {
					Gather (child.gameObject, found);
				}
			}
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.All<Transform> ().Select (t => t.gameObject).Where (o => o.tag == tag).ToArray ();
		}
	}

	public class Component : Object {

		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {

		/// <summary>
		/// Returns nothing, unlike Unity, which returns a Coroutine.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			Engine.Run (this, routine);
		}

		public static void print (object message) {
			Debug.Log (message);
		}
	}

	public class Transform : Component {

		internal Transform parent;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		internal float angle;

		/// <summary>
		/// A child's position adds the parent's position without turning or scaling by the parent,
		/// unlike Unity, where the parent's rotation turns the local offset.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Quaternion rotation {
			get { return new Quaternion { eulerAngles = new Vector3 (0, 0, parent == null ? angle : parent.rotation.eulerAngles.z + angle) }; }
			set { angle = value.eulerAngles.z - (parent == null ? 0 : parent.rotation.eulerAngles.z); }
		}

		public Vector3 right {
			get {
				double z = rotation.eulerAngles.z * Math.PI / 180;
				return new Vector3 ((float)Math.Cos (z), (float)Math.Sin (z));
			}
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
	}

	/// <summary>A box of the given size round the object's position.</summary>
	public class Collider2D : Component {
		public Vector2 size;
	}

	/// <summary>
	/// An EdgeCollider2D is a box like any other collider here, unlike Unity, where it is a chain
	/// of points.
	/// </summary>
	public class EdgeCollider2D : Collider2D {
	}

	public class Collision2D {
		public GameObject gameObject;
		public Collider2D collider;
	}

	public class SpriteRenderer : Component {
		public Color color = new Color (1, 1, 1, 1);
	}

	public class AudioSource : Component {

		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip) {
			Debug.Log ("(sound plays once)");
		}
	}

	/// <summary>Art and sound are blank placeholders.</summary>
	public class AudioClip : Object {
	}

	public class Texture : Object {
	}

	public class Camera : Component {

		public float orthographicSize;

		/// <summary>
		/// The first camera made on an active object, whatever its tag, unlike Unity, which takes a
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main {
			get { return Engine.All<Camera> ().FirstOrDefault (); }
		}
	}

	public struct Vector2 {

		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {

		public float x, y, z;
		public static readonly Vector3 zero = new Vector3 ();

		public Vector3 (float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static bool operator == (Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }

		public override bool Equals (object other) { return other is Vector3 v && this == v; }
		public override int GetHashCode () { return (x, y, z).GetHashCode (); }
		public override string ToString () { return $"({x:F1}, {y:F1}, {z:F1})"; }
	}

	public struct Quaternion {

		public Vector3 eulerAngles;
		public static readonly Quaternion identity = new Quaternion ();
	}

	public struct Color {

		public float r, g, b, a;
		public static readonly Color red = new Color (1, 0, 0, 1);
		public static readonly Color yellow = new Color (1, 0.92f, 0.016f, 1);
		public static readonly Color green = new Color (0, 1, 0, 1);

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {

		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class GUI {

		/// <summary>True while the pointer that the host holds is inside the rect (origin top left).</summary>
		public static bool RepeatButton (Rect position, Texture image, string style) {
			// Draws nothing, and the image and style are ignored, unlike Unity's GUI button.
			return Engine.pointer is Vector2 p && p.x >= position.x && p.x < position.x + position.width
				&& p.y >= position.y && p.y < position.y + position.height;
		}
	}

	public static class Screen {
		public static int width = 800, height = 600;
	}

	public enum KeyCode { Escape, R }

	public static class Input {

		public static bool GetKeyDown (KeyCode key) {
			return Engine.keys.Contains (key);
		}
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public static class Random {

		static System.Random random = new System.Random ();

		public static float Range (float min, float max) {
			return min + (float)random.NextDouble () * (max - min);
		}

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Physics2D {

		public static void IgnoreCollision (Collider2D a, Collider2D b) {
			Engine.ignored.Add ((a, b));
			Engine.ignored.Add ((b, a));
		}
	}

	public static class Debug {

		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}

		public static void LogWarning (object message) {
			Console.Error.WriteLine ("warning: " + message);
		}

		public static void LogError (object message) {
			Console.Error.WriteLine ("error: " + message);
		}
	}

	/// <summary>Keys in a small text file in the working directory, read at first use and written on each change.</summary>
	public static class PlayerPrefs {

		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> keys;

		static Dictionary<string, string> Keys {
			get {
				return keys ??= File.Exists (file)
					? File.ReadAllLines (file).Select (l => l.Split ('=', 2)).ToDictionary (p => p [0], p => p [1])
					: new Dictionary<string, string> ();
			}
		}

		public static bool HasKey (string key) {
			return Keys.ContainsKey (key);
		}

		/// <summary>
		/// A missing key throws KeyNotFoundException here, unlike Unity, which gives 0.
		/// </summary>
		public static int GetInt (string key) {
			return int.Parse (Keys [key]);
		}

		public static string GetString (string key) {
			return Keys.TryGetValue (key, out var value) ? value : "";
		}

		public static void SetInt (string key, int value) {
			SetString (key, value.ToString ());
		}

		public static void SetString (string key, string value) {
			Keys [key] = value;
			File.WriteAllLines (file, Keys.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Application {

		/// <summary>The host ends the program after this step.</summary>
		public static void Quit () {
			Engine.quit = true;
		}
	}

	public class WaitForSeconds {

		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}
