/*
 * Plays levels from the menu as a user would, with keys, touches, button clicks and start or
 * finish triggers. It then checks what results: car and ghost positions, the timer and highscore
 * texts, the stars, PlayerPrefs records, the server's scores, Time.timeScale and the ad counters.
 * Panels open by moving to x 0 and close by moving far left, so their state is read with at.
 */
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Game
{
	/// <summary>
	/// World position, unlike Game.at, which reads localPosition.
	/// </summary>
	static Vector3 pos (string path)
	{
		return GameObject.Find (path).transform.position;
	}

	[Fact]
	public void a_level_starts_with_the_car_ghost_texts_and_banner ()
	{
		PlayerPrefs.SetString ("player_name", "Ann");
		// Set before level 2 is entered with car 3; its value comes out as the end panel's
		// position text.
		PlayerPrefs.SetString ("posit_2_3", "4");
		level (2, 3);
		// On entry the spawn_point is gone, the car is at (0, 1.5), the ghost waits at x -50, the
		// banner is shown and a level-2 screen hit is logged.
		Assert.Null (GameObject.Find ("spawn_point"));
		Assert.Equal (new Vector3 (0, 1.5f, 0).ToString (), pos ("CAR/woz").ToString ());
		Assert.Equal (-50, pos ("gh").x);
		Assert.Equal ("Hard way up", text ("Canvas/title_lvl"));
		Assert.Equal ("Ann", text ("Canvas/name"));
		Assert.Equal ("position: 4", text ("Canvas/end_info/position"));
		Assert.Null (GameObject.Find ("Canvas/info"));
		Assert.True (HZBannerAd.shown);
		Assert.True (find<SpriteRenderer> ("gh/ghost").enabled);
		Assert.Contains ("screen level 2", find<GoogleAnalyticsV4> ("GAv4").hits);
	}

	[Fact]
	public void past_level_two_the_ghost_is_off_unless_bought ()
	{
		level (3);
		// Past level 2 the ghost is hidden, and its button shows OFF until the paid answer for the
		// ghost sku arrives.
		Assert.False (find<SpriteRenderer> ("gh/kolo1").enabled);
		click ("Canvas/slide_menu/ghost_button");
		Assert.False (find<SpriteRenderer> ("gh/ghost").enabled);
		Assert.Equal ("OFF", text ("Canvas/ghost_info/warn2"));
		pay ("ghost_car_replay_no_limits");
		click ("Canvas/slide_menu/ghost_button");
		Assert.True (find<SpriteRenderer> ("gh/ghost").enabled);
		Assert.Equal ("ON", text ("Canvas/ghost_info/warn2"));
	}

	[Fact]
	public void the_camera_follows_the_car ()
	{
		level (1);
		// Only the body is pushed; 64 frames later the camera must be within 0.1 of the car on
		// both axes.
		find<Rigidbody2D> ("CAR/woz").velocity = new Vector2 (4, 2);
		frames (64);
		Vector3 car = pos ("CAR/woz"), cam = Camera.main.transform.position;
		Assert.True (car.x > 3 && Mathf.Abs (car.x - cam.x) < 0.1f && Mathf.Abs (car.y - cam.y) < 0.1f);
	}

	[Fact]
	public void keys_and_touches_drive_turn_and_jump_the_car ()
	{
		player p = level (1);
		Rigidbody2D body = find<Rigidbody2D> ("CAR/woz"), front = find<Rigidbody2D> ("CAR/kolo_przod");
		Input.set_key (KeyCode.D, true);
		frames ();
		Input.set_key (KeyCode.D, false);
		// One frame of D spins the front wheel clockwise and moves the body right.
		Assert.True (front.angularVelocity < 0 && body.velocity.x > 0);

		send ("CAR/kolo_przod", "OnCollisionExit2D", "ground");
		Assert.False (p.ground_touch);
		// With the front wheel off the ground, a held touch at (112, 96) turns the body; a rear
		// wheel's stay counts as ground contact again.
		Input.touches.Add (new Touch { position = new Vector2 (112, 96), phase = TouchPhase.Stationary });
		frames ();
		Input.touches.Clear ();
		Assert.True (body.angularVelocity < 0);
		send ("CAR/kolo_tyl", "OnCollisionStay2D", "ground");
		Assert.True (p.ground_touch);

		Input.set_key (KeyCode.Space, true);
		frames (100);
		Input.set_key (KeyCode.Space, false);
		float momentum = body.velocity.y * body.mass + front.velocity.y * front.mass + find<Rigidbody2D> ("CAR/kolo_tyl").velocity.y;
		// After 100 frames of Space, this sum must come to 1100, to one decimal.
		Assert.Equal (1100, momentum, 1);
	}

	[Fact]
	public void a_timed_run_keeps_the_best_time_and_replay_and_shows_the_end_panel ()
	{
		level (1);
		send ("CAR/woz", "OnTriggerEnter2D", "start");
		frames (32);
		// 32 frames read 0.50, so a frame is 1/64 s and the 192 frames to the finish make 3.00;
		// run(5) likewise steps Math.Round(5 × 64) = 320 frames.
		Assert.Equal ("0.50", text ("time_counter"));
		frames (160);
		send ("CAR/woz", "OnTriggerEnter2D", "finish");
		Assert.Equal ("3.00", text ("time_counter"));
		// Finishing saves the best and the replay under level 1, car 0, sends the same replay to
		// the server, stops time and brings up the end panel with three stars.
		Assert.Equal (3f, PlayerPrefs.GetFloat ("best_1_0"));
		Assert.StartsWith ("0|0|1500|", PlayerPrefs.GetString ("replay_1_0"));
		Assert.Equal (PlayerPrefs.GetString ("replay_1_0"), server.scores [0].replay);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (0, at ("Canvas/end_info").x);
		Assert.Equal ("Your best: 3.00", text ("Canvas/end_info/y_best"));
		Assert.True (lit ("Canvas/end_info/star3"));
		Assert.Equal ("position: 1", text ("Canvas/end_info/position"));

		click ("Canvas/end_info/retry");
		frames ();
		run (5);
		// The slower 5.00 run leaves the best at 3.00.
		Assert.Equal ("5.00", text ("time_counter"));
		Assert.Equal ("Your best: 3.00", text ("Canvas/end_info/y_best"));
	}

	[Fact]
	public void the_best_run_drives_the_ghost_on_the_next_try ()
	{
		level (1);
		Input.set_key (KeyCode.D, true);
		run (2);
		Input.set_key (KeyCode.D, false);
		float end = pos ("CAR/woz").x;
		click ("Canvas/end_info/retry");
		frames ();
		send ("CAR/woz", "OnTriggerEnter2D", "start");
		// The ghost starts at x 0 and, 136 frames later, is within 0.5 of where the car ended its
		// driven run, while the car, given no input, stays at 0.
		Assert.Equal (0, pos ("gh/ghost").x);
		frames (136);
		Assert.Equal (0, pos ("CAR/woz").x);
		Assert.InRange (pos ("gh/ghost").x, end - 0.5f, end + 0.5f);
		click ("Canvas/slide_menu/ghost_button");
		Assert.False (find<SpriteRenderer> ("gh/kolo2").enabled);
		click ("Canvas/slide_menu/ghost_button");
		Assert.True (find<SpriteRenderer> ("gh/kolo2").enabled);
	}

	[Fact]
	public void switching_side_mirrors_the_car_at_most_once_a_second ()
	{
		level (1);
		frames (70);
		float body = pos ("CAR/woz").x, front = pos ("CAR/kolo_przod").x;
		key (KeyCode.E);
		Assert.Equal (-1, dane.side);
		Assert.Equal (-1, GameObject.Find ("CAR/woz").transform.localScale.x);
		// E sets side to -1, flips the body's x scale and mirrors the front wheel about the body:
		// with the body at 2 and the front at 3, the wheel goes to 1.
		Assert.Equal (2 * body - front, pos ("CAR/kolo_przod").x, 3);
		Assert.Null (GameObject.Find ("New Game Object"));
		// A second E straight away is ignored, and the camera stays on side -1; 64 frames later a
		// touch at (592, 96) switches back and restores the front wheel.
		key (KeyCode.E);
		Assert.Equal (-1, Camera.main.GetComponent<SmoothFollow2D> ().get_side ());
		frames (64);
		Input.touches.Add (new Touch { position = new Vector2 (592, 96), phase = TouchPhase.Began });
		frames ();
		Assert.Equal (1, dane.side);
		Assert.Equal (front, pos ("CAR/kolo_przod").x, 3);
	}

	[Fact]
	public void escape_pauses_and_resumes ()
	{
		level (1);
		// Escape brings the panel to x 0 and freezes Time.time over 5 frames; a second Escape
		// restores time and hides the panel.
		key (KeyCode.Escape);
		Assert.Equal (0, at ("Canvas/end_info").x);
		float t = Time.time;
		frames (5);
		Assert.Equal (t, Time.time);
		key (KeyCode.Escape);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (-800, at ("Canvas/end_info").x);
	}

	[Fact]
	public void restart_and_moves_reload_levels_wrapping_past_twenty ()
	{
		player p = level (20);
		frames (140);
		key (KeyCode.R);
		// The reload destroys the old player, so its Unity bool conversion is false.
		Assert.False (p);
		Assert.Equal ("Switch ramps", text ("Canvas/title_lvl"));
		// Right from level 20 wraps to level 1; left from 1 and reset both leave dane.level at 1,
		// and M returns to the menu at 0.
		click ("Canvas/end_info/right");
		frames ();
		Assert.Equal ("First encounter", text ("Canvas/title_lvl"));
		click ("Canvas/end_info/left");
		frames ();
		Assert.Equal (1, dane.level);
		click ("Canvas/reset");
		frames ();
		Assert.Equal (1, dane.level);
		key (KeyCode.M);
		Assert.NotNull (GameObject.Find ("Canvas/main_menu"));
		Assert.Equal (0, dane.level);
	}

	[Fact]
	public void attempts_run_out_into_an_ad_and_refill_unless_no_ads_is_bought ()
	{
		level (4);
		int n = dane.every_attempt_ads;
		// attempts is indexed from 0, so level 4 is index 3, and entering has used one. At 0, a
		// retry or R shows an interstitial and refills the count to n - 1.
		Assert.Equal (n - 1, dane.attempts [3]);
		dane.attempts [3] = 0;
		click ("Canvas/end_info/retry");
		frames ();
		Assert.Equal (1, HZInterstitialAd.shows);
		Assert.Equal (n - 1, dane.attempts [3]);
		dane.attempts [3] = 0;
		frames (140);
		key (KeyCode.R);
		Assert.Equal (2, HZInterstitialAd.shows);
		Assert.Equal (n - 1, dane.attempts [3]);
		// Once no_ads_no_level_limits is paid, a reset at 0 shows no ad and leaves the count at 0.
		pay ("no_ads_no_level_limits");
		dane.attempts [3] = 0;
		click ("Canvas/reset");
		frames ();
		Assert.Equal (2, HZInterstitialAd.shows);
		Assert.Equal (0, dane.attempts [3]);
	}

	[Fact]
	public void highscore_ranges_cycle_by_button_and_key ()
	{
		level (1);
		run (3);
		click ("Canvas/end_info/retry");
		frames ();
		Assert.Equal ("1. gal 3.00\n", text ("Canvas/highscore"));
		// score_off cycles from the list to off, then to range d with the list, then to m; T from
		// m goes back to d.
		click ("Canvas/slide_menu/score_off");
		Assert.Equal ("...highscores  off", text ("Canvas/highscore"));
		click ("Canvas/slide_menu/score_off");
		Assert.Equal ("d", dane.range_highscore);
		Assert.Equal ("1. gal 3.00\n", text ("Canvas/highscore"));
		click ("Canvas/slide_menu/score_off");
		Assert.Equal ("m", dane.range_highscore);
		frames (40);
		key (KeyCode.T);
		Assert.Equal ("d", dane.range_highscore);
	}

	[Fact]
	public void key_y_hides_and_shows_the_highscore_list ()
	{
		level (1);
		frames (40);
		key (KeyCode.Y);
		// Y hides the Text and clears dane.highscore_text; the next Y restores both, and no info
		// panel appears.
		Assert.False (find<Text> ("Canvas/highscore").enabled);
		Assert.False (dane.highscore_text);
		frames (40);
		key (KeyCode.Y);
		Assert.True (find<Text> ("Canvas/highscore").enabled);
		Assert.True (dane.highscore_text);
		Assert.Null (GameObject.Find ("Canvas/info"));
	}

	[Fact]
	public void the_noads_bonus_shows_an_ad_then_four_hours_without_banner ()
	{
		// The bonus panel follows the server's offer when the level loads: hidden at first, shown
		// after a reset once it is offered.
		server.bonus_offered = false;
		level (2);
		Assert.Equal (-800, at ("Canvas/noads_bonus").x);
		server.bonus_offered = true;
		click ("Canvas/reset");
		frames ();
		Assert.Equal (0, at ("Canvas/noads_bonus").x);
		click ("Canvas/noads_bonus");
		// Accepting plays one interstitial, hides the banner and leaves time running. After a
		// reset the banner stays hidden and the bonus is not offered again.
		click ("Canvas/no_ads_info/yes_butt");
		Assert.Equal (1, HZInterstitialAd.shows);
		Assert.False (HZBannerAd.shown);
		Assert.Equal (1, Time.timeScale);
		click ("Canvas/reset");
		frames ();
		Assert.False (HZBannerAd.shown);
		Assert.Equal (-800, at ("Canvas/noads_bonus").x);
		level (1);
		Assert.Equal (-800, at ("Canvas/rate_bcg").x);
	}

	[Fact]
	public void level_panels_open_and_close ()
	{
		level (1);
		click ("Canvas/show_slide_menu");
		// Each panel opens and closes by moving along x; the rate panel stops time, and once both
		// dialogs close timeScale is back at 1.
		Assert.Equal (-78, at ("Canvas/slide_menu").x);
		click ("Canvas/slide_menu/ghost_button");
		Assert.Equal (77, at ("Canvas/ghost_info").x);
		click ("Canvas/ghost_info");
		Assert.Equal (-900, at ("Canvas/ghost_info").x);
		click ("Canvas/slide_menu/hide_button");
		Assert.Equal (-400, at ("Canvas/slide_menu").x);
		click ("Canvas/rate_bcg");
		Assert.Equal (0, at ("Canvas/rate_game_info").x);
		Assert.Equal (0, Time.timeScale);
		click ("Canvas/rate_game_info/no_butt");
		Assert.Equal (-1000, at ("Canvas/rate_game_info").x);
		click ("Canvas/noads_bonus");
		Assert.Equal (0, at ("Canvas/no_ads_info").x);
		click ("Canvas/no_ads_info/no_butt");
		Assert.Equal (-1000, at ("Canvas/no_ads_info").x);
		Assert.Equal (1, Time.timeScale);
		// A best of 13 lights the second star but not the third, which the 3.00 run lit.
		PlayerPrefs.SetFloat ("best_1_0", 13);
		Camera.main.GetComponent<SmoothFollow2D> ().show_stars ();
		Assert.True (lit ("Canvas/end_info/star2"));
		Assert.False (lit ("Canvas/end_info/star3"));
	}
}
