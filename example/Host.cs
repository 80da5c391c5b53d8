// The host: does Unity's player's part for the game's scripts on the engine stand-in in stubs/.
// It builds the scenes from placeholder art (there are no scene files), fills each script's fields
// with the scene's objects by name, passes the player's commands in and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each Host starts a new run: the constructor empties the saved prefs, the event list and the quit
/// flag. Without that, a Host made after another would see its names, help flag and pending events
/// through Engine's statics.
/// </summary>
public class Host {
	/// <summary>
	/// Every object Make created in the current scene, by name; Build empties it, so after a level
	/// loads the menu's names are gone and looking one up throws.
	/// </summary>
	readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject> ();

	public Host () {
		PlayerPrefs.DeleteAll ();
		Engine.events.Clear ();
		Engine.quit = false;
		// Must be set before Load, which calls build at once; the Frame after it runs the menu
		// scripts' Start.
		Engine.build = Build;
		Engine.Load ("menu");
		Frame ();
	}

	/// <summary>
	/// On the menu the scripts sit on "menu", in a level on "Main Camera"; a type not on that
	/// object gives null, which Do relies on to fall back from menuscript to Controller.
	/// </summary>
	public T Script<T> () where T : class {
		return made[Application.loadedLevelName == "menu" ? "menu" : "Main Camera"].GetComponent<T> ();
	}

	public GameObject Find (string name) { return made[name]; }

	/// <summary>
	/// With inScene false the object joins no root list, so Active, the frame loop and physics
	/// never reach it: ball_pre and pin_pre act only as prefabs whose copies Instantiate brings in.
	/// A child is reached through its parent instead.
	/// </summary>
	GameObject Make (string name, GameObject parent = null, bool inScene = true) {
		var o = made[name] = new GameObject (name);
		if (parent != null) o.transform.parent = parent.transform;
		else if (inScene) Engine.roots.Add (o);
		return o;
	}

	void Build (string scene) {
		made.Clear ();
		var canvas = Make ("Canvas");
		if (scene == "menu") {
			var hud = Make ("hud", canvas);
			foreach (var name in new[] { "ads", "_removeAdds", "soundonbtn", "soundoffbtn", "musiconbtn", "musicoffbtn" })
				Make (name, hud);
			Make ("playermode", canvas);
			var one = Make ("nameselection1", canvas);
			Make ("yourname", one).AddComponent<InputField> ();
			Make ("yournextbtn", one);
			var two = Make ("nameselection2", canvas);
			Make ("name1", two).AddComponent<InputField> ();
			Make ("name2", two).AddComponent<InputField> ();
			Make ("nextbtn", two);
			Make ("controlmode", canvas);
			Make ("clubselection", canvas);
			Make ("Quit", canvas).SetActive (false);
			Make ("Loading", canvas).SetActive (false);
			Make ("musicaud").AddComponent<AudioSource> ();
			Make ("soundaud").AddComponent<AudioSource> ();
			Make ("inapp").AddComponent<InappPurchases> ();
			Wire (Make ("menu").AddComponent<menuscript> ());
			return;
		}
		Make ("cambtn", canvas);
		Make ("changeball", canvas);
		Make ("ballselection", canvas).SetActive (false);
		Make ("cam").AddComponent<Camera> ();
		Make ("cube").transform.position = new Vector3 (-804.5f, 44.4f, 90);
		Make ("machine1").transform.position = new Vector3 (-804, 151, 1193);
		var pit = Make ("pit");
		pit.transform.position = new Vector3 (-804.5f, 44.4f, 170);
		pit.AddComponent<BoxCollider> ().size = new Vector3 (400, 200, 10);

		var ball = Make ("ball_pre", null, false);
		ball.AddComponent<Rigidbody> ().mass = 10;
		ball.AddComponent<SphereCollider> ().radius = 10.6f;
		ball.AddComponent<Renderer> ().material = new Material ();
		ball.AddComponent<ballscript> ();
		// Ten pins in the usual triangle, 30 apart, pin 1 in front and the rows going away from the ball.
		var rack = Make ("pin_pre", null, false);
		for (var row = 0; row < 4; row++)
			for (var k = 0; k <= row; k++) {
				// Rows count up from pin 1: row 0 holds pin1, row 1 pin2 and pin3, row 3 pin7 to
				// pin10, whose x are (2k-3)*15 = -45, -15, 15, 45.
				var pin = Make ("pin" + (row * (row + 1) / 2 + k + 1), rack);
				pin.transform.localPosition = new Vector3 ((2 * k - row) * 15, 0, row * 26);
				pin.AddComponent<Rigidbody> ().drag = 4;
				pin.AddComponent<SphereCollider> ().radius = 6;
			}

		var camera = Make ("Main Camera");
		camera.transform.position = new Vector3 (-817, 95, -1180);
		camera.transform.eulerAngles = new Vector3 (5, 0, 0);
		camera.AddComponent<AudioSource> ();
		camera.AddComponent<SmoothFollow> ();
		var controller = camera.AddComponent<Controller> ();
		Wire (controller);
		// Wire fills only fields holding a single object of a type it knows, so the ten pc
		// textures are set here one by one.
		for (var i = 0; i < 10; i++)
			controller.pc[i] = new Texture2D (256, 128) { name = "pc" + i };
		controller._aiRangeValue = 0.02f;
	}

