// The start: plays the engine's part. It loads the first scene, then reads commands, one a line,
// from standard input and feeds them to the frame loop as a touch screen and the editor would.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

static class Program {

	static void Main() {
		// Scenes are registered first so Host knows the name "Splash" given below; player prefs
		// are kept in a file beside the program.
		Scenes.register();
		PlayerPrefs.use_file(Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"));
		Host.load_scene("Splash");
		string line;
		while ((line = Console.ReadLine()) != null) {
			// A null separator array splits on any whitespace; empty lines and lines starting with
			// # are skipped.
			string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			// Only parse, missing-word and argument errors are printed, and the loop goes on:
			// "move Player 1 2" lacks its z word and gives an index error. Any other exception
			// ends the program.
			try {
				run(w);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Console.WriteLine("error: " + line.Trim() + ": " + e.Message);
			}
		}
	}

	static void run(string[] w) {
		switch (w[0]) {
		case "wait":
			Host.run(number(w[1]));
			break;
		case "tap":
			object arg = null;
			// A fourth word that parses as an integer is sent as an int; otherwise every word from
			// the fourth on is joined into one string. "tap Shop buy 3" sends 3, "tap Popup say hi
			// there" sends "hi there", and with three words the message gets null.
			if (w.Length > 3) arg = int.TryParse(w[3], out int n) ? (object)n : string.Join(" ", w.Skip(3));
			find(w[1])?.SendMessage(w[2], arg);
			break;
		case "axis":
			// An axis the cross-platform manager already knows is set there, and any other name
			// goes to Host.
			if (CrossPlatformInputManager.AxisExists(w[1])) CrossPlatformInputManager.SetAxis(w[1], number(w[2]));
			else Host.set_axis(w[1], number(w[2]));
			break;
		case "touch":
		case "untouch":
			GameObject a = find(w[1]), b = find(w[2]);
			if (a == null || b == null) return;
			if (w[0] == "untouch") {
				Host.untouch(a, b);
				return;
			}
			Rigidbody body = b.GetComponent<Rigidbody>();
			// Given a speed word and a Rigidbody on b, b is sent toward a at that speed before the
			// touch. With a at (0,0,10), b at the origin and 5, the velocity is (0,0,5).
			if (w.Length > 3 && body != null) body.velocity = (a.transform.position - b.transform.position).normalized * number(w[3]);
			Host.touch(a, b);
			break;
		case "move":
			GameObject m = find(w[1]);
			if (m != null) m.transform.position = new Vector3(number(w[2]), number(w[3]), number(w[4]));
			break;
		case "show":
			GameObject s = find(w[1]);
			if (s != null) show(s);
			break;
		default:
			Console.WriteLine("error: unknown command " + w[0]);
			break;
		}
	}

	/// <summary>
	/// Invariant culture, so "0.5" parses the same under any locale.
	/// </summary>
	static float number(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

	/// <summary>
	/// For an unknown name this prints an error and returns null, and each caller then skips its
	/// command.
	/// </summary>
	static GameObject find(string name) {
		GameObject g = Host.find(name);
		if (g == null) Console.WriteLine("error: no object " + name);
		return g;
	}

	// The screen and the inspector: the object's state and its scripts' public fields.
	static void show(GameObject g) {
		Console.WriteLine(g.name + ": " + (g.activeInHierarchy ? "active" : "inactive") + " at " + g.transform.position);
		foreach (Component c in g.GetComponents<Component>()) {
			if (c is Text t) Console.WriteLine("  Text: " + t.text);
			if (c is Image i) Console.WriteLine("  Image: " + i.sprite + (i.enabled ? "" : " (off)"));
			if (!(c is MonoBehaviour)) continue;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				// Fields declared by engine types, which share an assembly with GameObject, are
				// left out, so only the game's own fields show.
				if (f.DeclaringType.Assembly == typeof(GameObject).Assembly) continue;
				Console.WriteLine("  " + c.GetType().Name + "." + f.Name + " = " + describe(f.GetValue(c)));
			}
		}
	}

	static string describe(object v) {
		if (v is Text t) return "\"" + t.text + "\"";
		if (v is GameObject g) return g.name + (g.activeInHierarchy ? " (active)" : " (inactive)") + (g.GetComponent<Text>() is Text gt ? " \"" + gt.text + "\"" : "");
		if (v is Component c) return c.name + (c.gameObject.activeInHierarchy ? " (active)" : " (inactive)");
		if (v is string s) return "\"" + s + "\"";
		// Order matters here: string is itself IEnumerable and Text is a Component, so both are
		// caught above before these general cases.
		if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(describe)) + "]";
		return v == null ? "none" : v.ToString();
	}
}
