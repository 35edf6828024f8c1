using UnityEngine;

/// <summary>
/// Small helpers the components call on colors, floats and vectors; lerp is unclamped, so curves
/// may overshoot.
/// </summary>
public static class Extensions {

	public static Color seta(this Color color, float a)
	{
		color.a = a;
		return color;
	}

	public static float lerp(this float from, float to, float t)
	{
		return from + (to - from) * t;
	}

	public static Vector3 lerp(this Vector3 from, Vector3 to, float t)
	{
		return from + (to - from) * t;
	}

	public static int floorInt(this float value)
	{
		return (int)System.Math.Floor(value);
	}
}
