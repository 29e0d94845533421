/*
 * Stand-ins for the game engine's value types and its random numbers. The setting GAME_SEED, or
 * Random.seed, makes the draws repeat.
 */
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		/// <summary>
		/// This stub prints only x and y, to at most three decimals. Unity prints all three
		/// components.
		/// </summary>
		public override string ToString() => $"({x:0.###}, {y:0.###})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity => new Quaternion { w = 1 };
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public static bool operator ==(Rect a, Rect b) => a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;

		public static bool operator !=(Rect a, Rect b) => !(a == b);

		public override bool Equals(object other) => other is Rect r && r == this;

		public override int GetHashCode() => HashCode.Combine(x, y, width, height);

		public override string ToString() => $"(x {x:0.###}, y {y:0.###}, width {width:0.###}, height {height:0.###})";
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() => $"({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public static class Random
	{
		static System.Random draws = new System.Random(Engine.Setting("GAME_SEED", Environment.TickCount));

		public static int seed { set => draws = new System.Random(value); }

		/// <summary>A whole number from min up to, not including, max.</summary>
		public static int Range(int min, int max) => draws.Next(min, max);

		/// <summary>A number between the two bounds, given in either order.</summary>
		public static float Range(float a, float b) => Math.Min(a, b) + (float)draws.NextDouble() * Math.Abs(b - a);
	}
}
