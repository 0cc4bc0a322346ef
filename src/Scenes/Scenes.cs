using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes in code, built as the editor would lay them out: the objects each scene
/// needs, with their public fields set. UI panels, texts, sprites and sounds are blank placeholders
/// named after the field they fill.
/// </summary>
public static class Scenes {

	public static void register() {
		Host.register_scene("Splash", splash);
		Host.register_scene("Menu", menu);
		Host.register_scene("loadlvls", loadlvls);
		Host.register_scene("GamePlay", GamePlay_scene.build);
	}

	static void splash() {
		make("DataSave").AddComponent<DataSave>();
		make("Branding").AddComponent<branding_script>().More_Games_Link = "https://example.com/more-games";
		GameObject sf = make("SF");
		sound_effect SE = sf.AddComponent<sound_effect>();
		SE.AS = sf.AddComponent<AudioSource>();
		SE.clips = clips("btn", "add_money", "abort_mission", "open_mission", "close_mission", "enter_car", "exit_car", "confirm_kill", "explosion");
		loading_screen("menu", false);
		fill_blanks();
	}

	static void menu() {
		make("MainMenu").AddComponent<MainMenu_script>();
		fill_blanks();
	}

	static void loadlvls() {
		loading_screen("GamePlay", true);
		fill_blanks();
	}

	static void loading_screen(string go_to, bool use_ads) {
		Loading_screen LS = make("Loading_screen").AddComponent<Loading_screen>();
		LS.go_to = go_to;
		LS.use_ads = use_ads;
		LS.start_loading = true;
	}

	public static GameObject make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null) {
		GameObject g = new GameObject(name);
		if (parent != null) {
			g.transform.SetParent(parent.transform);
		}
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	public static AudioClip[] clips(params string[] names) {
		return Array.ConvertAll(names, n => new AudioClip(n));
	}

	/// <summary>
	/// Every public field that the scene left empty gets its blank: a child object named after the
	/// field (with a Text or Image where the field wants one), a sprite or sound of that name, or an
	/// empty array. Fields hidden from the inspector stay empty, as in the editor.
	/// </summary>
	public static void fill_blanks() {
		foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(true)) {
			foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (f.GetValue(mb) == null && !f.IsDefined(typeof(HideInInspector), false)) {
					object blank = make_blank(f.FieldType, f.Name, mb.gameObject);
					if (blank != null) {
						f.SetValue(mb, blank);
					}
				}
			}
		}
	}

	static object make_blank(Type t, string name, GameObject owner) {
		if (t == typeof(GameObject)) return make(name, 0, 0, 0, owner);
		if (t == typeof(Transform)) return make(name, 0, 0, 0, owner).transform;
		if (t == typeof(Text)) return make(name, 0, 0, 0, owner).AddComponent<Text>();
		if (t == typeof(Image)) return make(name, 0, 0, 0, owner).AddComponent<Image>();
		if (t == typeof(Animator)) return make(name, 0, 0, 0, owner).AddComponent<Animator>();
		if (t == typeof(Sprite)) return new Sprite(name);
		if (t == typeof(AudioClip)) return new AudioClip(name);
		if (t == typeof(AudioSource)) return owner.GetComponent<AudioSource>() ?? owner.AddComponent<AudioSource>();
		if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
		return null;
	}
}
