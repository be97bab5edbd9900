/*
 * Checks the game's rules for stars, saved values and online scores through the shared dane object
 * and the HSController on the main camera, with server as the score service.
 */
using UnityEngine;
using Xunit;

public class RulesTests : Game
{
	[Fact]
	public void stars_need_a_real_time_within_the_levels_limit ()
	{
		menu ();
		// At the limit a time earns the star and a hundredth over does not; a time of 0 never
		// counts.
		Assert.True (dane.star_check (1, 1, 20));
		Assert.False (dane.star_check (1, 1, 20.01f));
		Assert.True (dane.star_check (3, 20, 53));
		Assert.False (dane.star_check (3, 20, 53.01f));
		Assert.False (dane.star_check (3, 1, 0));
	}

	[Fact]
	public void a_value_is_saved_unless_empty_and_the_saved_one_comes_back ()
	{
		menu ();
		// A non-empty value is saved and returned. An empty string, or 0 for floats, returns the
		// stored value instead, or the given one if nothing is stored.
		Assert.Equal ("x", dane.get_set_string_save ("k", "x"));
		Assert.Equal ("x", dane.get_set_string_save ("k", string.Empty));
		Assert.Equal (string.Empty, dane.get_set_string_save ("none", string.Empty));
		Assert.Equal (2.5f, dane.get_set_float_save ("f", 2.5f));
		Assert.Equal (2.5f, dane.get_set_float_save ("f", 0));
		Assert.Equal (7, dane.get_set_float_save ("g", 7));
	}

	[Fact]
	public void sent_scores_come_back_ranked_best_first_and_failures_leave_the_texts ()
	{
		level (1);
		HSController hs = Camera.main.GetComponent<HSController> ();
		// Times come back sorted lowest first with two decimals, so 5.5 prints as 5.50 below Bob's
		// 4.25. The rank found for 5.50 is 2 and is saved under posit_1_0. uniq_id is swapped so
		// the second score counts as another player.
		hs.send_score ("Ann", "5.5", string.Empty);
		string me = dane.uniq_id;
		dane.uniq_id = "other";
		hs.send_score ("Bob", "4.25", string.Empty);
		dane.uniq_id = me;
		hs.get_score ();
		Assert.Equal ("1. Bob 4.25\n2. Ann 5.50\n", text ("Canvas/highscore"));
		hs.get_best_score_pos ("5.50");
		Assert.Equal ("position: 2", text ("Canvas/end_info/position"));
		Assert.Equal ("2", PlayerPrefs.GetString ("posit_1_0"));

		// Range n gives the same list here. Once the server is disposed, sending and ranking fail
		// and the earlier texts stay as they were.
		dane.range_highscore = "n";
		hs.get_score ();
		Assert.Equal ("1. Bob 4.25\n2. Ann 5.50\n", text ("Canvas/highscore"));
		dane.range_highscore = "d";
		server.Dispose ();
		hs.send_score ("Ann", "1", string.Empty);
		hs.get_best_score_pos ("1.00");
		Assert.Equal ("position: 2", text ("Canvas/end_info/position"));
	}

	[Fact]
	public void the_menu_saves_the_players_rank_on_each_level ()
	{
		level (7);
		// The rank is fetched by the menu itself: after clearing all prefs, opening the menu
		// stores position 1 for level 7, and server.starts holds a single entry.
		run (4);
		PlayerPrefs.DeleteAll ();
		start_manager sm = menu ();
		Assert.Equal ("1", PlayerPrefs.GetString ("posit_7_0"));
		sm.change_screen ("level_select_menu2");
		Assert.Equal ("position: 1", text ("Canvas/level_select_menu2/panel_lvl7/posit"));
		Assert.Single (server.starts);
	}
}