	// As Unity fills public and [SerializeField] fields from the scene: objects by name, blank art.
	void Wire (MonoBehaviour script) {
		foreach (var f in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)) {
			// Private fields without [SerializeField] are skipped, as in Unity.
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField> () == null) continue;
			// A field with no object of its name leaves o null; a GameObject or Component field
			// then gets null and, by the check below, keeps its own value.
			made.TryGetValue (f.Name, out var o);
			var t = f.FieldType;
			// A component field takes the component of that type on the object of the same name,
			// e.g. an AudioSource field musicaud gets the source on "musicaud"; textures, clips
			// and styles are new blanks named after the field, which is why Show prints names like
			// [gameover].
			var value = t == typeof (GameObject) ? o
				: typeof (Component).IsAssignableFrom (t) ? o?.GetComponent (t)
				: typeof (Texture).IsAssignableFrom (t) ? new Texture2D (256, 128) { name = f.Name }
				: t == typeof (AudioClip) ? new AudioClip { name = f.Name }
				: t == typeof (GUIStyle) ? new GUIStyle { name = f.Name }
				: (object)null;
			if (value != null) f.SetValue (script, value);
		}
	}

	void Frame () {
		// After Application.Quit no more frames run, so later commands only show the screen.
		if (!Engine.quit) Engine.Frame ();
	}

	/// <summary>
	/// Invariant culture, so "0.02" parses the same on any machine.
	/// </summary>
	static float Number (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	// Runs one command of the player's and returns what the screen shows then.
	public string Do (string line) {
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return Show ();
		switch (w[0]) {
		case "type":
			// The words after the field name are joined with single spaces, so repeated spaces in
			// the command are lost.
			made[w[1]].GetComponent<InputField> ().text = string.Join (" ", w.Skip (2));
			Frame ();
			break;
		case "key":
			// Held for one frame and released in the next, so GetKeyDown holds in the first and
			// GetKeyUp in the second.
			var key = Enum.Parse<KeyCode> (w[1]);
			Input.keys.Add (key);
			Frame ();
			Input.keys.Remove (key);
			Frame ();
			break;
		case "tap":
			// Tap takes GUI coordinates (origin top left) and flips y, which GUI.Button flips
			// back: tap 291 342 sets y = 800 - 342 = 458. Swipe below takes screen coordinates as
			// they are.
			Input.mousePosition = new Vector3 (Number (w[1]), Screen.height - Number (w[2]), 0);
			Input.button = true;
			Frame ();
			Input.button = false;
			Frame ();
			break;
		case "swipe":
			var from = new Vector3 (Number (w[1]), Number (w[2]), 0);
			var to = new Vector3 (Number (w[3]), Number (w[4]), 0);
			// The pointer goes down at from, then moves in frames equal steps, the last exactly at
			// to, then lifts; ten steps give twelve frames.
			var frames = w.Length > 5 ? int.Parse (w[5]) : 10;
			Input.mousePosition = from;
			Input.button = true;
			Frame ();
			for (var i = 1; i <= frames; i++) {
				Input.mousePosition = Vector3.Lerp (from, to, (float)i / frames);
				Frame ();
			}
			Input.button = false;
			Frame ();
			break;
		case "wait":
			// Seconds times 60 frames: wait 1.5 runs 90, wait 0 runs none and only shows the
			// screen, and wait 0.02 runs two, as i = 0 and 1 are below 1.2.
			for (var i = 0; i < Number (w[1]) * 60; i++) Frame ();
			break;
		default:
			object script = Script<menuscript> () ?? (object)Script<Controller> ();
			var button = script.GetType ().GetMethod (w[0], BindingFlags.Public | BindingFlags.Instance);
			if (button == null) return "no button " + w[0] + "\n" + Show ();
			// The following words go in as strings, as many as the method takes; words beyond that
			// are dropped.
			button.Invoke (script, w.Skip (1).Take (button.GetParameters ().Length).ToArray<object> ());
			Frame ();
			break;
		}
		return Show ();
	}

	bool OnCanvas (GameObject o) {
		var p = o.transform.parent;
		// True for anything below Canvas at any depth but not for Canvas itself, so Show lists
		// panels and buttons and leaves out scene objects.
		return p != null && (p.gameObject == made["Canvas"] || OnCanvas (p.gameObject));
	}

	// The active panels and buttons; on the menu the three name fields, in a level what the GUI drew
	// last frame and the camera; then what happened since the last look.
	public string Show () {
		var lines = new List<string> { "screen: " + string.Join (" ", Engine.Active ().Where (OnCanvas).Select (o => o.name)) };
		if (Application.loadedLevelName == "menu")
			lines.Add ("names: " + string.Join (" ", new[] { "name1", "name2", "yourname" }.Select (n => n + "=\"" + made[n].GetComponent<InputField> ().text + "\"")));
		else {
			// OnGUI refills this every frame, so it is what the last frame drew.
			lines.Add ("gui: " + string.Join (" ", GUI.drawn));
			var camera = made["Main Camera"];
			lines.Add ("camera: " + camera.transform.position + (camera.GetComponent<SmoothFollow> ().enabled ? " following" : " moving"));
		}
		if (Engine.events.Count > 0) lines.Add ("happened: " + string.Join ("; ", Engine.events));
		if (Engine.quit) lines.Add ("quit");
		// Emptied after each look, so each "happened" line holds only what came since the one
		// before.
		Engine.events.Clear ();
		return string.Join ("\n", lines);
	}
}
