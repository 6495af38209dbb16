// Stand-in for the Unity engine, which is not rebuilt here: only the types and members that src/
// calls, and the plain fields through which example/ and tests/ play the engine's part (screen
// size, level time, a key pressed for one frame, one click, what was drawn). Nothing is rendered
// or heard.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class AudioClip : Object {}
	public class GUITexture : Object { public Texture texture; }
	public class GUIText : Object { public string text; }
	public class GUIStyle : Object { public int fontSize; }
	public class Material { public Texture mainTexture; }
	public class Renderer { public Material material = new Material (); }
	public class GameObject : Object { public Renderer renderer = new Renderer (); }

	public class Collider
	{
		public string tag;
		public Collider collider { get { return this; } }
	}

	public class AudioSource
	{
		public bool isPlaying;
		public AudioClip playedOnce;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip clip) { playedOnce = clip; }
	}

	public class MonoBehaviour : Object
	{
		public AudioSource audio = new AudioSource ();

		public void Invoke (string methodName, float time)
		{
			Time.due.Add ((Time.timeSinceLevelLoad + time, this, methodName));
		}
	}

	public static class Time
	{
		public static float timeSinceLevelLoad;
		public static float timeScale = 1;
		internal static List<(float at, MonoBehaviour target, string method)> due = new List<(float, MonoBehaviour, string)> ();

		/// <summary>
		/// The host's frame step: the level time runs on timeScale, then the Invoke calls now due run.
		/// </summary>
		public static void Step (float frame)
		{
			timeSinceLevelLoad += frame * timeScale;
			foreach (var call in due.FindAll (c => c.at <= timeSinceLevelLoad)) {
				due.Remove (call);
				call.target.GetType ().GetMethod (call.method).Invoke (call.target, null);
			}
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", x, y, width, height);
		}
	}

	public static class GUI
	{
		/// <summary>
		/// What was drawn this frame, and the click that no button has used yet.
		/// </summary>
		public static List<string> drawn = new List<string> ();
		public static (float x, float y)? click;

		public static bool Button (Rect position, string text, GUIStyle style)
		{
			drawn.Add (style.name + " " + position);
			if (click is not var (x, y) || x < position.x || y < position.y
			    || x > position.x + position.width || y > position.y + position.height)
				return false;
			click = null;
			return true;
		}

		public static void DrawTexture (Rect position, Texture image) { drawn.Add (image.name + " " + position); }
		public static void Label (Rect position, string text, GUIStyle style) { drawn.Add ("\"" + text + "\" " + style.name + " " + position); }
	}

	public static class Screen
	{
		public static int width, height;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static KeyCode pressed;
		public static bool GetKeyDown (KeyCode key) { return key == pressed; }
	}

	public static class Application
	{
		public static int loadedLevel = -1;
		public static void LoadLevel (int index) { loadedLevel = index; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Every value saved in this run, by key.
		/// </summary>
		public static Dictionary<string, object> saved = new Dictionary<string, object> ();

		public static bool HasKey (string key) { return saved.ContainsKey (key); }
		public static int GetInt (string key) { return saved.GetValueOrDefault (key) as int? ?? 0; }
		public static string GetString (string key) { return saved.GetValueOrDefault (key) as string ?? ""; }
		public static void SetInt (string key, int value) { saved [key] = value; }
		public static void SetString (string key, string value) { saved [key] = value; }
		public static void Save () {}
	}
}
