using UnityEngine;

/// <summary>
/// On the ball prefab. Only the first contact after a throw counts (a pin, or the pit's back wall
/// for a gutter ball): clearing flick there lets the next throw happen and ends this one.
/// </summary>
public class ballscript : MonoBehaviour {

public virtual void OnCollisionEnter(Collision other) {
  if (Controller.flick)
  {
    Controller.flick = false;
    Controller.touched = true;
    FindObjectOfType<Controller>().hit_pin();
  }
}
}
