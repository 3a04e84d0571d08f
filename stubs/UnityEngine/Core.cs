// Stand-in for the Unity engine: time, input, random numbers, math types, preferences and the application.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	// The host sets the mouse position and buttons; a press shows in GetMouseButtonDown for one frame.
	public static class Input {
		/// <summary>
		/// A settable field that the host writes, unlike Unity, where mousePosition is a read-only
		/// property filled by the platform.
		/// </summary>
		public static Vector3 mousePosition;
		static readonly bool[] itsHeld = new bool[2];
		static readonly bool[] itsWasHeld = new bool[2];
		static readonly bool[] itsDown = new bool[2];

		public static void SetMouseButton(int theButton, bool isHeld) {
			itsHeld[theButton] = isHeld;
		}

		public static bool GetMouseButton(int theButton) {
			return itsHeld[theButton];
		}

		public static bool GetMouseButtonDown(int theButton) {
			return itsDown[theButton];
		}

		internal static void NextFrame() {
			for (int i = 0; i < itsHeld.Length; i ++) {
				itsDown[i] = itsHeld[i] && !itsWasHeld[i];
				itsWasHeld[i] = itsHeld[i];
			}
		}

		internal static void Reset() {
			mousePosition = new Vector3(0f, 0f, 0f);
			Array.Clear(itsHeld);
			Array.Clear(itsWasHeld);
			Array.Clear(itsDown);
		}
	}

	public static class Random {
		/// <summary>
		/// Draws from System.Random, so a seed set with InitState gives other numbers than the same
		/// seed in Unity.
		/// </summary>
		static System.Random itsRandom = new System.Random();

		public static void InitState(int theSeed) {
			itsRandom = new System.Random(theSeed);
		}

		// The int form leaves out the maximum, the float form takes it in.
		public static int Range(int theMin, int theMax) {
			return itsRandom.Next(theMin, theMax);
		}

		public static float Range(float theMin, float theMax) {
			return theMin + (float)itsRandom.NextDouble() * (theMax - theMin);
		}
	}

	public static class Mathf {
		public static int Clamp(int theValue, int theMin, int theMax) {
			return Math.Max(theMin, Math.Min(theMax, theValue));
		}

		public static float Clamp01(float theValue) {
			return Math.Max(0f, Math.Min(1f, theValue));
		}

		public static float Log(float theValue, float theBase) {
			return (float)Math.Log(theValue, theBase);
		}

		public static float Pow(float theValue, float thePower) {
			return (float)Math.Pow(theValue, thePower);
		}

		public static int RoundToInt(float theValue) {
			return (int)Math.Round(theValue);
		}

		public static int Max(int a, int b) {
			return Math.Max(a, b);
		}

		public static float Max(float a, float b) {
			return Math.Max(a, b);
		}

		public static float Min(float a, float b) {
			return Math.Min(a, b);
		}
	}

	public struct Vector2 {
		public float x, y;
		public static readonly Vector2 zero = new Vector2(0f, 0f);

		public Vector2(float theX, float theY) {
			x = theX;
			y = theY;
		}

		public static implicit operator Vector2(Vector3 theVector) {
			return new Vector2(theVector.x, theVector.y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float theX, float theY, float theZ) {
			x = theX;
			y = theY;
			z = theZ;
		}

		public float magnitude {
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Vector4 {
		public float x, y, z, w;

		public Vector4(float theX, float theY, float theZ, float theW) {
			x = theX;
			y = theY;
			z = theZ;
			w = theW;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float theX, float theY, float theWidth, float theHeight) {
			x = theX;
			y = theY;
			width = theWidth;
			height = theHeight;
		}

		public bool Contains(Vector2 thePoint) {
			return x <= thePoint.x && thePoint.x < x + width && y <= thePoint.y && thePoint.y < y + height;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float theR, float theG, float theB, float theA = 1f) {
			r = theR;
			g = theG;
			b = theB;
			a = theA;
		}

		public static Color Lerp(Color theFrom, Color theTo, float theRate) {
			float t = Mathf.Clamp01(theRate);
			return new Color(theFrom.r + (theTo.r - theFrom.r) * t, theFrom.g + (theTo.g - theFrom.g) * t,
				theFrom.b + (theTo.b - theFrom.b) * t, theFrom.a + (theTo.a - theFrom.a) * t);
		}
	}

	public class TextAsset : Object {
		public readonly string text;

		public TextAsset(string theText) {
			text = theText;
		}
	}

	// Preferences live in a plain file of key=value lines, read at first use and written on quit.
	public static class PlayerPrefs {
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt";
		/// <summary>
		/// Holds ints only, in a text file, unlike Unity's PlayerPrefs, which also keeps floats and
		/// strings.
		/// </summary>
		static Dictionary<string, int> itsValues;

		static Dictionary<string, int> Values() {
			if (itsValues == null) {
				itsValues = new Dictionary<string, int>();
				if (File.Exists(path)) {
					foreach (string theLine in File.ReadAllLines(path)) {
						string[] theParts = theLine.Split('=', 2);
						itsValues[theParts[0]] = int.Parse(theParts[1]);
					}
				}
			}
			return itsValues;
		}

		public static int GetInt(string theKey, int theDefault) {
			return Values().TryGetValue(theKey, out int theValue) ? theValue : theDefault;
		}

		public static void SetInt(string theKey, int theValue) {
			Values()[theKey] = theValue;
		}

		public static void Save() {
			var theLines = new List<string>();
			foreach (var thePair in Values()) {
				theLines.Add(thePair.Key + "=" + thePair.Value);
			}
			File.WriteAllLines(path, theLines);
		}
	}

	public enum RuntimePlatform { WindowsPlayer, LinuxPlayer }

	public static class Application {
		/// <summary>
		/// Fixed here: never the editor and always LinuxPlayer, whereas Unity reports the build
		/// actually running.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isQuitCalled { get; internal set; }

		// Saves the preferences and tells the host to end its loop.
		public static void Quit() {
			Console.WriteLine("Application.Quit");
			PlayerPrefs.Save();
			isQuitCalled = true;
		}
	}

	public enum CursorMode { Auto, ForceSoftware }

	public static class Cursor {
		public static void SetCursor(Texture2D theTexture, Vector2 theHotspot, CursorMode theMode) {
			// Only prints the texture name; the hotspot and mode are ignored and no cursor
			// changes, unlike Unity.
			Console.WriteLine("Cursor: " + theTexture.name);
		}
	}
}
