// A plain stand-in for the Unity engine's value types and maths that src/ calls.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString () => string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		// Degrees about z, then x, then y, as the engine turns them
		public static Quaternion Euler (float x, float y, float z) => About (0, 1, 0, y) * About (1, 0, 0, x) * About (0, 0, 1, z);

		private static Quaternion About (float ax, float ay, float az, float degrees) {
			float half = degrees * Mathf.Deg2Rad / 2, sin = (float)Math.Sin (half);
			return new Quaternion (ax * sin, ay * sin, az * sin, (float)Math.Cos (half));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public override string ToString () => string.Format ("({0:F3}, {1:F3}, {2:F3}, {3:F3})", x, y, z, w);
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}

		public static Color white => new Color (1, 1, 1);
		public static Color grey => new Color (0.5f, 0.5f, 0.5f);
		public static Color green => new Color (0, 1, 0);
		public static Color red => new Color (1, 0, 0);

		public override string ToString () => string.Format ("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);
		public const float Deg2Rad = (float)(Math.PI / 180);

		public static float Atan2 (float y, float x) => (float)Math.Atan2 (y, x);
	}

	public static class Random {
		private static readonly System.Random source = new System.Random ();

		/// <summary>
		/// The top value is never returned here, since NextDouble stays below 1; Unity's float
		/// Range is inclusive and can return max.
		/// </summary>
		public static float Range (float min, float max) => min + (float)source.NextDouble () * (max - min);

		// The top value is left out for whole numbers
		public static int Range (int min, int max) => source.Next (min, max);
	}
}
