// Stand-in for iTween, the tweening library: MoveTo and RotateTo move or turn an object there over
// that many seconds of game time; a new tween of the same kind replaces the running one. See README.md.
using UnityEngine;

public class iTween : MonoBehaviour {
	bool turn;
	Vector3 from, to;
	float time, elapsed;

	public static void MoveTo (GameObject target, Vector3 position, float time) { Tween (target, false, target.transform.position, position, time); }
	public static void RotateTo (GameObject target, Vector3 rotation, float time) { Tween (target, true, target.transform.eulerAngles, rotation, time); }

	static void Tween (GameObject target, bool turn, Vector3 from, Vector3 to, float time) {
		target.components.RemoveAll (c => c is iTween running && running.turn == turn);
		var t = target.AddComponent<iTween> ();
		t.turn = turn;
		t.from = from;
		t.to = to;
		t.time = time;
	}

	void Update () {
		elapsed += Time.deltaTime;
		var at = Vector3.Lerp (from, to, elapsed / time);
		if (turn) transform.eulerAngles = at;
		else transform.position = at;
		if (elapsed >= time) gameObject.components.Remove (this);
	}
}
