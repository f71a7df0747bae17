/*
 * Serializable curve settings: each pairs an AnimationCurve with a multiplier, alpha adds a
 * material switch, and offset adds a base value.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SpritePartCurve 
{
	public float Amplitude = 1;
	public AnimationCurve Curve;
}

[System.Serializable]
public class SpritePartCurveAlpha 
{
	public bool OnMaterial;
	public float Amplitude = 1;
	public AnimationCurve Curve;
}

[System.Serializable]
public class SpritePartCurveOffset 
{
	public float Amplitude = 1;
	public float Offset = 1;
	public AnimationCurve Curve;
}
