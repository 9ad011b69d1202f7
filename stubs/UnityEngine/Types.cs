// Stand-in for Unity's value types, Mathf, the attributes and the enums that the scripts name.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		/// <summary>
		/// Prints up to two decimals and drops trailing zeros, where Unity prints a fixed number of
		/// decimals. Color and Rect below do the same with three.
		/// </summary>
		public override string ToString () { return string.Format ("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4 (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static implicit operator Color (Vector4 v) { return new Color (v.x, v.y, v.z, v.w); }
	}

	/// <summary>
	/// Only w exists here, while Unity's Quaternion also has x, y and z.
	/// </summary>
	public struct Quaternion
	{
		public float w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color gray { get { return new Color (0.5f, 0.5f, 0.5f, 1); } }
		public static Color grey { get { return gray; } }
		/// <summary>
		/// Components are compared exactly, whereas Unity's Color equality allows a small
		/// difference.
		/// </summary>
		public static bool operator == (Color p, Color q) { return p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a; }
		public static bool operator != (Color p, Color q) { return !(p == q); }
		public override bool Equals (object o) { return o is Color c && c == this; }
		public override int GetHashCode () { return (r, g, b, a).GetHashCode (); }
		public override string ToString () { return string.Format ("RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public static bool operator == (Rect p, Rect q) { return p.x == q.x && p.y == q.y && p.width == q.width && p.height == q.height; }
		public static bool operator != (Rect p, Rect q) { return !(p == q); }
		public override bool Equals (object o) { return o is Rect r && r == this; }
		public override int GetHashCode () { return (x, y, width, height).GetHashCode (); }
		public override string ToString () { return string.Format ("(x:{0:0.###}, y:{1:0.###}, width:{2:0.###}, height:{3:0.###})", x, y, width, height); }
	}

	public static class Mathf
	{
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Clamp (float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp (int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01 (float v) { return Clamp (v, 0f, 1f); }
		public static float Pow (float f, float p) { return (float)Math.Pow (f, p); }
		public static float Sqrt (float f) { return (float)Math.Sqrt (f); }
		public static int RoundToInt (float f) { return (int)Math.Round (f); }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class RangeAttribute : Attribute { public RangeAttribute (float min, float max) { } }
	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class RequireComponent : Attribute { public RequireComponent (Type type) { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu (string menu) { } }

	public enum KeyCode { None, Escape }
	public enum FFTWindow { Rectangular, BlackmanHarris }
	public enum AudioType { UNKNOWN, MPEG, WAV }
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, Android, LinuxPlayer }
}
