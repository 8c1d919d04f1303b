// Stand-in for the Unity engine (the host, which is not rebuilt): its value types, time, random
// numbers and maths, with only the members that the game's scripts call.
using System;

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

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) =>
			new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));

		public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Color {
		public float a;
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Sin(float f) => (float)Math.Sin(f);

		public static float SmoothStep(float from, float to, float t) {
			t = Clamp01(t);
			t = t * t * (3f - 2f * t);
			return to * t + from * (1f - t);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>The max is excluded; a max below the min counts down from the min.</summary>
		public static int Range(int min, int max) => min == max ? min : min + (int)Math.Floor(random.NextDouble() * (max - min));

		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	/// <summary>A frame lasts a fixed 1/60 s of game time.</summary>
	public static class Time {
		public static float deltaTime => 1f / 60f;
		public static float time => (float)Host.Now;
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Application {
		public static int targetFrameRate;

		/// <summary>The level asked for last; the host ends the round on it.</summary>
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) {
			loadedLevelName = name;
		}
	}
}
