using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the example does, from an empty PlayerPrefs store and a seeded
/// Random, and waits on the menu; helpers act as the touch screen.
/// </summary>
public abstract class Game_test {

	static bool registered;

	protected Game_test() {
		Host.quiet = true;
		Host.reset();
		if (!registered) {
			Scenes.register();
			registered = true;
		}
		UnityEngine.Random.InitState(1);
		Host.load_scene("Splash");
		Host.run(2.5f);
	}

	// A new game from the menu, on to the city.
	protected void new_game() {
		tap("MainMenu", "new_game");
		Host.run(2.5f);
		Assert.Equal("GamePlay", Host.scene);
		Host.lines.Clear();
	}

	protected static GameObject find(string name) {
		GameObject g = Host.find(name);
		Assert.NotNull(g);
		return g;
	}

	protected static T get<T>(string name) { return find(name).GetComponent<T>(); }
	protected static void tap(string name, string method, object arg = null) { find(name).SendMessage(method, arg); }
	protected static void touch(string a, string b) { Host.touch(find(a), find(b)); }
	protected static void untouch(string a, string b) { Host.untouch(find(a), find(b)); }
	protected static void wait(float seconds) { Host.run(seconds); }
	protected static bool printed(string line) { return Host.lines.Contains(line); }
	protected static bool active(string name) { return find(name).activeInHierarchy; }
	protected static DataSave save { get { return DataSave.Instance; } }
	protected static Game_Manager GM { get { return get<Game_Manager>("Game_Manager"); } }
}
