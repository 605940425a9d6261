/*
 * Small integer range check and vector snapping helpers.
 */
using UnityEngine;

public static class Utility
{
	public static bool Between(int value, int min, int max)
	{
		return value >= min && value <= max;
	}

	public static Vector3 Snap(Vector3 v, float value)
	{
		// Rounds toward positive infinity: with a step of 5, 7 becomes 10 and -7 becomes -5.
		v.x = Mathf.Ceil(v.x / value) * value;
		v.y = Mathf.Ceil(v.y / value) * value;
		v.z = Mathf.Ceil(v.z / value) * value;
		return v;
	}

	public static Vector3 Snap(Vector3 v, float x, float y, float z)
	{
		// Axes whose step is zero or less stay unchanged.
		if(x > 0) v.x = Mathf.Ceil(v.x / x) * x;
		if(y > 0) v.y = Mathf.Ceil(v.y / y) * y;
		if(z > 0) v.z = Mathf.Ceil(v.z / z) * z;
		return v;
	}
}
