// Stand-in for the Unity engine (UnityEngine), the part that runs a scene: the frame loop, time,
// input, the immediate-mode GUI, scene loading, PlayerPrefs and the log. Engine itself is no Unity
// API: it is what the host (example/) drives in place of Unity's player. Plain, written from the
// scripts' calls; see README.md.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Engine {
		public static readonly List<GameObject> roots = new List<GameObject> ();
		// Sounds played, ads asked for, addresses opened, purchases asked for and scenes loaded.
		public static readonly List<string> events = new List<string> ();
		// Builds the scene of that name: the host's part, as Unity loads a scene file.
		public static Action<string> build;
		public static bool quit;
		internal static string next;

		public static void Load (string name) {
			roots.Clear ();
			next = null;
			Application.loadedLevelName = name;
			events.Add ("scene " + name);
			build (name);
		}

		// The objects of the running scene that are active, parents before their children.
		public static List<GameObject> Active () {
			var list = new List<GameObject> ();
			void add (GameObject o) {
				if (!o.activeSelf) return;
				list.Add (o);
				foreach (var child in o.transform.children.ToList ()) add (child.gameObject);
			}
			roots.ToList ().ForEach (add);
			return list;
		}

		static List<MonoBehaviour> Scripts () {
			return Active ().SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (s => s.enabled).ToList ();
		}

		// One frame of 1/60 s of real time.
		public static void Frame () {
			Time.deltaTime = Time.timeScale / 60;
			Time.clock += Time.deltaTime;
			Physics.Step (Time.deltaTime);
			foreach (var s in Scripts ()) {
				if (!s.started) {
					s.started = true;
					s.Call ("Start");
				}
				s.Call ("Update");
			}
			foreach (var s in Scripts ()) s.Call ("LateUpdate");
			foreach (var s in Scripts ()) s.RunDue ();
			GUI.drawn.Clear ();
			foreach (var s in Scripts ()) s.Call ("OnGUI");
			Input.EndFrame ();
			if (next != null) Load (next);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
		internal static double clock;
		public static float fixedTime { get { return (float)clock; } }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { Escape }

	// The host sets the pointer and the keys before a frame; Down and Up hold in the frame of the change.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool button;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		static bool wasButton;
		static HashSet<KeyCode> wasKeys = new HashSet<KeyCode> ();

		public static bool GetMouseButton (int b) { return button; }
		public static bool GetMouseButtonDown (int b) { return button && !wasButton; }
		public static bool GetMouseButtonUp (int b) { return !button && wasButton; }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key) && !wasKeys.Contains (key); }
		public static bool GetKeyUp (KeyCode key) { return !keys.Contains (key) && wasKeys.Contains (key); }

		internal static void EndFrame () {
			wasButton = button;
			wasKeys = new HashSet<KeyCode> (keys);
		}
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 800; } }
	}

	public static class Application {
		public static string loadedLevelName;
		// Build index 0 is the menu, 1 to 4 are level1 to level4.
		public static void LoadLevel (int index) { LoadLevel (index == 0 ? "menu" : "level" + index); }
		public static void LoadLevel (string name) { Engine.next = name; }
		public static void OpenURL (string url) { Engine.events.Add ("open " + url); }
		public static void Quit () { Engine.quit = true; }
	}

	// In memory, for the run.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue (key, out var v) && v is int i ? i : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { return values.TryGetValue (key, out var v) && v is string s ? s : defaultValue; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine (message); }
	}

	public class GUIStyle {
		public string name = "";
	}

	// Records what each frame draws (texture names, label texts, button styles) for the host to show.
	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, Vector3.one);
		public static readonly List<string> drawn = new List<string> ();

		public static void DrawTexture (Rect position, Texture image) { drawn.Add ("[" + image.name + "]"); }
		public static void Label (Rect position, string text, GUIStyle style) { drawn.Add ("\"" + text + "\""); }

		// True in the frame the pointer goes down inside the rectangle, in GUI coordinates (origin
		// top left) through matrix.
		public static bool Button (Rect position, string text, GUIStyle style) {
			drawn.Add ("<" + style.name + ">");
			var p = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			return Input.GetMouseButtonDown (0) && position.Contains (matrix.Inverse (p));
		}
	}
}
