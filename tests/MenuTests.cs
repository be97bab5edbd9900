/*
 * Drives the game's menu and level scenes through the Game base class and checks what the player
 * sees and what gets saved. Each test opens the menu with menu(), which returns the start_manager.
 * It then acts by clicking object paths, pressing keys, advancing frames or loading a level, and
 * asserts on positions, texts, button states and the shared dane object. Positions are read with
 * at(): 0 marks the page on screen, and values such as -300 mark one slid aside. Purchases only
 * count when they go through pay(), since plain clicks on buy buttons unlock nothing.
 */
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void opening_the_game_sets_up_the_menu_once_and_reopens_the_last_page ()
	{
		// The saved name and a visible banner are set before the first menu() so the test can see
		// the menu load the name into the field and hide the banner.
		PlayerPrefs.SetString ("player_name", "Zed");
		HZBannerAd.shown = true;
		menu ();
		// Keep the first dane instance, because the second menu() call must reuse it rather than
		// make a new one, as Assert.Same checks.
		share first = dane;
		Assert.All (first.attempts, a => Assert.Equal (first.every_attempt_ads, a));
		Assert.Equal ("Zed", find<InputField> ("Canvas/main_menu/InputField").text);
		Assert.Equal (SystemInfo.deviceModel, text ("Canvas/main_menu/phone"));
		Assert.Equal (first.show_ver (), text ("Canvas/main_menu/ver"));
		Assert.False (HZBannerAd.shown);
		Assert.NotNull (GameObject.Find ("GAv4"));
		Assert.NotNull (GameObject.Find ("OpenIABEventManager"));
		// The rate button's scale and the background's rotation only change once frames pass, so
		// ten frames are run before reading them.
		frames (10);
		Assert.True (GameObject.Find ("Canvas/main_menu/rate").transform.localScale.x > 0.5f);
		Assert.NotEqual (0, GameObject.Find ("Canvas/background").transform.eulerAngles.z);

		// Setting menu_type before reopening makes the menu come back on that page: it ends at x 0
		// and main_menu is pushed to -300.
		first.menu_type = "level_select_menu";
		menu ();
		Assert.Same (first, dane);
		Assert.Equal (0, at ("Canvas/level_select_menu").x);
		Assert.Equal (-300, at ("Canvas/main_menu").x);
	}

	[Fact]
	public void the_player_name_is_trimmed_escaped_cut_saved_and_never_empty ()
	{
		menu ();
		InputField field = find<InputField> ("Canvas/main_menu/InputField");
		// Worked example: trimming gives "Ann Lee the Great", spaces become +, and the result is
		// cut to ten characters, "Ann+Lee+th". The same value lands in the field and in dane and
		// survives a reopen.
		field.text = "  Ann Lee the Great ";
		field.onEndEdit.Invoke ();
		Assert.Equal ("Ann+Lee+th", field.text);
		Assert.Equal ("Ann+Lee+th", dane.player_name);
		menu ();
		field = find<InputField> ("Canvas/main_menu/InputField");
		Assert.Equal ("Ann+Lee+th", field.text);
		// A name of only spaces is not kept; dane falls back to "gal".
		field.text = "   ";
		field.onEndEdit.Invoke ();
		Assert.Equal ("gal", dane.player_name);
	}

	[Fact]
	public void screens_move_and_escape_steps_back_to_quitting ()
	{
		start_manager sm = menu ();
		// The saved menu_panel decides which level page first_lvl_scr opens, here
		// level_select_menu3, which slides in vertically.
		PlayerPrefs.SetString ("menu_panel", "level_select_menu3");
		sm.change_screen ("vehicle_select_menu");
		Assert.Equal (0, at ("Canvas/vehicle_select_menu").x);
		Assert.Equal (-300, at ("Canvas/main_menu").x);
		sm.first_lvl_scr ();
		Assert.Equal (0, at ("Canvas/level_select_menu3").y);
		// Escape walks back one step at a time: level page to vehicle page, then vehicle page to
		// main menu. Only on the main menu does it ask the application to quit, and a stop hit is
		// sent to GAv4.
		key (KeyCode.Escape);
		Assert.Equal ("vehicle_select_menu", dane.menu_type);
		Assert.Equal (300, at ("Canvas/level_select_menu3").y);
		key (KeyCode.Escape);
		Assert.Equal ("main_menu", dane.menu_type);
		Assert.False (Application.quit_asked);
		key (KeyCode.Escape);
		Assert.True (Application.quit_asked);
		Assert.Contains ("stop", find<GoogleAnalyticsV4> ("GAv4").hits);
	}

	[Fact]
	public void the_vehicle_page_steps_through_six_cars_and_locks_the_unbought ()
	{
		start_manager sm = menu ();
		click ("Canvas/main_menu/play");
		// Prev on the first car does not wrap, so it stays on Monster (1/6).
		click ("Canvas/vehicle_select_menu/prev");
		Assert.Equal ("Monster (1/6)", text ("Canvas/vehicle_select_menu/car_name_and_pos"));
		click ("Canvas/vehicle_select_menu/next");
		Assert.Equal ("Pickup (2/6)", text ("Canvas/vehicle_select_menu/car_name_and_pos"));
		// The shown car's kontener moves to x 0 and the previous one to -250. Pickup is not owned,
		// so the go button is disabled and the buy button is present.
		Assert.Equal (0, at ("vehicle_select_menu/kontener1").x);
		Assert.Equal (-250, at ("vehicle_select_menu/kontener0").x);
		Assert.False (sm.go.GetComponent<Button> ().interactable);
		Assert.NotNull (GameObject.Find ("Canvas/vehicle_select_menu/buy"));
		// From car 2, five nexts would reach 7, but next stops at the last car, Muscle (6/6),
		// which is usable; its buy button is moved off to x -450.
		for (int i = 0; i < 5; i++) {
			click ("Canvas/vehicle_select_menu/next");
		}
		Assert.Equal ("Muscle (6/6)", text ("Canvas/vehicle_select_menu/car_name_and_pos"));
		Assert.True (sm.go.GetComponent<Button> ().interactable);
		Assert.Equal (-450, sm.buy.transform.localPosition.x);
	}

	[Fact]
	public void unpaid_buys_unlock_nothing ()
	{
		start_manager sm = menu ();
		click ("Canvas/main_menu/play");
		click ("Canvas/vehicle_select_menu/next");
		// Pressing the three buy buttons without a paid answer changes none of the ownership
		// flags, and the NoAds button is still on the level page afterwards.
		click ("Canvas/vehicle_select_menu/buy");
		click ("Canvas/level_select_menu/NoAds_button");
		click ("Canvas/level_select_menu4/ghostcar_button");
		Assert.False (dane.pickup_car || dane.no_ads_no_level_limits || dane.ghost_car_replay_no_limits);
		Assert.False (sm.go.GetComponent<Button> ().interactable);
		sm.change_screen ("level_select_menu");
		Assert.NotNull (GameObject.Find ("Canvas/level_select_menu/NoAds_button"));
	}

	[Fact]
	public void a_paid_answer_unlocks_and_hides_the_bought_buttons ()
	{
		start_manager sm = menu ();
		// Each pay() unlocks only the named item: hummer sets hummer_car but leaves pickup_car
		// false.
		pay ("no_ads_no_level_limits");
		pay ("ghost_car_replay_no_limits");
		pay ("hummer");
		Assert.True (dane.hummer_car && !dane.pickup_car);
		sm.change_screen ("vehicle_select_menu");
		// change_vehicle_screen(3) shows the hummer, whose go button is now enabled. The bought
		// NoAds and ghost car buttons are gone from the level pages and, after loading a level,
		// from its slide menu, and no banner shows.
		sm.change_vehicle_screen (3);
		Assert.True (sm.go.GetComponent<Button> ().interactable);
		Assert.Null (GameObject.Find ("Canvas/level_select_menu2/NoAds_button"));
		Assert.Null (GameObject.Find ("Canvas/level_select_menu4/ghostcar_button"));
		level (5);
		Assert.Null (GameObject.Find ("Canvas/slide_menu/NoAds_button"));
		Assert.Null (GameObject.Find ("Canvas/slide_menu/ghostcar_button"));
		Assert.False (HZBannerAd.shown);
	}

	[Fact]
	public void level_pages_show_best_position_stars_attempts_and_locks ()
	{
		start_manager sm = menu ();
		// Saved best and position for level 6 feed panel_lvl6: 35 is shown with two decimals and
		// lights only the first star. attempts[5] set to 0 shows as zero attempts and disables
		// that level's button. panel_lvl5, with no saved position, shows --- and stays playable.
		PlayerPrefs.SetFloat ("best_6_0", 35f);
		PlayerPrefs.SetString ("posit_6_0", "3");
		dane.attempts [5] = 0;
		sm.change_screen ("level_select_menu2");
		string p = "Canvas/level_select_menu2/panel_lvl6/";
		Assert.Equal ("Best: 35.00", text (p + "best_time"));
		Assert.Equal ("position: 3", text (p + "posit"));
		Assert.True (lit (p + "star1"));
		Assert.False (lit (p + "star2"));
		Assert.Equal ("Attempts: 0", text (p + "counter"));
		Assert.False (find<Button> (p + "lvl_button").interactable);
		Assert.Equal ("position: ---", text ("Canvas/level_select_menu2/panel_lvl5/posit"));
		Assert.True (find<Button> ("Canvas/level_select_menu2/panel_lvl5/lvl_button").interactable);
		// Star checks depend on the selected vehicle: with vehicle_pos_menu 5 the same 35 second
		// time no longer lights star1.
		dane.vehicle_pos_menu = 5;
		sm.change_screen ("level_select_menu2");
		Assert.False (lit (p + "star1"));
	}

	[Fact]
	public void a_level_starts_only_with_a_name ()
	{
		start_manager sm = menu ();
		// A blank name blocks the first level click: dane.player_name becomes "gal" and the main
		// menu stays. The second click, with the name now set, opens level 4, titled "Two ways".
		dane.player_name = "   ";
		click ("Canvas/level_select_menu/panel_lvl4/lvl_button");
		frames ();
		Assert.Equal ("gal", dane.player_name);
		Assert.NotNull (GameObject.Find ("Canvas/main_menu"));
		click ("Canvas/level_select_menu/panel_lvl4/lvl_button");
		frames ();
		Assert.Equal ("Two ways", text ("Canvas/title_lvl"));
	}

	[Fact]
	public void music_buttons_mute_and_unmute_the_game_manager ()
	{
		menu ();
		// Mute is set on the game_manager's AudioSource; the slide menu button inside a level
		// toggles it back and dane.music records true.
		click ("Canvas/main_menu/music");
		Assert.True (find<AudioSource> ("game_manager").mute);
		level (1);
		click ("Canvas/slide_menu/music_button");
		Assert.False (find<AudioSource> ("game_manager").mute);
		Assert.True (dane.music);
	}

	[Fact]
	public void the_fifth_hidden_press_shows_the_player_id_and_the_next_hides_it ()
	{
		menu ();
		// Four presses leave the debug screen off at x -400; the fifth slides it to 0 with the
		// player id, and a sixth hides it again.
		for (int i = 0; i < 4; i++) {
			click ("Canvas/main_menu/hidden");
		}
		Assert.Equal (-400, at ("Canvas/main_menu/screen").x);
		click ("Canvas/main_menu/hidden");
		Assert.Equal (0, at ("Canvas/main_menu/screen").x);
		Assert.Equal ("Player id: " + dane.uniq_id, text ("Canvas/main_menu/screen/debug"));
		click ("Canvas/main_menu/hidden");
		Assert.Equal (-400, at ("Canvas/main_menu/screen").x);
	}

	[Fact]
	public void links_open_their_urls ()
	{
		menu ();
		// Three links are opened: the Facebook page, then the rate link from the menu and again
		// from the in-level rate prompt, and those two must be the same url.
		click ("Canvas/main_menu/face");
		click ("Canvas/main_menu/rate");
		level (2);
		click ("Canvas/rate_game_info/yes_butt");
		Assert.Equal (3, Application.opened_urls.Count);
		Assert.StartsWith ("https://www.facebook.com/", Application.opened_urls [0]);
		Assert.Equal (Application.opened_urls [1], Application.opened_urls [2]);
	}
}
