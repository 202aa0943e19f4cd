using UnityEngine;

/// <summary>
/// Easing curves: the value at time t (0 to 1, past 1 the end) of a move of distance from start.
/// </summary>
public static class Interpolate
{
	// Starts slowly, speeds up to the middle and slows down to the end.
	public static float EaseInOutCubic(float start, float distance, float t)
	{
		t = Mathf.Clamp(t, 0f, 1f) * 2f;
		if (t < 1f)
			return distance / 2f * t * t * t + start;
		t -= 2f;
		return distance / 2f * (t * t * t + 2f) + start;
	}
}
