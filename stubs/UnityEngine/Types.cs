// Stand-in for the Unity engine's maths and its parts with no device behind them here: nothing is
// drawn or heard, animators keep their values, and Random has a fixed seed so that runs repeat.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		/// <summary>
		/// Any index other than 0 or 1 gives z here, where the engine's indexer throws for an index
		/// outside 0 to 2.
		/// </summary>
		internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			var d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
		}

		internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	// Angles in degrees; Euler turns about z, then x, then y, as the engine does.
	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var u = new Vector3(q.x, q.y, q.z);
			var t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		static Quaternion Axis(Vector3 axis, float degrees) {
			float half = degrees * MathF.PI / 360, s = MathF.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
		}

		public static Quaternion Euler(float x, float y, float z) => Axis(Vector3.up, y) * Axis(Vector3.right, x) * Axis(Vector3.forward, z);

		public static Quaternion LookRotation(Vector3 forward) {
			var f = forward.normalized;
			return f.magnitude == 0 ? identity : Euler(Degrees(MathF.Asin(-f.y)), Degrees(MathF.Atan2(f.x, f.z)), 0);
		}

		static float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;

		public Vector3 eulerAngles => new Vector3(
			Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
			Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
			Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

		// Takes the short way round, e.g. from 350 to 10 through 0.
		public static float LerpAngle(float a, float b, float t) {
			float delta = ((b - a) % 360 + 360) % 360;
			if (delta > 180) delta -= 360;
			return a + delta * Math.Clamp(t, 0, 1);
		}
	}

	public static class Random {
		internal static System.Random rng = new System.Random(1);

		// The maximum is excluded.
		public static int Range(int min, int max) => rng.Next(min, max);
	}

	public struct Color {
		public float r, g, b, a;
		public static Color red => new Color { r = 1, a = 1 };
	}

	public static class Debug {
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public class Camera : Behaviour {
		/// <summary>
		/// This takes the first object tagged MainCamera and its Camera, enabled or not, while the
		/// engine's Camera.main looks only at enabled cameras with that tag.
		/// </summary>
		public static Camera main => Engine.objects.FirstOrDefault(g => g.InScene && g.activeInHierarchy && g.tag == "MainCamera")?.GetComponent<Camera>();
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		/// <summary>
		/// Any parameter name is kept here, while the engine's animator holds only the parameters
		/// its controller defines and warns for others.
		/// </summary>
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
	}

	public class Animation : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		// No sound device: it plays nothing.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class TextMesh : Component {
		public string text;
	}

	public class GUIText : Behaviour {
		public string text;
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public float fillAmount = 1;
	}

	public class Text : Behaviour {
		public string text = "";
	}

	public class Button : Behaviour { }
}
