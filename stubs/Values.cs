// Stand-in for Unity's value types and math helpers (UnityEngine.Vector2, Vector3, Quaternion,
// Mathf, Random): only the members that the game's scripts call.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public static float Distance(Vector2 a, Vector2 b) => (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta) => Vector3.MoveTowards(current, target, maxDistanceDelta);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).Length;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 step = target - current;
			float length = step.Length;
			return length <= maxDistanceDelta || length == 0 ? target : current + step * (maxDistanceDelta / length);
		}

		internal float Length => (float)System.Math.Sqrt(x * x + y * y + z * z);

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		/// <summary>
		/// Unity's identity is the rotation (0, 0, 0, 1), while this stub's Quaternion has no
		/// components, so identity is just its default value.
		/// </summary>
		public static Quaternion identity => new Quaternion();
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

		public static float Abs(float value) => System.Math.Abs(value);

		// 1 for zero too, as in the engine.
		public static float Sign(float value) => value >= 0 ? 1 : -1;
	}

	public static class Random
	{
		internal static System.Random source = new System.Random();

		// The max is left out, as in the engine; an empty range gives min.
		public static int Range(int min, int max) => max <= min ? min : source.Next(min, max);

		// Both ends can come out.
		public static float Range(float min, float max) => min + (max - min) * (source.Next(0, (1 << 24) + 1) / (float)(1 << 24));
	}
}
