using UnityEngine;
using Xunit;

public class Boot_tests : Game_test {

	[Fact]
	public void boot_shows_the_saved_money_on_the_menu() {
		Assert.Equal("Menu", Host.scene);
		Assert.Equal("0", get<MainMenu_script>("MainMenu").money_txt.text);
	}
}
