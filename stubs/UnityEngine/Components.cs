// Stand-in for Unity's built-in components: camera, renderers, 2D physics and audio, with
// Resources (the WAV clips beside the program) and PlayerPrefs (one plain text file).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine {
	// Orthographic, size 10, on a 480 x 800 screen.
	public class Camera : Component {
		/// <summary>
		/// Always 480 here, where Unity gives the real screen's width in pixels.
		/// </summary>
		public int pixelWidth => 480;
		internal bool Sees(Bounds b) {
			var c = transform.position;
			return Math.Abs(b.center.x - c.x) <= 6 + b.extents.x && Math.Abs(b.center.y - c.y) <= 10 + b.extents.y;
		}
	}

	public struct Bounds {
		public Vector3 center, extents;
	}

	public class Sprite : Object {
		public Sprite(string name) { this.name = name; }
	}

	public class Renderer : Component {
		internal bool visible;
		public string sortingLayerName;
		public int sortingOrder;
		/// <summary>
		/// A fixed 1 x 1 box around the object's position, whatever it draws; Unity takes the
		/// bounds from the sprite or mesh.
		/// </summary>
		public Bounds bounds => new Bounds { center = transform.position, extents = new Vector3(0.5f, 0.5f, 0) };
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component {
		public string text;
	}

	public enum RigidbodyConstraints2D { None, FreezeRotation }
	public enum ForceMode2D { Impulse }

	// Mass 1, gravity -9.81; no collision detection.
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public RigidbodyConstraints2D constraints;
		public void AddForce(Vector2 force, ForceMode2D mode) => velocity = velocity + force;
		// Rotation is not simulated.
		public void AddTorque(float torque, ForceMode2D mode) { }
		internal void Step(float dt) {
			velocity.y -= 9.81f * dt;
			transform.position = transform.position + new Vector3(velocity.x * dt, velocity.y * dt, 0);
		}
	}

	public class Collider2D : Component {
		public bool isTrigger;
	}

	public struct ContactPoint2D {
		public Vector2 normal;
	}

	public class Collision2D {
		public GameObject gameObject;
		public ContactPoint2D[] contacts;
	}

	public class AudioClip : Object {
		public float length { get; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	// This machine's loudspeaker: it says what it plays.
	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1;
		public void Play() => Say("play");
		public void Pause() => Say("pause");
		public void Stop() => Say("stop");
		void Say(string what) => Console.WriteLine("audio: " + what + " " + clip?.name + (volume > 0 ? "" : " (muted)"));
	}

	public static class Resources {
		// Reads Resources/<path>.wav beside the program; the length comes from the WAV header.
		public static Object Load(string path, Type type) {
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
			if (!File.Exists(file)) return null;
			var b = File.ReadAllBytes(file);
			int bytesPerSecond = BitConverter.ToInt32(b, 28), data = 0;
			for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4))
				if (Encoding.ASCII.GetString(b, i, 4) == "data") data = BitConverter.ToInt32(b, i + 4);
			return new AudioClip(Path.GetFileName(path), (float)data / bytesPerSecond);
		}
	}

	// One key a line, "key=value", read at first use; ints and floats are kept apart by their text.
	public static class PlayerPrefs {
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> keys;

		public static string path {
			get => file;
			set { file = value; keys = null; }
		}

		static Dictionary<string, string> Keys {
			get {
				if (keys == null) {
					keys = new Dictionary<string, string>();
					if (File.Exists(file))
						foreach (var line in File.ReadAllLines(file)) {
							int i = line.IndexOf('=');
							keys[line.Substring(0, i)] = line.Substring(i + 1);
						}
				}
				return keys;
			}
		}

		public static bool HasKey(string key) => Keys.ContainsKey(key);
		public static void SetInt(string key, int value) => Keys[key] = value.ToString(CultureInfo.InvariantCulture);
		public static void SetFloat(string key, float value) => Keys[key] = value.ToString("0.0######", CultureInfo.InvariantCulture);
		public static int GetInt(string key) => Keys.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0;
		public static float GetFloat(string key) => Keys.TryGetValue(key, out var v) && v.Contains('.') ? float.Parse(v, CultureInfo.InvariantCulture) : 0;
		/// <summary>
		/// Only this call writes the file; Unity also writes the preferences when the application
		/// quits, which this stub leaves undone.
		/// </summary>
		public static void Save() => File.WriteAllLines(file, Keys.Select(k => k.Key + "=" + k.Value));
	}
}
