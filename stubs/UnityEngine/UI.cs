// Stand-in for Unity's UI components (namespace UnityEngine.UI): Image, Text and Button.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
	}

	public class Text : Component {
		public string text = "";
	}

	public class Button : Component {
		public class ClickEvent {
			readonly List<Action> listeners = new List<Action>();
			public void AddListener(Action call) => listeners.Add(call);
			public void RemoveAllListeners() => listeners.Clear();
			public void Invoke() {
				foreach (var call in listeners.ToArray()) call();
			}
		}

		/// <summary>
		/// Unity's onClick also has a setter; here it is readonly.
		/// </summary>
		public readonly ClickEvent onClick = new ClickEvent();
		public bool interactable = true;
	}
}
