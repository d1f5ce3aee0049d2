/*
 * Holds the Play base class that every test derives from, and the menu tests built on it. Play
 * gives each test a fresh temporary PlayerPrefs file, sends console output into a writer, and
 * starts the program, so the audio, analytics and link lines show up as printed text. Do forwards
 * commands to Program.Do, and Shown, Text and Sprite read scene objects by name. Parallel tests
 * are turned off because the tests share static state: the prefs path, the console,
 * Profile.instance and the scene. The menu tests cover first-start defaults, panels, shop, gift
 * timer, settings, music preview, links, leaderboard and the move into the game.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh from the example, with a fresh PlayerPrefs file, and reads
// what the player would see: the texts, the sprites and what is printed.
public abstract class Play : IDisposable {
	/// <summary>
	/// Receives all console output from the constructor on; Printed reads and empties it.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	protected Play() {
		// GetTempFileName creates an empty file, so the program starts with nothing saved.
		PlayerPrefs.path = Path.GetTempFileName();
		// Redirected before Program.Start so that start-up output, such as the first music track,
		// is captured too.
		Console.SetOut(output);
		Program.Start();
	}

	/// <summary>
	/// Only the prefs file is removed; the console stays redirected until the next test's
	/// constructor sets a new writer.
	/// </summary>
	public void Dispose() => File.Delete(PlayerPrefs.path);

	protected static Profile Saved => Profile.instance;
	protected static void Do(params string[] commands) {
		foreach (var command in commands) Program.Do(command);
	}
	protected static bool Shown(string name) => GameObject.Find(name) != null;
	protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
	protected static string Sprite(string name) => GameObject.Find(name).GetComponent<Image>().sprite.name;

	// What was printed since the last call.
	protected string Printed() {
		var text = output.ToString();
		// Clearing the builder under the writer means the next call returns only newer lines,
		// which lets tests such as the music preview compare the exact text.
		output.GetStringBuilder().Clear();
		return text;
	}
}

public class MenuTests : Play {
	[Fact]
	public void FirstStart_chooses_the_first_items_and_a_later_start_applies_the_theme() {
		Do("wait 0.1");
		// On first start, item 0 of skins, themes and tracks is set to 2, the value for the chosen
		// item.
		Assert.Equal(new[] { 2, 2, 2 }, new[] { Saved.getSkin(0), Saved.getTheme(0), Saved.getMusics(0) });
		Assert.Contains("audio: play track 0", Printed());
		Assert.Equal("Best score: 0", Text("Bestscore"));
		Assert.Equal("0", Text("Coin"));
		Assert.Equal("menu background 0", Sprite("Background"));

		// Theme 0 drops to 1 (owned) and theme 4 becomes 2 (chosen), so the restart must show
		// background 4.
		Saved.setThemes(0, 1);
		Saved.setThemes(4, 2);
		Program.Start();
		Assert.Equal("menu background 4", Sprite("Background"));
	}

	[Fact]
	public void Panels_open_and_close_each_hiding_the_others() {
		Do("call Menu.ShowShop");
		Assert.True(Shown("Shop"));
		// Button sprites carry the theme number: "shop active 0" while the shop is open and plain
		// "shop" once another panel replaces it.
		Assert.Equal("shop active 0", Sprite("ShopButton"));
		Do("call Menu.ShowSetting");
		Assert.False(Shown("Shop"));
		Assert.Equal("shop", Sprite("ShopButton"));
		Assert.Equal("settings active 0", Sprite("SettingsButton"));
		Do("call Menu.ShowViral", "call Menu.ShowGift");
		Assert.False(Shown("Settings") || Shown("Viral"));
		Assert.True(Shown("Gift"));
		Do("call Menu.ShowADVS");
		Assert.False(Shown("Gift"));
		Assert.True(Shown("Ads"));
		// Calling ShowADVS or ShowShop again closes its panel, leaving the main menu with the best
		// score.
		Do("call Menu.ShowADVS", "call Menu.ShowShop", "call Menu.ShowShop");
		Assert.False(Shown("Ads") || Shown("Shop"));
		Assert.True(Shown("Bestscore"));
	}

	[Fact]
	public void ShopBrowsing_shows_chosen_choose_or_the_price() {
		// Skin 3 is owned (1), so the shop reads CHOSEN for default skin 0, CHOOSE for skin 3, and
		// a price for unowned skin 5.
		Saved.setSkin(3, 1);
		Do("call Menu.ShowShop");
		Assert.Equal("CHOSEN", Text("State"));
		Do("call Shop.ChooseScin 3");
		Assert.Equal("CHOOSE", Text("State"));
		Do("call Shop.ChooseScin 5");
		Assert.Equal("50", Text("Cost"));
		Assert.False(Shown("State"));
		Do("call Shop.ChooseShops Music", "call Shop.ChooseMusc 2");
		Assert.False(Shown("CharTab"));
		Assert.Equal("100", Text("Cost"));
		Do("call Shop.ChooseShops Theme");
		Assert.Equal("CHOSEN", Text("State"));
		Do("call Shop.ChooseTheme 1");
		Assert.Equal("50", Text("Cost"));
		Assert.Equal("tab active 0", Sprite("ThemeTabButton"));
	}

	[Fact]
	public void ShopBuying_pays_with_coins_or_offers_ads_on_wifi() {
		Saved.setMoney(40);
		// Skin 3 costs 30, so 40 coins leave 10, and the analytics line numbers it 4.
		Do("call Menu.ShowShop", "call Shop.ChooseScin 3", "press BuyButton");
		Assert.Equal(1, Saved.getSkin(3));
		Assert.Equal("10", Text("Coin"));
		Assert.Contains("analytics: Character {Character: 4}", Printed());
		Do("call Shop.ChooseScin 4", "press BuyButton");
		Assert.False(Shown("Ads"));
		// Skin 4 costs more than 10 coins: pressing Buy with no network does nothing, and with
		// network it offers the ads panel instead, leaving ownership and coins as they were.
		Do("net on", "press BuyButton");
		Assert.True(Shown("Ads"));
		Assert.Equal(0, Saved.getSkin(4));
		Assert.Equal(10, Saved.getMoney());
	}

	[Fact]
	public void ShopSelecting_a_skin_a_track_and_a_theme() {
		Saved.setSkin(3, 1);
		Saved.setMusics(2, 1);
		Saved.setThemes(5, 1);
		Do("call Menu.ShowShop", "call Shop.ChooseScin 3", "press BuyButton");
		Assert.Equal(new[] { 1, 2 }, new[] { Saved.getSkin(0), Saved.getSkin(3) });
		Assert.Equal("CHOSEN", Text("State"));
		Do("call Shop.ChooseShops Music", "call Shop.ChooseMusc 2", "press BuyButton");
		Assert.Equal(2, Saved.getMusics(2));
		Assert.Contains("audio: play track 2", Printed());
		Do("call Shop.ChooseShops Theme", "call Shop.ChooseTheme 5", "press BuyButton");
		Assert.Equal(1, Saved.getTheme(0));
		Assert.Equal("menu background 5", Sprite("Background"));
		Assert.Equal("shop active 5", Sprite("ShopButton"));
		Assert.Equal("shop background 5", Sprite("ThemeTabBack"));
	}

	[Fact]
	public void FreeGift_gives_a_prize_then_waits_and_an_ad_skips_the_wait() {
		Do("call Menu.ShowGift", "press GiftButton");
		// Counts prizes across all items: each 10 coins, each owned skin out of 32, each owned
		// theme and each owned track out of 6; a single press must give exactly one.
		int prizes = Saved.getMoney() / 10 + Enumerable.Range(0, 32).Count(i => Saved.getSkin(i) == 1)
			+ Enumerable.Range(0, 6).Count(i => Saved.getTheme(i) == 1) + Enumerable.Range(0, 6).Count(i => Saved.getMusics(i) == 1);
		Assert.Equal(1, prizes);
		// After 1.6 s the panel shows the wait, and the timer starts at 14400 s (4 h); one second
		// later it reads 14399.
		Do("wait 1.6", "press GiftButton");
		Assert.Equal("gift waiting", Sprite("Prize"));
		Assert.Equal(14400, Saved.getTimeForBonus(), 0);
		Do("wait 1", "press GiftButton");
		Assert.Equal(14399, Saved.getTimeForBonus(), 0);

		// The first ShowGift closes the open panel, and reopening it with network on offers to
		// skip the wait by an ad.
		Do("call Menu.ShowGift", "net on", "call Menu.ShowGift");
		Assert.True(Shown("SkipByAd"));
		Do("press GiftButton");
		Assert.Equal(0, Saved.getTimeForBonus());
		Assert.True(Shown("TakeGift"));
		Assert.Equal("gift ready", Sprite("Prize"));
	}

	[Fact]
	public void Gift_gives_one_prize_however_often_the_panel_opened_and_coins_when_all_is_owned() {
		// Every skin is at least owned and themes and tracks 1 to 5 are owned (item 0 is already
		// chosen), so the only prize left is 10 coins.
		for (int i = 0; i < 32; i++) Saved.setSkin(i, Math.Max(1, Saved.getSkin(i)));
		for (int i = 1; i < 6; i++) {
			Saved.setThemes(i, 1);
			Saved.setMusics(i, 1);
		}
		Do("call Menu.ShowGift", "call Menu.ShowGift", "call Menu.ShowGift", "press GiftButton");
		Assert.Equal(10, Saved.getMoney());
		Assert.Equal("10 coins", Sprite("Prize"));
	}

	[Fact]
	public void GiftCountdown_counts_down_and_gives_the_gift_back() {
		Do("call Menu.ShowGift", "press GiftButton", "wait 1.6", "press GiftButton", "call Menu.Play", "call GameInterface.Home", "wait 3");
		// 14400 s less the 3 s waited reads 3:59:57, both on the menu and in the gift panel.
		Assert.Equal("3:59:57", Text("Time"));
		Do("call Menu.ShowGift");
		Assert.Equal("3:59:57", Text("Time2"));

		Saved.SetTimeForBonus(2);
		Do("wait 2.1");
		Assert.Equal("0:00:00", Text("Time2"));
		Do("call Menu.ShowGift", "call Menu.ShowGift");
		Assert.Equal("gift ready", Sprite("Prize"));
		Do("press GiftButton");
		// Once the gift is taken, the button stops being interactable.
		Assert.False(GameObject.Find("GiftButton").GetComponent<Button>().interactable);

		// With a 3600 s timer saved 30 minutes ago, the restart must take off about 1800 s; the
		// range allows a minute either way because only hour and minute are saved.
		var before = DateTime.Now.AddMinutes(-30);
		Saved.SetTimeForBonus(3600);
		Saved.SetSavedTime_h(before.Hour);
		Saved.SetSavedTime_m(before.Minute);
		Program.Start();
		Assert.InRange(Saved.getTimeForBonus(), 1740, 1860);
		// A saved time two minutes ahead of now must leave no wait at all.
		var after = DateTime.Now.AddMinutes(2);
		Saved.SetSavedTime_h(after.Hour);
		Saved.SetSavedTime_m(after.Minute);
		Program.Start();
		Assert.Equal(0, Saved.getTimeForBonus());
	}

	[Fact]
	public void Settings_switch_input_music_and_sound_with_matching_icons() {
		Do("call Menu.ShowSetting");
		Assert.Equal("music on", Sprite("Music"));
		Do("call Setting.ChangeInput", "call Setting.ShutMusic", "call Setting.ShutSound");
		// ChangeInput switches the input type between 0 and 1, and each change is reported to
		// analytics.
		Assert.Equal(1, Saved.getTypeInput());
		Assert.Equal("tilt input", Sprite("Input"));
		Assert.Contains("analytics: Game Mode {Game Mode: 1}", Printed());
		Assert.Equal("music off", Sprite("Music"));
		Assert.Equal("sound off", Sprite("Sound"));
		Do("call Menu.Click");
		// With sound shut, the tap is still printed, marked "(muted)".
		Assert.Contains("audio: play tap_gui (muted)", Printed());
		Do("call Setting.ChangeInput", "call Setting.ShutMusic");
		Assert.Equal(0, Saved.getTypeInput());
		Assert.Contains("analytics: Game Mode {Game Mode: 2}", Printed());
		Assert.Equal("music on", Sprite("Music"));
	}

	[Fact]
	public void MusicPreview_plays_a_track_for_5_seconds_even_after_another() {
		Do("wait 0.1", "call Menu.ShowShop", "call Shop.ChooseShops Music");
		Printed();
		Do("call MusicPlayer.PlayMusic 2");
		// Starting a preview pauses menu track 0 first.
		Assert.Equal("audio: pause track 0\naudio: play track 2\n", Printed());
		// The second preview starts at 3 s, so at 6 s nothing has stopped; the 5 s run from the
		// latest preview, so at 8.1 s track 4 stops and track 0 plays again.
		Do("wait 3", "call MusicPlayer.PlayMusic 4", "wait 3");
		Assert.DoesNotContain("stop", Printed());
		Do("wait 2.1");
		Assert.Equal("audio: play track 0\naudio: stop track 4\n", Printed());
	}

	[Fact]
	public void RateUs_and_FollowUs_open_their_addresses() {
		Do("call Menu.ShowViral", "call Menu.URLS market://details", "call Menu.FollowUs");
		Assert.Contains("open market://details\nanalytics: Rate us {Rate us: Rate us}\nopen https://www.facebook.com/", Printed());
		var culture = CultureInfo.CurrentCulture;
		// A Russian culture makes Application.systemLanguage report Russian, which switches
		// FollowUs to the Russian-language page; it is restored before the asserts so a failure
		// cannot leave it changed.
		CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
		Do("call Menu.FollowUs");
		CultureInfo.CurrentCulture = culture;
		Assert.Contains("open https://vk.com/example_studio\nanalytics: Vk {Vk: Vk}", Printed());
	}

	[Fact]
	public void Leaderboard_signs_in_then_shows_the_board() {
		Do("call Menu.ShowLeaderbord");
		// Opening the leaderboard signs the local user in before the board is shown.
		Assert.True(GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated);
		Assert.Contains("leaderboards:", Printed());
	}

	[Fact]
	public void Play_loads_the_game_and_taps_sound() {
		Do("call Menu.Click", "call Menu.Play");
		Assert.Contains("audio: play tap_gui", Printed());
		// Play loads the Game level, whose counter starts at 0.
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("0", Text("Counter"));
	}
}
