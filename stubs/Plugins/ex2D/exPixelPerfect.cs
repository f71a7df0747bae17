// Stand-in for ex2D: exPixelPerfect, marks a sprite that keeps one texel per screen pixel.
using UnityEngine;

public class exPixelPerfect : MonoBehaviour { }
