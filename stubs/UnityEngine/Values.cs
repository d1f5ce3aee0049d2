// Stand-in for Unity's value types and small statics: vectors, Color, Random, AnimationCurve,
// Time, Input, Application, Debug and the inspector attributes.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", x, y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			var d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
		}

		/// <summary>
		/// Moves deltaTime/smoothTime of the remaining gap each call, unlike Unity's spring-damper
		/// SmoothDamp.
		/// </summary>
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) {
			float k = smoothTime <= 0 ? 1 : Math.Min(1, Time.deltaTime / smoothTime);
			var next = current + (target - current) * k;
			currentVelocity = Time.deltaTime > 0 ? (next - current) * (1 / Time.deltaTime) : zero;
			return next;
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + random.Next(0x1000001) / (float)0x1000000 * (max - min);
	}

	public struct Keyframe {
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	// Linear between keys.
	public class AnimationCurve {
		readonly Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		/// <summary>
		/// Unity eases between keys by their tangents; here the value changes linearly.
		/// </summary>
		public float Evaluate(float t) {
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time) {
					var a = keys[i - 1];
					var b = keys[i];
					return a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time);
				}
			return keys[keys.Length - 1].value;
		}
	}

	// A frame is 1/60 s of scaled time.
	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// Fixed, whereas Unity's deltaTime is the measured length of the last frame.
		/// </summary>
		public static float deltaTime => timeScale / 60f;
		public static float time => (float)Engine.time;
	}

	public struct Touch {
		public Vector2 position;
	}

	// The example sets the finger and the tilt.
	public static class Input {
		public static Touch? finger;
		public static Vector3 acceleration;
		public static int touchCount => finger == null ? 0 : 1;
		public static Touch GetTouch(int index) {
			if (index != 0 || finger == null) throw new ArgumentException("Index out of bounds.");
			return finger.Value;
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { English, Russian }

	public static class Application {
		public static NetworkReachability internetReachability;
		public static string loadedLevelName { get; internal set; }
		public static SystemLanguage systemLanguage =>
			CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;
		public static void LoadLevel(int index) => Engine.LoadLevel(index);
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
	}

	public static class Debug {
		public static void LogError(object message, Object context) => Console.WriteLine("error: " + message);
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}

	public class SerializeField : Attribute { }
}
