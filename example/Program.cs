// The start: loads the menu, then reads one command a line and runs one frame after each
// (README.md lists the commands).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main() {
		// Start runs before the first command, so the Menu is built and its scripts have started
		// when input begins; the loop ends when standard input closes.
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) Do(line);
	}

	/// <summary>Starts the game afresh at level 0.</summary>
	public static void Start() {
		// Reset removes every object, kept ones too, so Start can be called again for a clean
		// game.
		Engine.Reset();
		Scenes.Register();
		Application.LoadLevel(0);
		Step();
	}

	// One frame, and one more after a level load, so that the new scene's scripts have started.
	static void Step() {
		int loads = Engine.loads;
		Engine.Frame();
		if (Engine.loads != loads) Engine.Frame();
	}

	public static void Do(string line) {
		// Only the first space splits, so the argument keeps its own spaces, as call needs; a
		// blank line gives no words and reaches the null case, which still runs one frame.
		var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : null;
		switch (words.FirstOrDefault()) {
		case "call": Call(arg); break;
		case "press": Press(arg); break;
		case "touch": Input.finger = new Touch { position = new Vector2(Number(arg), 400) }; break;
		case "release": Input.finger = null; break;
		case "tilt": Input.acceleration = new Vector3(Number(arg), 0, 0); break;
		case "hit": Hit(arg); break;
		case "net": Application.internetReachability = arg == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; break;
		case "wait":
			// At 60 frames a second, one fewer here as the Step below adds the last: wait 0.5
			// gives 29 here plus 1, and a wait under 0.025 s gives just that one.
			for (int i = (int)Math.Round(Number(arg) * 60); i > 1; i--) Step();
			break;
		case "show": Show(); break;
		case null: break;
		// An unknown command returns before the Step, so no time passes.
		default: Console.WriteLine("unknown command: " + line); return;
		}
		Step();
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	// A button bound to a public method of the active component of that class.
	static void Call(string text) {
		var words = text.Split(' ', 2);
		var names = words[0].Split('.');
		// Matches the short class name among behaviours on active objects, taking the first in the
		// order the objects were made.
		var target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == names[0]);
		var method = target?.GetType().GetMethod(names[1]);
		if (method == null) {
			Console.WriteLine("no button for " + words[0]);
			return;
		}
		// With an argument, its text is converted to every parameter's type, so "3" becomes 3 for
		// an int parameter; without one, each parameter takes its declared default.
		var args = method.GetParameters().Select(p => words.Length > 1 ? Convert.ChangeType(words[1], p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray();
		try {
			method.Invoke(target, args);
		} catch (TargetInvocationException x) {
			// The inner exception is what the method threw; Report prints each distinct one once.
			Engine.Report(x.InnerException);
		}
	}

	static void Press(string name) {
		// Find sees only active objects, so a button on a hidden panel counts as missing.
		var button = GameObject.Find(name)?.GetComponent<Button>();
		if (button == null) Console.WriteLine("no button " + name);
		else if (!button.interactable) Console.WriteLine(name + " is not interactable");
		else try {
			button.onClick.Invoke();
		} catch (Exception x) {
			Engine.Report(x);
		}
	}

	// The player meets the first active collider in that object or under it.
	static void Hit(string name) {
		var player = GameObject.Find("Player");
		// Inactive children are skipped, such as the size variants that Scenes.Platform makes
		// hidden.
		var collider = GameObject.Find(name)?.GetComponentsInChildren<Collider2D>().FirstOrDefault();
		if (player == null || collider == null) {
			Console.WriteLine("nothing to hit: " + name);
			return;
		}
		if (collider.isTrigger) {
			player.SendMessage("OnTriggerEnter2D", collider);
			return;
		}
		// Lands the player on top: y goes 0.5 above the collider, so a collider at y 3 gives 3.5;
		// the fall stops, and horizontal speed stays.
		player.transform.position = new Vector3(player.transform.position.x, collider.transform.position.y + 0.5f, 0);
		var body = player.GetComponent<Rigidbody2D>();
		body.velocity = new Vector2(body.velocity.x, 0);
		player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = collider.gameObject, contacts = new[] { new ContactPoint2D { normal = new Vector2(0, 1) } } });
	}

	static void Show() {
		foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine(text.name + ": " + text.text);
		foreach (var text in UnityEngine.Object.FindObjectsOfType<TextMesh>()) Console.WriteLine(text.name + ": " + text.text);
		foreach (var image in UnityEngine.Object.FindObjectsOfType<Image>()) Console.WriteLine(image.name + ": [" + image.sprite?.name + "]");
		var player = GameObject.Find("Player");
		if (player != null) Console.WriteLine("Player at " + player.transform.position + ", velocity " + player.GetComponent<Rigidbody2D>().velocity);
		Console.WriteLine("Main Camera at " + GameObject.Find("Main Camera").transform.position);
	}
}
