// Stand-in for the Unity engine (UnityEngine): objects, components and scripts, as plain classes
// that the frame loop in Engine.cs runs. Only what the game's scripts and the host use; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name { get; set; }

		// Copies a GameObject with its components and children into the running scene.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var copy = Copy ((GameObject)original);
			copy.transform.position = position;
			copy.transform.eulerAngles = rotation.eulerAngles;
			Engine.roots.Add (copy);
			return copy;
		}

		static GameObject Copy (GameObject original) {
			var copy = new GameObject (original.name);
			copy.SetActive (original.activeSelf);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			foreach (var c in original.components.Skip (1)) {
				var k = c.Clone ();
				k.gameObject = copy;
				copy.components.Add (k);
			}
			foreach (var child in original.transform.children)
				Copy (child.gameObject).transform.parent = copy.transform;
			return copy;
		}

		// Takes a GameObject out of the scene.
		public static void Destroy (Object obj) {
			var o = obj as GameObject;
			if (o == null) return;
			o.transform.parent = null;
			Engine.roots.Remove (o);
		}

		public static T FindObjectOfType<T> () where T : class {
			return Engine.Active ().Select (o => o.GetComponent<T> ()).FirstOrDefault (c => c != null);
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
		}

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this, name = name };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : class { return components.OfType<T> ().FirstOrDefault (); }
		public Component GetComponent (Type type) { return components.FirstOrDefault (type.IsInstanceOfType); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }

		internal virtual Component Clone () { return (Component)MemberwiseClone (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	// A position and angles, local to the parent; no scale, and a parent's angles don't turn its children.
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null) value.children.Add (this);
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform GetChild (int index) { return children[index]; }
	}

	// Scripts: the frame loop calls Start, Update, LateUpdate, OnGUI and OnCollisionEnter by name,
	// public or not, and runs coroutines and Invoke calls on game time.
	public class MonoBehaviour : Behaviour {
		internal bool started;
		List<(IEnumerator routine, double due)> routines = new List<(IEnumerator, double)> ();
		List<(string method, double due)> invokes = new List<(string, double)> ();

		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ())
				routines.Add ((routine, Time.clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		public void Invoke (string methodName, float time) { invokes.Add ((methodName, Time.clock + time)); }

		public static void print (object message) { Debug.Log (message); }

		internal object Call (string method, params object[] args) {
			var m = GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			return m == null ? null : m.Invoke (this, args);
		}

		// What falls due in the same frame runs newest first; a method that Invoke names and that
		// returns IEnumerator runs as a coroutine.
		internal void RunDue () {
			foreach (var r in Enumerable.Reverse (routines).ToList ())
				if (Time.clock >= r.due - 1e-6) {
					routines.Remove (r);
					StartCoroutine (r.routine);
				}
			foreach (var i in invokes.ToList ())
				if (Time.clock >= i.due - 1e-6) {
					invokes.Remove (i);
					if (Call (i.method) is IEnumerator e) StartCoroutine (e);
				}
		}

		internal override Component Clone () {
			var c = (MonoBehaviour)base.Clone ();
			c.started = false;
			c.routines = new List<(IEnumerator, double)> ();
			c.invokes = new List<(string, double)> ();
			return c;
		}
	}

	public class Camera : Behaviour {
		public Rect rect;
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material;
	}

	// A blank placeholder with a name and a size.
	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class AudioClip : Object { }

	// Records the clip it plays while it is enabled.
	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) {
			if (enabled) Engine.events.Add ("sound " + clip.name);
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
