// Stand-in for the Unity engine's value types: Vector2, Vector3, Quaternion (a z angle only) and Color.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 to = target - current;
			float distance = (float)Math.Sqrt(to.x * to.x + to.y * to.y + to.z * to.z);
			return distance <= maxDistanceDelta || distance == 0 ? target : current + to * (maxDistanceDelta / distance);
		}

		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	/// <summary>
	/// Holds only a z angle, unlike Unity's Quaternion, which stores four components x, y, z and w.
	/// </summary>
	public struct Quaternion {
		internal float z;
	}

	public struct Color {

		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color black => new Color(0, 0, 0, 1);

		public override string ToString() => $"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
	}
}
