// Stand-in for the Unity engine's services that the game's scripts call: time, log, saved
// settings, resources, screen and immediate GUI, device info, textures, sound and WWW.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values = new Dictionary<string, string>();
		public static string GetString(string key) { return values.TryGetValue(key, out string value) ? value : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		public static Object Load(string path) { return prefabs.TryGetValue(path, out Object obj) ? obj : null; }

		// The host's part: what a Resources folder would hold. A GameObject leaves the scene.
		public static void Add(string path, Object obj)
		{
			prefabs[path] = obj;
			if (obj is GameObject go)
				GameObject.roots.Remove(go);
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class GUI
	{
		// What OnGUI drew this frame.
		public static List<string> labels = new List<string>();
		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public enum TextAnchor { UpperLeft }

	public static class SystemInfo
	{
		public static string deviceName = Environment.MachineName;
	}

	public enum SystemLanguage { English, Japanese }

	public enum TextureFormat { RGBA32 }

	public class Texture2D : Object
	{
		public int width, height;
		public TextureFormat format;
		Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			this.format = format;
			pixels = new Color[width * height];
		}

		public Color[] GetPixels(int miplevel) { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors, int miplevel) { pixels = (Color[])colors.Clone(); }

		// No graphics device: the pixels are already where reads find them.
		public void Apply() { }

		// Texel centres lie at (i + 0.5) / width; the edges clamp.
		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * width - 0.5f, y = v * height - 0.5f;
			int x0 = (int)MathF.Floor(x), y0 = (int)MathF.Floor(y);
			float fx = x - x0, fy = y - y0;
			return (Pixel(x0, y0) * (1 - fx) + Pixel(x0 + 1, y0) * fx) * (1 - fy) + (Pixel(x0, y0 + 1) * (1 - fx) + Pixel(x0 + 1, y0 + 1) * fx) * fy;
		}

		Color Pixel(int x, int y) { return pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)]; }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class AudioClip : Object
	{
	}

	// No sound device: a played clip is logged.
	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip, float volumeScale) { Debug.Log("Sound: " + clip.name + " " + volumeScale); }
	}

	// Over System.Net.Http: the request runs while the frames go on.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<string> request;
		public string url;

		public WWW(string url)
		{
			this.url = url;
			request = client.GetStringAsync(url);
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
		public string error { get { return request.IsFaulted ? request.Exception.InnerException.Message : null; } }
	}
}
