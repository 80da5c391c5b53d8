// Stand-in for UnityScript's runtime list (UnityScript.Lang.Array): a list of objects. See README.md.
using System.Collections.Generic;

namespace UnityScript.Lang {

	public class Array {
		readonly List<object> items = new List<object> ();

		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } }

		public void Add (object value) { items.Add (value); }
		public void Clear () { items.Clear (); }
	}
}
