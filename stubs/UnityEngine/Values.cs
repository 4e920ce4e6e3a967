// Stand-in for the Unity engine, not the engine: vectors, input, time, randomness and the log, written
// from the game's calls alone.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static bool operator ==(Vector3 a, Vector3 b)
		{
			// Equality here is exact, while Unity's Vector3 == counts vectors less than about 1e-5
			// apart as equal.
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		public override bool Equals(object o)
		{
			return o is Vector3 v && this == v;
		}

		public override int GetHashCode()
		{
			return (x, y, z).GetHashCode();
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion { w = 1 };
		public float x, y, z, w;

		public static Quaternion AboutZ(float degrees)
		{
			double half = degrees * Math.PI / 360;
			return new Quaternion { z = (float)Math.Sin(half), w = (float)Math.Cos(half) };
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion
			{
				x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				y = a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				z = a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z
			};
		}
	}

	public enum KeyCode
	{
		None,
		Alpha1,
		Alpha2
	}

	public static class Input
	{
		// Set by the host; a key or button press lasts one frame, the axis until the host changes it.
		public static float horizontal;
		public static KeyCode keyDown;
		public static bool mouseButtonDown;
		public static Vector3 mousePosition;

		public static float GetAxis(string axisName)
		{
			return axisName == "Horizontal" ? horizontal : 0;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key != KeyCode.None && key == keyDown;
		}

		/// <summary>
		/// Key "1" is KeyCode.Alpha1.
		/// </summary>
		public static bool GetKeyDown(string name)
		{
			// An unknown name gives false here, unlike Unity, which throws.
			return Enum.TryParse("Alpha" + name, out KeyCode key) && GetKeyDown(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseButtonDown;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 1/60 s, where Unity measures each frame's real length.
		/// </summary>
		public static readonly float deltaTime = 1f / 60;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Random
	{
		// A fixed seed, so runs repeat exactly.
		static readonly System.Random generator = new System.Random(1);

		public static float value
		{
			get { return (float)generator.NextDouble(); }
		}

		public static int Range(int min, int max)
		{
			return min < max ? generator.Next(min, max) : min;
		}

		public static float Range(float min, float max)
		{
			// value stays below 1, so max is never returned here, whereas Unity's float Range can
			// return max.
			return min + (max - min) * value;
		}
	}

	public static class Debug
	{
		/// <summary>
		/// The player's log goes to standard error.
		/// </summary>
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
