// Stand-in for Unity's value types and math helpers: only what the game's scripts call.
using System;

namespace UnityEngine
{
	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public record struct Quaternion(float x, float y, float z, float w)
	{
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	}

	public record struct Color(float r, float g, float b, float a = 1f)
	{
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color operator *(Color c, float f) { return new Color(c.r * f, c.g * f, c.b * f, c.a * f); }
		public static Color operator +(Color c, Color d) { return new Color(c.r + d.r, c.g + d.g, c.b + d.b, c.a + d.a); }
	}

	public record struct Rect(float x, float y, float width, float height);

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
		public static float Floor(float f) { return MathF.Floor(f); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// The max is excluded.
		public static int Range(int min, int max) { return random.Next(min, max); }
	}
}
