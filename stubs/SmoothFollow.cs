// Stand-in for SmoothFollow, the camera follow script of Unity's standard assets. The game's
// scripts only switch it on and off, so it does nothing itself. See README.md.
using UnityEngine;

public class SmoothFollow : MonoBehaviour { }
