using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class Menu_tests : Game_test {

	static MainMenu_script menu { get { return get<MainMenu_script>("MainMenu"); } }

	// The menu panels that are on, by name.
	static string shown() {
		MainMenu_script m = menu;
		return string.Join(",", new[] { m.menu_off, m.play_menu, m.shop_menu, m.setting_menu }.Where(p => p.activeSelf).Select(p => p.name));
	}

	[Fact]
	public void restart_shows_the_saved_money_and_clears_ad_shown() {
		// A fresh start of the app over a save left by an earlier session.
		Host.reset();
		PlayerPrefs.SetInt("money", 750);
		PlayerPrefs.SetInt("Ad shown", 1);
		Host.load_scene("Splash");
		wait(0.02f);
		Assert.Equal(0, PlayerPrefs.GetInt("Ad shown"));
		wait(2.5f);
		Assert.Equal("Menu", Host.scene);
		Assert.Equal("750", menu.money_txt.text);
		// Splash's loading screen has ads off.
		Assert.DoesNotContain("ads: interstitial", Host.lines);
	}

	[Fact]
	public void menu_panels_show_one_at_a_time_and_twice_gives_none() {
		Assert.Equal("play_menu", shown());
		tap("MainMenu", "start_btn");
		Assert.Equal("menu_off", shown());
		tap("MainMenu", "start_btn");
		Assert.Equal("play_menu", shown());
		tap("MainMenu", "setting_btn");
		Assert.Equal("setting_menu", shown());
		tap("MainMenu", "setting_btn");
		Assert.Equal("menu_off", shown());
		tap("MainMenu", "shop_btn");
		Assert.Equal("shop_menu", shown());
		tap("MainMenu", "hide_shop_btn");
		Assert.Equal("play_menu", shown());
		tap("MainMenu", "setting_btn");
		tap("MainMenu", "back_btn");
		Assert.Equal("play_menu", shown());
		// An unknown screen leaves every panel hidden.
		tap("MainMenu", "change_screens", "x");
		Assert.Equal("", shown());
	}

	[Fact]
	public void new_game_resets_the_save_and_goes_through_loadlvls() {
		// An earlier game: money and a third weapon.
		save.money = 999;
		save.w3 = 1;
		save.save_game();
		Host.lines.Clear();
		tap("MainMenu", "new_game");
		Assert.True(printed("ads: interstitial"));
		Assert.True(printed("sound: btn"));
		// Fails on the first commit, whose save_game wrote the old fields back over the reset.
		foreach (var (key, v) in new[] { ("money", 200), ("w1", 1), ("w2", 1), ("w3", 0), ("FST", 1) }) {
			Assert.Equal(v, PlayerPrefs.GetInt(key));
		}
		Assert.Equal(200, save.money);
		wait(0.02f);
		Assert.Equal("loadlvls", Host.scene);
		wait(2.5f);
		Assert.Equal("GamePlay", Host.scene);
		Assert.True(Host.lines.IndexOf("scene: loadlvls") < Host.lines.IndexOf("scene: GamePlay"));
	}

	[Fact]
	public void continue_needs_a_started_game() {
		// FST 0: nothing happens, the second button is shown.
		Assert.False(menu.cont_btn.activeSelf);
		Assert.True(menu.cont_btn2.activeSelf);
		Host.lines.Clear();
		tap("MainMenu", "continue_game");
		wait(2.5f);
		Assert.Equal("Menu", Host.scene);
		Assert.Empty(Host.lines);
		Assert.Equal(0, PlayerPrefs.GetInt("Ad shown"));
		// After a new game, back to the menu and continue.
		new_game();
		tap("GameplayMenu", "change_menu", "shop");
		wait(0.1f);
		Assert.Equal("Menu", Host.scene);
		Assert.True(menu.cont_btn.activeSelf);
		Assert.False(menu.cont_btn2.activeSelf);
		Assert.Equal("200", menu.money_txt.text);
		tap("MainMenu", "continue_game");
		Assert.True(printed("ads: interstitial"));
		wait(0.02f);
		Assert.Equal("loadlvls", Host.scene);
		wait(2.5f);
		Assert.Equal("GamePlay", Host.scene);
	}

	[Fact]
	public void more_games_and_shop_buttons_sound_and_hand_on() {
		Host.lines.Clear();
		tap("MainMenu", "more_btn");
		Assert.Equal(new[] { "sound: btn", "url: https://example.com/more-games" }, Host.lines);
		Host.lines.Clear();
		tap("MainMenu", "offer1");
		tap("MainMenu", "special_offer1");
		Assert.Equal(new[] { "sound: btn", "sound: btn" }, Host.lines);
		new_game();
		tap("InGameShop", "buy_pack1");
		// The sound, and no error from a missing branding_script.
		Assert.Equal(new[] { "sound: btn" }, Host.lines);
	}

	[Fact]
	public void loading_screen_slides_the_bar_then_loads_with_an_ad() {
		tap("MainMenu", "new_game");
		Host.lines.Clear();
		wait(0.02f);
		Transform bar = get<Loading_screen>("Loading_screen").loading_bar;
		Assert.Equal(217.8f, bar.localPosition.x, 2);
		wait(0.98f);
		Assert.Equal(110f, bar.localPosition.x, 1);
		Assert.False(printed("ads: interstitial"));
		wait(1.04f);
		Assert.Equal("GamePlay", Host.scene);
		// At 0, within the last frame's step.
		Assert.InRange(bar.localPosition.x, -2.3f, 0f);
		// Ads on: one interstitial; "Ad shown" kept, as only the way to the menu clears it.
		Assert.Single(Host.lines, l => l == "ads: interstitial");
		Assert.Equal(1, PlayerPrefs.GetInt("Ad shown"));
	}

	[Fact]
	public void gameplay_menus_switch_panels_and_time() {
		new_game();
		Gameplay_menu_control g = get<Gameplay_menu_control>("GameplayMenu");
		GameObject[] all = { g.pause_s, g.headquarters_s, g.garage_s, g.dead_sc, g.inv_screen, g.pro_screen };
		// Each screen: the panels on, the time scale, the camera.
		void check(string sc, float time, bool cam, params GameObject[] on) {
			tap("GameplayMenu", "change_menu", sc);
			Assert.Equal(on, all.Where(p => p.activeSelf));
			Assert.Equal(time, Time.timeScale);
			Assert.Equal(cam, g.camera_ob.activeSelf);
		}
		check("pause", 0, true, g.pause_s);
		check("home", 0, false, g.garage_s);
		check("none", 1, true);
		check("garage", 0, true, g.garage_s);
		check("shop_ingame", 0, true, g.pause_s, g.garage_s);
		check("none", 1, true);
		tap("GameplayMenu", "inv_switch");
		Assert.True(g.inv_screen.activeSelf);
		tap("GameplayMenu", "inv_switch");
		Assert.False(g.inv_screen.activeSelf);
		// Opening one panel closes the other.
		tap("GameplayMenu", "pro_switch");
		tap("GameplayMenu", "inv_switch");
		Assert.Equal(new[] { g.inv_screen }, all.Where(p => p.activeSelf));
		save.money = 350;
		wait(0.02f);
		Assert.Equal("350", g.money_txt.text);
		Assert.Equal("350", g.money_txt_shadow.text);
		check("pause", 0, true, g.pause_s);
		tap("GameplayMenu", "change_menu", "shop");
		Assert.Equal(1, Time.timeScale);
		wait(0.02f);
		Assert.Equal("Menu", Host.scene);
	}

	[Fact]
	public void mid_game_ad_counts_down_outside_missions_and_pauses() {
		new_game();
		Mid_game_Ad ad = get<Mid_game_Ad>("Intermission");
		// In a mission the count holds at 15: no "1" where it would be.
		get<Mission_selector>("Missions").inMission = true;
		wait(118);
		Assert.Equal("", ad.num_txt.text);
		get<Mission_selector>("Missions").inMission = false;
		CrossPlatformInputManager.SetAxis("moveV", 1);
		foreach (string n in new[] { "3", "2", "1" }) {
			wait(n == "3" ? 11.5f : 1);
			Assert.Equal(n, ad.num_txt.text);
			Assert.True(ad.back_g.activeSelf);
		}
		wait(1);
		// The overlay, still running.
		Assert.Equal("", ad.num_txt.text);
		Assert.True(ad.GetComponent<UnityEngine.UI.Image>().enabled && ad.bigad.activeSelf && ad.loading_txt.activeSelf);
		Assert.Equal(1, Time.timeScale);
		wait(1);
		Animator btn = ad.continue_btn.GetComponent<Animator>();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, CrossPlatformInputManager.GetAxis("moveV"));
		Assert.True(btn.GetBool("show"));
		Host.lines.Clear();
		tap("Intermission", "press_continue");
		Assert.False(btn.GetBool("show"));
		Assert.True(printed("ads: interstitial"));
		wait(1);
		Assert.Equal(0, Time.timeScale);
		tap("Loader", "reset_loader");
		Assert.Equal(1, Time.timeScale);
		Assert.False(ad.bigad.activeSelf);
	}
}
