// Stand-in for the Flurry analytics plugin (namespace Analytics): sessions and events are printed
// while the log level allows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Analytics {
	public enum AppType { FREE }
	public enum LogLevel { None, All }

	public interface IAnalytics {
		void SetLogLevel(LogLevel level);
		void StartSession(string iosApiKey, string androidApiKey);
		void LogEvent(string eventName, Dictionary<string, string> parameters);
		void BeginLogEvent(string eventName);
		void EndLogEvent(string eventName);
	}

	// Finds the one component of type T, or makes it on a kept object.
	public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour, new() {
		static T instance;
		public static T Instance {
			get {
				if (instance == null) instance = FindObjectOfType<T>();
				if (instance == null) {
					var go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
				return instance;
			}
		}
	}

	public class Flurry : MonoSingleton<Flurry>, IAnalytics {
		LogLevel level;
		readonly Dictionary<string, float> timed = new Dictionary<string, float>();

		public void SetLogLevel(LogLevel level) => this.level = level;
		public void StartSession(string iosApiKey, string androidApiKey) => Log("session started with key " + androidApiKey);
		public void LogEvent(string eventName, Dictionary<string, string> parameters) =>
			Log(eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)) + "}");
		public void BeginLogEvent(string eventName) {
			timed[eventName] = Time.time;
			Log(eventName + " begins");
		}
		public void EndLogEvent(string eventName) {
			if (timed.Remove(eventName, out float start)) Log(eventName + " ends after " + (Time.time - start) + " s");
		}
		void Log(string line) {
			// Lines only go to the console, and only while the level is All; the real Flurry
			// plugin sends sessions and events to the Flurry service.
			if (level == LogLevel.All) Console.WriteLine("analytics: " + line);
		}
	}

	public static class FlurryAndroid {
		public static void SetLogEnabled(bool enabled) => MonoSingleton<Flurry>.Instance.SetLogLevel(enabled ? LogLevel.All : LogLevel.None);
	}
}
