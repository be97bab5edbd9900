/*
 * Runs a level scene: each frame it moves the object it is on by the gap between the target and
 * the main camera's viewport center, and it wires up the level's UI. Start finds or creates the
 * game_manager and analytics objects, reads the shared share component for the level, vehicle
 * index and purchase flags, and spawns the chosen car and its ghost at spawn_point. It then fills
 * the labels, attaches the button listeners and decides on the banner. Most handlers read and
 * write that same share instance, so Start must run before any button fires. Panels are shown and
 * hidden by moving their local position off-screen rather than deactivating them, so
 * GameObject.Find can still locate them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SmoothFollow2D : MonoBehaviour
{
	/// <summary>
	/// Set in Start to the spawned car's "woz" transform; it stays null when the scene has no
	/// spawn_point, and then Update does nothing.
	/// </summary>
	Transform target;
	Vector3 delta;
	Vector3 point;
	Vector3 destination;
	/// <summary>
	/// Holds 1 or -1, flipped by change_side and read by get_side; Update computes the same offset
	/// for either value.
	/// </summary>
	private int side = 1;
	
	/// <summary>
	/// Passed by reference to SmoothDamp, which needs the value kept between frames.
	/// </summary>
	Vector3 velocity = new Vector3 (0.0f, 0.0f, 0.0f);
	/// <summary>
	/// Highscore range index, rebuilt from range_highscore at the start of every switch_off_score
	/// call.
	/// </summary>
	private int interval;
	
	public GameObject gmanager;
	
	GameObject manag;
	
	/// <summary>
	/// Shared state component taken from the game_manager object in Start.
	/// </summary>
	share _dane;
	GoogleAnalyticsV4 ga;
	
	void Start ()
	{
	
		// Reuses a game_manager that already exists in the scene or creates one from the Resources
		// prefab. The new object is renamed because Instantiate adds "(Clone)", and later Find
		// calls look it up by its plain name.
		manag = GameObject.Find ("game_manager");
		if (manag == null) {
			manag = Instantiate (Resources.Load ("game_manager")) as GameObject;
			manag.name = "game_manager";
		}
		_dane = manag.GetComponent<share> ();
		// Repeats the find-or-create step for the analytics object, reusing manag as a scratch
		// variable.
		manag = GameObject.Find ("GAv4");
		if (manag == null) {
			manag = Instantiate (Resources.Load ("GAv4")) as GameObject;
			manag.name = "GAv4";
		}
		ga = manag.GetComponent<GoogleAnalyticsV4> ();
		
		// The screen name is built from the current level, for example "level 3".
		ga.LogScreen ("level " + _dane.level);
	
		GameObject sp = GameObject.Find ("spawn_point");
		GameObject vehicle = GameObject.Find ("CAR");
		
		// Spawning only happens when the scene has a spawn point; a CAR already placed in the
		// scene is kept and only renamed.
		if (sp != null) {
			if (vehicle == null) {
				// vehicle_pos_menu picks one of the prefabs CAR_0 to CAR_5; any other value
				// matches no branch.
				if (_dane.vehicle_pos_menu == 0) {
					vehicle = Instantiate (Resources.Load ("CAR_0"), sp.transform.position, sp.transform.rotation) as GameObject;
				}			
				if (_dane.vehicle_pos_menu == 1) {
					vehicle = Instantiate (Resources.Load ("CAR_1"), sp.transform.position, sp.transform.rotation) as GameObject;
				}			
				if (_dane.vehicle_pos_menu == 2) {
					vehicle = Instantiate (Resources.Load ("CAR_2"), sp.transform.position, sp.transform.rotation) as GameObject;
				}			
				if (_dane.vehicle_pos_menu == 3) {
					vehicle = Instantiate (Resources.Load ("CAR_3"), sp.transform.position, sp.transform.rotation) as GameObject;
				}			
				if (_dane.vehicle_pos_menu == 4) {
					vehicle = Instantiate (Resources.Load ("CAR_4"), sp.transform.position, sp.transform.rotation) as GameObject;
				}
				if (_dane.vehicle_pos_menu == 5) {
					vehicle = Instantiate (Resources.Load ("CAR_5"), sp.transform.position, sp.transform.rotation) as GameObject;
				}
			}
			// A ghost prefab, g_0 to g_5, matching the vehicle index is created every time, even
			// when ghost replay is hidden further down.
			GameObject v_ghost = null;
			
			if (_dane.vehicle_pos_menu == 0) {
				v_ghost = Instantiate (Resources.Load ("g_0"), sp.transform.position, sp.transform.rotation) as GameObject;
			}
			if (_dane.vehicle_pos_menu == 1) {
				v_ghost = Instantiate (Resources.Load ("g_1"), sp.transform.position, sp.transform.rotation) as GameObject;
			}
			if (_dane.vehicle_pos_menu == 2) {
				v_ghost = Instantiate (Resources.Load ("g_2"), sp.transform.position, sp.transform.rotation) as GameObject;
			}
			if (_dane.vehicle_pos_menu == 3) {
				v_ghost = Instantiate (Resources.Load ("g_3"), sp.transform.position, sp.transform.rotation) as GameObject;
			}
			if (_dane.vehicle_pos_menu == 4) {
				v_ghost = Instantiate (Resources.Load ("g_4"), sp.transform.position, sp.transform.rotation) as GameObject;
			}
			if (_dane.vehicle_pos_menu == 5) {
				v_ghost = Instantiate (Resources.Load ("g_5"), sp.transform.position, sp.transform.rotation) as GameObject;
			}
			// The name "gh" is what the later lookups of "gh/ghost", "gh/kolo1" and "gh/kolo2"
			// depend on; the ghost is also parked at x = -50.
			v_ghost.name = "gh";
			Vector3 pg = v_ghost.transform.position;
			pg.x = -50f;
			v_ghost.transform.position = pg;
			
			vehicle.name = "CAR";
			Destroy (sp);
			
			// Once the spawn point is destroyed, sp is reused to find the car's "woz" child, which
			// becomes the follow target.
			sp = GameObject.Find ("woz");
			target = sp.transform;
		}	
		vehicle = GameObject.Find ("Canvas/name");
		if (vehicle != null) {
			vehicle.GetComponent<Text> ().text = _dane.player_name;
		}
		
		Text highscores_object = GameObject.Find ("Canvas/highscore").GetComponent<Text> ();
		Text info_object = GameObject.Find ("Canvas/info").GetComponent<Text> ();
		
		if (highscores_object != null) {
			
			// The highscore and info labels follow the highscore_text flag.
			if (_dane.highscore_text) {
				highscores_object.enabled = true;
				info_object.enabled = true;
			} else {
				highscores_object.enabled = false;
				info_object.enabled = false;
			}
		}
		
		// From level 3 on, ghost replay is forced off unless the ghost purchase flag is set; for
		// example, level 5 without that purchase always starts with the ghost hidden.
		if (_dane.level > 2 && _dane.ghost_car_replay_no_limits == false) {
			_dane.ghost_car_replay = false;
		}
		
		if (_dane.ghost_car_replay == false) {
			GameObject gc;
			gc = GameObject.Find ("gh/ghost");
			gc.GetComponent<SpriteRenderer> ().enabled = false;
			gc = GameObject.Find ("gh/kolo1");
			gc.GetComponent<SpriteRenderer> ().enabled = false;
			gc = GameObject.Find ("gh/kolo2");
			gc.GetComponent<SpriteRenderer> ().enabled = false;
		}
		
		// read_noads_timebreak must run before the banner check below, because it sets
		// no_ads_timer.
		read_noads_timebreak ();
		show_lvl_name ();
		
		side = 1;
		
		// The key combines level and vehicle, for example level 4 with vehicle 2 gives
		// "posit_4_2".
		string ps = "posit_" + _dane.level.ToString () + "_" + _dane.vehicle_pos_menu.ToString ();
		string pos = _dane.get_set_string_save (ps, string.Empty);
		if (pos != string.Empty) {
			GameObject posit = GameObject.Find ("Canvas/end_info/position");
			posit.GetComponent<Text> ().text = "position: " + pos;
		} else {
			GameObject posit = GameObject.Find ("Canvas/end_info/position");
			posit.GetComponent<Text> ().text = "position: ---";
		}
		
		Camera.main.GetComponent<HSController> ().get_score ();
		// info is deactivated here, after its enabled state was set above; once inactive,
		// GameObject.Find no longer returns it.
		sp = GameObject.Find ("Canvas/info");
		sp.SetActive (false);
		
		// Each path here must name an active object when Start runs, because Find skips inactive
		// ones.
		Button mybutton = GameObject.Find ("Canvas/reset").GetComponent<Button> ();
		mybutton.onClick.AddListener (reset_lvl);
	
		mybutton = GameObject.Find ("Canvas/slide_menu/score_off").GetComponent<Button> ();
		mybutton.onClick.AddListener (switch_off_score);	
	
		mybutton = GameObject.Find ("Canvas/end_info/back_to_menu").GetComponent<Button> ();
		mybutton.onClick.AddListener (back_to_menu);	
	
		mybutton = GameObject.Find ("Canvas/slide_menu/back_to_menu").GetComponent<Button> ();
		mybutton.onClick.AddListener (back_to_menu);	
	
		mybutton = GameObject.Find ("Canvas/show_slide_menu").GetComponent<Button> ();
		mybutton.onClick.AddListener (show_slide_menu);
	
		mybutton = GameObject.Find ("Canvas/slide_menu/hide_button").GetComponent<Button> ();
		mybutton.onClick.AddListener (show_slide_menu);	
	
		mybutton = GameObject.Find ("Canvas/slide_menu/ghost_button").GetComponent<Button> ();
		mybutton.onClick.AddListener (switch_off_ghost_car);	
	
		mybutton = GameObject.Find ("Canvas/slide_menu/music_button").GetComponent<Button> ();
		mybutton.onClick.AddListener (switch_off_music);	
	
		mybutton = GameObject.Find ("Canvas/ghost_info").GetComponent<Button> ();
		mybutton.onClick.AddListener (hide_ghost_info);	
	
		mybutton = GameObject.Find ("Canvas/rate_bcg").GetComponent<Button> ();
		mybutton.onClick.AddListener (show_rate_screen);	
	
		mybutton = GameObject.Find ("Canvas/noads_bonus").GetComponent<Button> ();
		mybutton.onClick.AddListener (show_noads_screen);
	
		mybutton = GameObject.Find ("Canvas/rate_game_info/yes_butt").GetComponent<Button> ();
		mybutton.onClick.AddListener (rate_url);
	
		mybutton = GameObject.Find ("Canvas/rate_game_info/no_butt").GetComponent<Button> ();
		mybutton.onClick.AddListener (hide_rate_screen);	
	
		mybutton = GameObject.Find ("Canvas/no_ads_info/yes_butt").GetComponent<Button> ();
		mybutton.onClick.AddListener (show_ads_and_install);	
	
		mybutton = GameObject.Find ("Canvas/no_ads_info/no_butt").GetComponent<Button> ();
		mybutton.onClick.AddListener (hide_noads_screen);
	
		// The banner is started only when neither the permanent purchase nor a timed ad break is
		// in effect.
		if (!_dane.no_ads_no_level_limits && !_dane.no_ads_timer) {
			_dane.init_banner ();
		}
		hide_buttons_infirst_level ();
		//--------level completed 
	
		mybutton = GameObject.Find ("Canvas/end_info/retry").GetComponent<Button> ();
		mybutton.onClick.AddListener (reset_lvl);
	
		mybutton = GameObject.Find ("Canvas/end_info/left").GetComponent<Button> ();
		// Each lambda passes a fixed step to change_lvl: -1 for the left button and +1 for the
		// right.
		mybutton.onClick.AddListener (() => {
			change_lvl (-1);
		});
	
		mybutton = GameObject.Find ("Canvas/end_info/right").GetComponent<Button> ();
		mybutton.onClick.AddListener (() => {
			change_lvl (1);
		});
	
		mybutton = GameObject.Find ("Canvas/end_info/back_to_menu").GetComponent<Button> ();
		mybutton.onClick.AddListener (back_to_menu);	
	
		mybutton = GameObject.Find ("Canvas/slide_menu/NoAds_button").GetComponent<Button> ();
		mybutton.onClick.AddListener (() => {
			buy_product ("no_ads_no_level_limits");
		});
	
		mybutton = GameObject.Find ("Canvas/slide_menu/ghostcar_button").GetComponent<Button> ();
		mybutton.onClick.AddListener (() => {
			buy_product ("ghost_car_replay_no_limits");
		});
		hide_paid_buttons ();
	}
	
	/// <summary>
	/// Logs the purchase attempt to analytics first, then hands the product id to the shared
	/// purchase routine.
	/// </summary>
	public void buy_product (string sku)
	{
		ga.LogEvent ("inapp", "level", sku, 1);
		_dane.purchase_product (sku);
	}
	
	/// <summary>
	/// delta is the world-space gap between the target and the point at the viewport center at the
	/// target's depth. Adding it to this transform gives a destination that would put the target in
	/// the middle when this object is the main camera. For example, a target at viewport x 0.7
	/// yields a delta that shifts the view toward the target.
	/// </summary>
	void Update ()
	{
		if (target) {
			point = Camera.main.WorldToViewportPoint (target.position);
			if (side == 1) {
				delta = target.position - Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 0.5f, point.z));
			}
			if (side == -1) {
				delta = target.position - Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 0.5f, point.z));
			}
			
			destination = transform.position + delta;
			transform.position = Vector3.SmoothDamp (transform.position, destination, ref velocity, 0f);
		}
	}
	
	/// <summary>
	/// Reads the best time under a key such as "best_4_2", using 0 when nothing has been saved yet.
	/// It asks star_check about stars 1 to 3 in turn and recolors each star that passes; the others
	/// keep their scene color.
	/// </summary>
	public void show_stars ()
	{
		GameObject star = null; 
	
		string best_key = "best_" + _dane.level.ToString () + "_" + _dane.vehicle_pos_menu.ToString ();
		float best_time = _dane.get_set_float_save (best_key, 0f);
	
		star = GameObject.Find ("Canvas/end_info/star1");
		if (_dane.star_check (1, _dane.level, best_time)) {
			star.GetComponent<Image> ().color = new Color32 (255, 255, 225, 255);
		}
	
		star = GameObject.Find ("Canvas/end_info/star2");
		if (_dane.star_check (2, _dane.level, best_time)) {
			star.GetComponent<Image> ().color = new Color32 (255, 255, 225, 255);
		}
	
		star = GameObject.Find ("Canvas/end_info/star3");
		if (_dane.star_check (3, _dane.level, best_time)) {
			star.GetComponent<Image> ().color = new Color32 (255, 255, 225, 255);
		}
	
	}
	
	public void start_game_time ()
	{
		// A time scale of 1 resumes physics and timed motion, and 0 pauses them; the pop-up
		// screens below use this pair.
		Time.timeScale = 1f;
	}
	
	public void stop_game_time ()
	{
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Pauses time around watch_ads, then records an ad break ending 14400 seconds (four hours)
	/// from now, saved as DateTime.ToBinary text under "ads_break". read_noads_timebreak then
	/// parses that value back, sets no_ads_timer, and hides the no-ads button and the banner.
	/// </summary>
	public void show_ads_and_install ()
	{
		stop_game_time ();
	
		_dane.watch_ads ();	
	
		start_game_time ();
	
		System.DateTime break_end = System.DateTime.Now.AddSeconds (14400);
		_dane.get_set_string_save ("ads_break", break_end.ToBinary ().ToString ());
	
		read_noads_timebreak ();
		hide_noads_screen ();
		Heyzap.HZBannerAd.Hide ();
	
	}
	
	/// <summary>
	/// Always calls allow_ads_timer on the camera's HSController. Below level 2 it also moves the
	/// no-ads and rate buttons off-screen to x = -800.
	/// </summary>
	public void hide_buttons_infirst_level ()
	{
		
		Camera.main.GetComponent<HSController> ().allow_ads_timer ();
		
		if (_dane.level < 2) {
			GameObject gc;
		
			gc = GameObject.Find ("Canvas/noads_bonus");
			gc.transform.localPosition = new Vector3 (-800f, 0, 0);
		
			gc = GameObject.Find ("Canvas/rate_bcg");
			gc.transform.localPosition = new Vector3 (-800f, 0, 0);
		
		}
	}
	
	/// <summary>
	/// When nothing is stored under "ads_break", no_ads_timer keeps its current value. Otherwise
	/// the stored binary DateTime is compared with the local time, and the break counts only while
	/// its end is still in the future.
	/// </summary>
	public void read_noads_timebreak ()
	{
		string noads = _dane.get_set_string_save ("ads_break", string.Empty);
		if (noads != string.Empty) {
			long temp = System.Convert.ToInt64 (noads);
			System.DateTime oldDate = System.DateTime.FromBinary (temp);
		
			if (oldDate > System.DateTime.Now) {
				_dane.no_ads_timer = true;
			
				GameObject gc;		
				gc = GameObject.Find ("Canvas/noads_bonus");
				gc.transform.localPosition = new Vector3 (-800f, 0, 0);
				Heyzap.HZBannerAd.Hide ();
			
			} else {
				_dane.no_ads_timer = false;
			
			}
		}
	}
	
	/// <summary>
	/// Pauses time and moves the rate panel on-screen; hide_rate_screen moves it back to x = -1000
	/// and resumes time.
	/// </summary>
	public void show_rate_screen ()
	{
		stop_game_time ();
		GameObject rs = null;
		rs = GameObject.Find ("Canvas/rate_game_info");
		rs.transform.localPosition = new Vector3 (0, 10, 0);
	}
	
	public void hide_rate_screen ()
	{
		GameObject rs = null;
		rs = GameObject.Find ("Canvas/rate_game_info");
		rs.transform.localPosition = new Vector3 (-1000, 10, 0);
		
		start_game_time ();
	}
	
	/// <summary>
	/// This is the same pause-and-show pattern as the rate panel, applied to the no-ads panel.
	/// </summary>
	public void show_noads_screen ()
	{
		stop_game_time ();
		GameObject rs = null;
		rs = GameObject.Find ("Canvas/no_ads_info");
		rs.transform.localPosition = new Vector3 (0, 10, 0);
	
	}
	
	public void hide_noads_screen ()
	{
		GameObject rs = null;
		rs = GameObject.Find ("Canvas/no_ads_info");
		rs.transform.localPosition = new Vector3 (-1000, 10, 0);
		
		start_game_time ();
	}
	
	/// <summary>
	/// Logs an analytics event, then opens the store page for rating.
	/// </summary>
	public void rate_url ()
	{
		ga.LogEvent ("url", "at_level", "google play rate", 1);
		Application.OpenURL ("market://details?id=com.GalviTia.VPC");
	}
	
	
	/// <summary>
	/// Deactivates each purchase button whose product is already owned; a missing button is
	/// skipped.
	/// </summary>
	public void hide_paid_buttons ()
	{
		
		if (_dane.ghost_car_replay_no_limits) {
			GameObject gs = GameObject.Find ("Canvas/slide_menu/ghostcar_button");
			if (gs != null) {
				gs.SetActive (false);
			}	
		}
		if (_dane.no_ads_no_level_limits) {
			GameObject gs = GameObject.Find ("Canvas/slide_menu/NoAds_button");
			if (gs != null) {
				gs.SetActive (false);
			}	
		}
	}
	
	/// <summary>
	/// Toggles the music flag and mutes or unmutes the game_manager's AudioSource to match.
	/// </summary>
	public void switch_off_music ()
	{
		if (_dane.music) {
			GameObject.Find ("game_manager").GetComponent<AudioSource> ().mute = true;
			_dane.music = false;
		} else {
			GameObject.Find ("game_manager").GetComponent<AudioSource> ().mute = false;
			_dane.music = true;
		}
	
	}
	
	
	/// <summary>
	/// In the locked case, from level 3 on without the ghost purchase, the ghost is forced off and
	/// stays hidden. Otherwise the flag toggles and the three ghost sprites follow it. Afterwards
	/// the info panel shows ON or OFF, shows the purchase hint only when the purchase is missing,
	/// and moves into view.
	/// </summary>
	public void switch_off_ghost_car ()
	{
		
		if (_dane.level > 2 && _dane.ghost_car_replay_no_limits == false) {
			_dane.ghost_car_replay = false;
		
			GameObject gc;
			gc = GameObject.Find ("gh/ghost");
			gc.GetComponent<SpriteRenderer> ().enabled = false;
			gc = GameObject.Find ("gh/kolo1");
			gc.GetComponent<SpriteRenderer> ().enabled = false;
			gc = GameObject.Find ("gh/kolo2");
			gc.GetComponent<SpriteRenderer> ().enabled = false;
		} else {
			_dane.ghost_car_replay = !_dane.ghost_car_replay;
		
			if (_dane.ghost_car_replay == false) {
				GameObject gc;
				gc = GameObject.Find ("gh/ghost");
				gc.GetComponent<SpriteRenderer> ().enabled = false;
				gc = GameObject.Find ("gh/kolo1");
				gc.GetComponent<SpriteRenderer> ().enabled = false;
				gc = GameObject.Find ("gh/kolo2");
				gc.GetComponent<SpriteRenderer> ().enabled = false;
			} else {
				GameObject gc;
				gc = GameObject.Find ("gh/ghost");
				gc.GetComponent<SpriteRenderer> ().enabled = true;
				gc = GameObject.Find ("gh/kolo1");
				gc.GetComponent<SpriteRenderer> ().enabled = true;
				gc = GameObject.Find ("gh/kolo2");
				gc.GetComponent<SpriteRenderer> ().enabled = true;
			}
		}
		GameObject g = GameObject.Find ("Canvas/ghost_info/warn2");
		if (g != null) {
			if (_dane.ghost_car_replay)
				g.GetComponent<Text> ().text = "ON";
			else
				g.GetComponent<Text> ().text = "OFF";
		}
	
		g = GameObject.Find ("Canvas/ghost_info/warn3");
		if (g != null) {
			if (_dane.ghost_car_replay_no_limits) {
				g.GetComponent<Text> ().enabled = false;
			} else {
				g.GetComponent<Text> ().enabled = true;
			}
		}
	
		g = GameObject.Find ("Canvas/ghost_info");
		if (g != null) {
			g.transform.localPosition = new Vector3 (77, 24, 0);
		}
	}
	
	/// <summary>
	/// Uses x &lt; -200 as the closed test: a closed menu at x = -400 opens to -78. Closing the
	/// menu also sends the ghost info panel off-screen.
	/// </summary>
	public void show_slide_menu ()
	{
		GameObject gm = GameObject.Find ("Canvas/slide_menu");
		if (gm.transform.localPosition.x < -200) {
			if (gm != null) {
				gm.transform.localPosition = new Vector3 (-78, 22, 0);
			}
		} else {
			if (gm != null) {
				gm.transform.localPosition = new Vector3 (-400, 20, 0);
			}
			
			gm = GameObject.Find ("Canvas/ghost_info");
			if (gm != null) {
				gm.transform.localPosition = new Vector3 (-400, 24, 0);
			}
		}
	}
	
	public void hide_ghost_info ()
	{
		GameObject gm = GameObject.Find ("Canvas/ghost_info");
		if (gm != null) {
			gm.transform.localPosition = new Vector3 (-900, -9, 0);
		}
	}
	
	
	/// <summary>
	/// Levels 1 to 20 each get a fixed title; any other level keeps "unknown".
	/// </summary>
	public void show_lvl_name ()
	{
		Text lvl_object = GameObject.Find ("Canvas/title_lvl").GetComponent<Text> ();
		if (lvl_object != null) {
			lvl_object.text = "unknown";
		
			if (_dane.level == 1)
				lvl_object.text = "First encounter";
			if (_dane.level == 2)
				lvl_object.text = "Hard way up";
			if (_dane.level == 3)
				lvl_object.text = "Weak construction";
			if (_dane.level == 4)
				lvl_object.text = "Two ways";
			if (_dane.level == 5)
				lvl_object.text = "Swim";
			if (_dane.level == 6)
				lvl_object.text = "Hidden ramp";
			if (_dane.level == 7)
				lvl_object.text = "Shipyard";
			if (_dane.level == 8)
				lvl_object.text = "Creepy mine";
			if (_dane.level == 9)
				lvl_object.text = "Tricky lock";
			if (_dane.level == 10)
				lvl_object.text = "Up up away";
			if (_dane.level == 11)
				lvl_object.text = "Watch your step";
			if (_dane.level == 12)
				lvl_object.text = "Bascule bridge";
			if (_dane.level == 13)
				lvl_object.text = "Help from above";
			if (_dane.level == 14)
				lvl_object.text = "Bear trap";
			if (_dane.level == 15)
				lvl_object.text = "Double jump";
			if (_dane.level == 16)
				lvl_object.text = "Just run";
			if (_dane.level == 17)
				lvl_object.text = "Slippery floor";
			if (_dane.level == 18)
				lvl_object.text = "Swing";
			if (_dane.level == 19)
				lvl_object.text = "Gravity Switch";
			if (_dane.level == 20)
				lvl_object.text = "Switch ramps";
		}
	}
	
	/// <summary>
	/// A result below 1 clamps to 1, and a result above max_level wraps to 1; for example, step +1
	/// from level 20 with max_level 20 gives 21, then 1. Replay flags are cleared before loading.
	/// </summary>
	public void change_lvl (int step)
	{
		int new_level = _dane.level + step;
		if (new_level < 1) {
			new_level = 1;
		}
		if (new_level > _dane.max_level) {
			new_level = 1;
		}
	
		_dane.level = new_level;
		_dane.replay_completed = false;
		_dane.is_replay = false;
	
		// Attempts are indexed by level minus 1. With none left and no purchase, an ad is shown
		// and the count is refilled to every_attempt_ads before the scene "lvl" plus the level
		// number, such as "lvl3", loads.
		if (_dane.attempts [new_level - 1] > 0 || _dane.no_ads_no_level_limits) {
			SceneManager.LoadScene ("lvl" + System.Convert.ToString (_dane.level));
		} else {
			_dane.watch_ads ();
			_dane.attempts [new_level - 1] = _dane.every_attempt_ads;
			SceneManager.LoadScene ("lvl" + System.Convert.ToString (_dane.level));
		}
		
	}
	
	/// <summary>
	/// Reloads the current level under the same attempts-or-purchase gate as change_lvl.
	/// </summary>
	public void reset_lvl ()
	{
		if (_dane.attempts [_dane.level - 1] > 0 || _dane.no_ads_no_level_limits) {
			SceneManager.LoadScene ("lvl" + System.Convert.ToString (_dane.level));
		} else {
			_dane.watch_ads ();
			_dane.attempts [_dane.level - 1] = _dane.every_attempt_ads;
			SceneManager.LoadScene ("lvl" + System.Convert.ToString (_dane.level));
		}
		
	}
	
	public void back_to_menu ()
	{
		// Level 0 is set before loading the menu scene.
		_dane.level = 0;
		SceneManager.LoadScene ("menu");
	}
	
	
	/// <summary>
	/// Maps the stored range to an index, steps it forward and wraps after 3, giving the cycle "n"
	/// → "d" → "m" → "a" → "n". For example, "m" gives 3, then 4, which wraps to 0, so "a" is
	/// stored. It then sets the label text and requests scores again.
	/// </summary>
	public void switch_off_score ()
	{
		if (_dane.range_highscore == "n")
			interval = 1;
		if (_dane.range_highscore == "d")
			interval = 2;
		if (_dane.range_highscore == "m")
			interval = 3;
		if (_dane.range_highscore == "a")
			interval = 0;
		
		
		Text highscores_object = GameObject.Find ("Canvas/highscore").GetComponent<Text> ();
		interval++;
		if (interval > 3) {
			interval = 0;
		}
		if (interval == 1) {
			highscores_object.enabled = true;
			_dane.highscore_text = false;
			_dane.range_highscore = "n";
			highscores_object.text = "...highscores  off";
		}
		if (interval == 2) {
			highscores_object.enabled = true;
			_dane.highscore_text = true;
			_dane.range_highscore = "d";
			highscores_object.text = "highscores all \n connecting...";
		}
		if (interval == 3) {
			highscores_object.enabled = true;
			_dane.highscore_text = true;
			_dane.range_highscore = "m";
			highscores_object.text = "highscores monthly \n connecting...";
		}
		if (interval == 0) {
			highscores_object.enabled = true;
			_dane.highscore_text = true;
			_dane.range_highscore = "a";
			highscores_object.text = "highscores daily \n connecting...";
		}
		
		Camera.main.GetComponent<HSController> ().get_score ();
	}
	
	
	
	
	public int get_side ()
	{
		return side;
	}
	
	
	/// <summary>
	/// Flips side between 1 and -1 and returns the new value; any other value is returned
	/// unchanged.
	/// </summary>
	public int change_side ()
	{
		if (side == 1) {
			side = -1;
			return side;
		}
		
		if (side == -1) {
			side = 1;
			return side;
		}
		
		return side;
	}
	
	
}
