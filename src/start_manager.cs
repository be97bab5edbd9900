/*
 * Drives the menu scene: it finds or creates the persistent game_manager, analytics and in-app
 * purchase objects, fills the menus from the shared share state and saved PlayerPrefs values, and
 * answers UI button events. Menu panels are never deactivated; change_screen moves the current
 * panel off screen and the requested one to the origin, and records its name in share.menu_type,
 * which Update reads to decide what Escape does. The vehicle carousel works the same way with the
 * kontener0 to kontener5 objects, and hide_show_payed_cars gates the go and buy buttons on the
 * purchase flags held in share. Level panels come in five groups of four (levels 1-4, 5-8, 9-12,
 * 13-16, 17-20), each group under its own level_select_menu object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Heyzap;

public class start_manager : MonoBehaviour {
	public GameObject gmanager;
	private GameObject manag;
	private Button but;
	private InputField edyt;
	private share _dane;
	private GoogleAnalyticsV4 ga;
	private RectTransform backgrnd;
	private RectTransform rate_url_gift;
	/// <summary>
	/// Counts taps on the hidden debug button; the debug panel toggles only once this reaches 5.
	/// </summary>
	private int hidden = 0;
	/// <summary>
	/// Current rate of change of the rate button's scale per second; Update flips its sign to make
	/// the button pulse.
	/// </summary>
	private float scale_dir = 0.3f;
	/// <summary>
	/// Number of selectable vehicles, matching the kontener0 to kontener5 objects and the names in
	/// change_vehicle_screen.
	/// </summary>
	private int max_cars_count = 6;
	public GameObject go;
	public GameObject buy;
	public GameObject rate;
	private GameObject show_text_name_car;
	/// <summary>
	/// Colour used for stars not yet earned in get_best_scores.
	/// </summary>
	private Color star_dark = new Color (0.3f, 0.3f, 0.3f, 1);

	/// <summary>
	/// Startup order matters: share must be fetched before anything reads attempts, player_name or
	/// menu_type, and the panels must be found before change_screen runs at the end.
	/// </summary>
	void Start() {
		// The manager is looked up by name first so that a copy kept from an earlier scene is
		// reused instead of duplicated.
		if ((manag = GameObject.Find("game_manager")) == null) {
			manag = (GameObject)Instantiate (gmanager);
			manag.name = "game_manager";
			manag.transform.SetAsFirstSibling();
		}
		_dane = manag.GetComponent<share> ();

		// manag is reused as a scratch variable; the share reference has already been taken from
		// the game manager.
		manag = GameObject.Find ("GAv4");
		if (manag == null) {
			manag = Instantiate (Resources.Load ("GAv4")) as GameObject;
			manag.name = "GAv4";
		}
		ga = manag.GetComponent<GoogleAnalyticsV4> ();

		manag = GameObject.Find ("OpenIABEventManager");
		if (manag == null) {
			manag = Instantiate (Resources.Load ("OpenIABEventManager")) as GameObject;
			manag.name = "OpenIABEventManager";
		}



		// Any level with no attempts left is refilled to share.every_attempt_ads each time the
		// menu scene starts.
		for(int id=0;id<_dane.attempts.Length;id++) {
			if (_dane.attempts [id] <= 0) {
				_dane.attempts [id] = _dane.every_attempt_ads;
			}
		}

		// An empty default makes get_set_string_save a pure read; a missing or empty saved name
		// falls back to the default player name.
		_dane.player_name = get_set_string_save ("player_name", string.Empty);
		if(_dane.player_name==string.Empty) {
			_dane.player_name = "gal";
		}

		edyt = GameObject.Find ("Canvas/main_menu/InputField").GetComponent<InputField> ();
		edyt.text = _dane.player_name;
		backgrnd = GameObject.Find ("Canvas/background").GetComponent<RectTransform>();
		GameObject.Find ("Canvas/main_menu/phone").GetComponent<Text>().text = SystemInfo.deviceModel;
		GameObject.Find ("Canvas/main_menu/ver").GetComponent<Text> ().text = _dane.show_ver();
		show_text_name_car = GameObject.Find ("Canvas/vehicle_select_menu/car_name_and_pos");

		// Clears any replay data left from the previous level so it does not carry into the next
		// one.
		if (_dane != null) {
			_dane.build_replay = string.Empty;
			_dane.last_replay = string.Empty;
			_dane.replay_completed = false;
		}


		_dane.muscle_car=true;

		rate_url_gift = GameObject.Find ("Canvas/main_menu/rate").GetComponent<RectTransform> ();

		HZBannerAd.Hide();

		// Only the first four level pages get purchase buttons wired here; level_select_menu5 has
		// none.
		Button butt1 = GameObject.Find ("Canvas/level_select_menu/NoAds_button").GetComponent<Button> ();
		butt1.onClick.AddListener (() => {
			buy_product("no_ads_no_level_limits");
		});


		butt1 = GameObject.Find ("Canvas/level_select_menu2/NoAds_button").GetComponent<Button> ();
		butt1.onClick.AddListener (() => {
			buy_product("no_ads_no_level_limits");
		});

		butt1 = GameObject.Find ("Canvas/level_select_menu3/NoAds_button").GetComponent<Button> ();
		butt1.onClick.AddListener (() => {
			buy_product("no_ads_no_level_limits");
		});

		butt1 = GameObject.Find ("Canvas/level_select_menu4/NoAds_button").GetComponent<Button> ();
		butt1.onClick.AddListener (() => {
			buy_product("no_ads_no_level_limits");
		});


		butt1 = GameObject.Find ("Canvas/level_select_menu/ghostcar_button").GetComponent<Button> ();
		butt1.onClick.AddListener (() => {
			buy_product("ghost_car_replay_no_limits");
		});

		butt1 = GameObject.Find ("Canvas/level_select_menu2/ghostcar_button").GetComponent<Button> ();
		butt1.onClick.AddListener (() => {
			buy_product("ghost_car_replay_no_limits");
		});

		butt1 = GameObject.Find ("Canvas/level_select_menu3/ghostcar_button").GetComponent<Button> ();
		butt1.onClick.AddListener (() => {
			buy_product("ghost_car_replay_no_limits");
		});

		butt1 = GameObject.Find ("Canvas/level_select_menu4/ghostcar_button").GetComponent<Button> ();
		butt1.onClick.AddListener (() => {
			buy_product("ghost_car_replay_no_limits");
		});

		Camera.main.GetComponent<HSController> ().get_all_play ();
		hide_payed_buttons ();

		// Reopens the panel that was active before the scene loaded. menu_type is set to main_menu
		// first so change_screen hides the main menu, which is on screen at start, and then shows
		// the saved panel.
		string last_menu = _dane.menu_type;
		_dane.menu_type = "main_menu";
		if (last_menu != _dane.menu_type) {
			change_screen (last_menu);
		}
	}

	/// <summary>
	/// Logs the purchase attempt, starts the purchase through share, then refreshes the vehicle
	/// panel for the vehicle currently shown so its go and buy buttons reflect share's flags at
	/// that moment.
	/// </summary>
	public void buy_product (string sku) {
		ga.LogEvent ("inapp", "main_menu", sku, 1);
		_dane.purchase_product (sku);
		hide_show_payed_cars (_dane.vehicle_pos_menu);
	}

	/// <summary>
	/// The rate button grows at 0.3 per second until its x scale passes 0.55, then shrinks until it
	/// drops below 0.45; each half of the pulse takes about a third of a second.
	/// </summary>
	void Update () {
		if (scale_dir > 0)
		{
			rate_url_gift.localScale=new Vector3(rate_url_gift.localScale.x+Time.deltaTime*scale_dir,rate_url_gift.localScale.y+Time.deltaTime*scale_dir,1);

			if (rate_url_gift.localScale.x > 0.55f)
			{
				scale_dir = -0.3f;
			}
		}
		else
		{
			rate_url_gift.localScale=new Vector3(rate_url_gift.localScale.x+Time.deltaTime*scale_dir,rate_url_gift.localScale.y+Time.deltaTime*scale_dir,1);

			if (rate_url_gift.localScale.x < 0.45f)
			{
				scale_dir = 0.3f;
			}
		}


		// The background turns a fixed 0.3 degrees per frame, so its speed follows the frame rate.
		backgrnd.Rotate (new Vector3 (0, 0, -0.3f));

  // Escape steps back one level: any level page goes to vehicle select, vehicle select goes to the
  // main menu, and the main menu ends the analytics session and quits.
  if (Input.GetKeyUp (KeyCode.Escape)) {

			if (_dane.menu_type == "level_select_menu" || _dane.menu_type == "level_select_menu2" || _dane.menu_type == "level_select_menu3" || _dane.menu_type == "level_select_menu4" || _dane.menu_type == "level_select_menu5") {
				change_screen ("vehicle_select_menu");
			} else if (_dane.menu_type == "vehicle_select_menu") {
				change_screen ("main_menu");
			} else if (_dane.menu_type == "main_menu") {
				ga.StopSession ();
				Application.Quit ();
			}
		}
	}

	IEnumerator just_exit () {
		yield return new WaitForSeconds(3);
	}

	/// <summary>
	/// Hides the ghost car and no-ads buttons on the four level pages once share reports the
	/// matching product as owned; missing buttons are skipped.
	/// </summary>
	public void hide_payed_buttons() {
		GameObject button = null;
		if (_dane.ghost_car_replay_no_limits) {
			button = GameObject.Find ("Canvas/level_select_menu/ghostcar_button");
			if (button != null) {
				button.SetActive (false);
			}

			button = GameObject.Find ("Canvas/level_select_menu2/ghostcar_button");
			if (button != null) {
				button.SetActive (false);
			}

			button = GameObject.Find ("Canvas/level_select_menu3/ghostcar_button");
			if (button != null) {
				button.SetActive (false);
			}

			button = GameObject.Find ("Canvas/level_select_menu4/ghostcar_button");
			if (button != null) {
				button.SetActive (false);
			}
		}

		if (_dane.no_ads_no_level_limits) {
			button = GameObject.Find ("Canvas/level_select_menu/NoAds_button");
			if (button != null) {
				button.SetActive (false);
			}

			button = GameObject.Find ("Canvas/level_select_menu2/NoAds_button");
			if (button != null) {
				button.SetActive (false);
			}

			button = GameObject.Find ("Canvas/level_select_menu3/NoAds_button");
			if (button != null) {
				button.SetActive (false);
			}

			button = GameObject.Find ("Canvas/level_select_menu4/NoAds_button");
			if (button != null) {
				button.SetActive (false);
			}
		}
	}

	/// <summary>
	/// From the fifth tap on, every tap toggles the debug panel: at x 0 it shows the player id, at
	/// x -400 it is off screen together with nag_update.
	/// </summary>
	public void hidden2_button() 
	{
		hidden++;
		if (hidden >= 5) {
			GameObject g=GameObject.Find ("Canvas/main_menu/screen/");
			if (g.transform.localPosition.x != 0) {
				g.transform.localPosition = Vector3.zero;
				g=GameObject.Find ("Canvas/main_menu/screen/debug");
				g.GetComponent<Text>().text = "Player id: " + _dane.uniq_id;
			}
			else {
				g.transform.localPosition = new Vector3 (-400, 0, 0);
				GameObject.Find ("Canvas/main_menu/nag_update").GetComponent<RectTransform>().localPosition = new Vector3 (-400, -8.4f, 0);
			}
		}
	}

	public void hidden_button_unlock () {
	}



	/// <summary>
	/// Refreshes every level panel for the vehicle shown in the carousel. Saved keys combine level
	/// and vehicle index, so level 3 with vehicle 1 reads "best_3_1" for the time and "posit_3_1"
	/// for the position. A missing time reads as 0 and a missing position shows "---".
	/// </summary>
	public void get_best_scores()
	{
		GameObject best_time_obj = null;
		GameObject posit = null;
		GameObject star_obj = null;
		string ret = string.Empty;
		string pk = string.Empty;



		for(int i=1;i<=_dane.max_level;i++) {
			pk = "best_" + i.ToString () + "_" + _dane.vehicle_pos_menu.ToString ();
			float time = get_set_float_save(pk, 0);

			// Only the position text is null-checked; the best_time and star objects must exist
			// for every level up to share.max_level.
			if (i >= 1 && i <= 4) {
				best_time_obj = GameObject.Find ("Canvas/level_select_menu/panel_lvl"+i.ToString()+"/best_time");
				best_time_obj.GetComponent<Text> ().text = "Best: " + time.ToString ("F2");

				posit = GameObject.Find ("Canvas/level_select_menu/panel_lvl"+i.ToString()+"/posit");
				pk = "posit_" + i.ToString () + "_" + _dane.vehicle_pos_menu.ToString ();
				ret = _dane.get_set_string_save(pk, string.Empty);
				if (ret != string.Empty) {
					if (posit != null) {
						posit.GetComponent<Text> ().text = "position: " + ret;
					}
				} else {
					if (posit != null) {
						posit.GetComponent<Text> ().text = "position: ---";
					}
				}

				star_obj = GameObject.Find ("Canvas/level_select_menu/panel_lvl" + i.ToString () + "/star1");
				// Each of the three stars is lit when share.star_check accepts the best time for
				// that star number and level, and darkened otherwise.
				if (_dane.star_check(1, i, time) == true) {
					star_obj.GetComponent<Image>().color = new Color32 (255, 255, 225, 255);
				} else {
					star_obj.GetComponent<Image>().color = star_dark;
				}
				star_obj = GameObject.Find ("Canvas/level_select_menu/panel_lvl" + i.ToString () + "/star2");
				if (_dane.star_check(2, i, time) == true) {
					star_obj.GetComponent<Image>().color = new Color32 (255, 255, 225, 255);
				} else {
					star_obj.GetComponent<Image>().color = star_dark;
				}
				star_obj = GameObject.Find ("Canvas/level_select_menu/panel_lvl" + i.ToString () + "/star3");
				if (_dane.star_check(3, i, time) == true) {
					star_obj.GetComponent<Image>().color = new Color32 (255, 255, 225, 255);
				} else {
					star_obj.GetComponent<Image>().color = star_dark;
				}
			}

			if (i >= 5 && i <= 8) {
				best_time_obj = GameObject.Find ("Canvas/level_select_menu2/panel_lvl"+i.ToString()+"/best_time");
				// pk still holds the "best_" key here because it is only replaced with the
				// "posit_" key on the following lines, so this reads the same value as time.
				best_time_obj.GetComponent<Text> ().text = "Best: " + get_set_float_save(pk, 0).ToString ("F2");

				posit = GameObject.Find ("Canvas/level_select_menu2/panel_lvl"+i.ToString()+"/posit");
				pk = "posit_" + i.ToString () + "_" + _dane.vehicle_pos_menu.ToString ();
				ret = _dane.get_set_string_save(pk, string.Empty);
				if (ret != string.Empty) {
					if (posit != null) {
						posit.GetComponent<Text> ().text = "position: " + ret;
					}
				} else {
					if (posit != null) {
						posit.GetComponent<Text> ().text = "position: ---";
					}
				}

				star_obj = GameObject.Find ("Canvas/level_select_menu2/panel_lvl" + i.ToString () + "/star1");
				if (_dane.star_check(1, i, time) == true) {
					star_obj.GetComponent<Image>().color = new Color32 (255, 255, 225, 255);
				} else {
					star_obj.GetComponent<Image>().color = star_dark;
				}
				star_obj = GameObject.Find ("Canvas/level_select_menu2/panel_lvl" + i.ToString () + "/star2");
				if (_dane.star_check(2, i, time) == true) {
					star_obj.GetComponent<Image>().color = new Color32 (255, 255, 225, 255);
				} else {
					star_obj.GetComponent<Image>().color = star_dark;
				}
				star_obj = GameObject.Find ("Canvas/level_select_menu2/panel_lvl" + i.ToString () + "/star3");
				if (_dane.star_check(3, i, time) == true) {
					star_obj.GetComponent<Image>().color = new Color32 (255, 255, 225, 255);
				} else {
					star_obj.GetComponent<Image>().color = star_dark;
				}
			}


			if (i >= 9 && i <= 12) {
				best_time_obj = GameObject.Find ("Canvas/level_select_menu3/panel_lvl"+i.ToString()+"/best_time");
				best_time_obj.GetComponent<Text> ().text = "Best: " + get_set_float_save(pk, 0).ToString ("F2");

				posit = GameObject.Find ("Canvas/level_select_menu3/panel_lvl"+i.ToString()+"/posit");
				pk = "posit_" + i.ToString () + "_" + _dane.vehicle_pos_menu.ToString ();
				ret = _dane.get_set_string_save(pk, string.Empty);
				if (ret != string.Empty) {
					if (posit != null) {
						posit.GetComponent<Text> ().text = "position: " + ret;
					}
				} else {
					if (posit != null) {
						posit.GetComponent<Text> ().text = "position: ---";
					}
				}

				star_obj = GameObject.Find ("Canvas/level_select_menu3/panel_lvl" + i.ToString () + "/star1");
				if (_dane.star_check(1, i, time) == true) {
					star_obj.GetComponent<Image>().color = new Color32 (255, 255, 225, 255);
				} else {
					star_obj.GetComponent<Image>().color = star_dark;
				}
				star_obj = GameObject.Find ("Canvas/level_select_menu3/panel_lvl" + i.ToString () + "/star2");
				if (_dane.star_check(2, i, time) == true) {
					star_obj.GetComponent<Image>().color = new Color32 (255, 255, 225, 255);
				} else {
					star_obj.GetComponent<Image>().color = star_dark;
				}
				star_obj = GameObject.Find ("Canvas/level_select_menu3/panel_lvl" + i.ToString () + "/star3");
				if (_dane.star_check(3, i, time) == true) {
					star_obj.GetComponent<Image>().color = new Color32 (255, 255, 225, 255);
				} else {
					star_obj.GetComponent<Image>().color = star_dark;
				}
			}

			if (i >= 13 && i <= 16) {
				best_time_obj = GameObject.Find ("Canvas/level_select_menu4/panel_lvl"+i.ToString()+"/best_time");
				best_time_obj.GetComponent<Text> ().text = "Best: " + get_set_float_save(pk, 0).ToString ("F2");

				posit = GameObject.Find ("Canvas/level_select_menu4/panel_lvl"+i.ToString()+"/posit");
				pk = "posit_" + i.ToString () + "_" + _dane.vehicle_pos_menu.ToString ();
				ret = _dane.get_set_string_save(pk, string.Empty);
				if (ret != string.Empty) {
					if (posit != null) {
						posit.GetComponent<Text> ().text = "position: " + ret;
					}
				} else {
					if (posit != null) {
						posit.GetComponent<Text> ().text = "position: ---";
					}
				}

				star_obj = GameObject.Find ("Canvas/level_select_menu4/panel_lvl" + i.ToString () + "/star1");
				if (_dane.star_check(1, i, time) == true) {
					star_obj.GetComponent<Image>().color = new Color32 (255, 255, 225, 255);
				} else {
					star_obj.GetComponent<Image>().color = star_dark;
				}
				star_obj = GameObject.Find ("Canvas/level_select_menu4/panel_lvl" + i.ToString () + "/star2");
				if (_dane.star_check(2, i, time) == true) {
					star_obj.GetComponent<Image>().color = new Color32 (255, 255, 225, 255);
				} else {
					star_obj.GetComponent<Image>().color = star_dark;
				}
				star_obj = GameObject.Find ("Canvas/level_select_menu4/panel_lvl" + i.ToString () + "/star3");
				if (_dane.star_check(3, i, time) == true) {
					star_obj.GetComponent<Image>().color = new Color32 (255, 255, 225, 255);
				} else {
					star_obj.GetComponent<Image>().color = star_dark;
				}
			}

			if (i >= 17 && i <= 20) {
				best_time_obj = GameObject.Find ("Canvas/level_select_menu5/panel_lvl"+i.ToString()+"/best_time");
				best_time_obj.GetComponent<Text> ().text = "Best: " + get_set_float_save(pk, 0).ToString ("F2");

				posit = GameObject.Find ("Canvas/level_select_menu5/panel_lvl"+i.ToString()+"/posit");
				pk = "posit_" + i.ToString () + "_" + _dane.vehicle_pos_menu.ToString ();
				ret = _dane.get_set_string_save(pk, string.Empty);
				if (ret != string.Empty) {
					if (posit != null) {
						posit.GetComponent<Text> ().text = "position: " + ret;
					}
				} else {
					if (posit != null) {
						posit.GetComponent<Text> ().text = "position: ---";
					}
				}

				star_obj = GameObject.Find ("Canvas/level_select_menu5/panel_lvl" + i.ToString () + "/star1");
				if (_dane.star_check(1, i, time) == true) {
					star_obj.GetComponent<Image>().color = new Color32 (255, 255, 225, 255);
				} else {
					star_obj.GetComponent<Image>().color = star_dark;
				}
				star_obj = GameObject.Find ("Canvas/level_select_menu5/panel_lvl" + i.ToString () + "/star2");
				if (_dane.star_check(2, i, time) == true) {
					star_obj.GetComponent<Image>().color = new Color32 (255, 255, 225, 255);
				} else {
					star_obj.GetComponent<Image>().color = star_dark;
				}
				star_obj = GameObject.Find ("Canvas/level_select_menu5/panel_lvl" + i.ToString () + "/star3");
				if (_dane.star_check(3, i, time) == true) {
					star_obj.GetComponent<Image>().color = new Color32 (255, 255, 225, 255);
				} else {
					star_obj.GetComponent<Image>().color = star_dark;
				}
			}
		}
	}

	/// <summary>
	/// Acts as a setter and getter at once. A non-empty value is saved first; then any saved value
	/// is returned, else the argument. Passing an empty string therefore only reads, and an empty
	/// string can never be stored through this method.
	/// </summary>
	public string get_set_string_save(string key, string value) {
		
		if(value!=string.Empty) {
			PlayerPrefs.SetString (key, value);
		}

		if(PlayerPrefs.HasKey(key)) {
			value = PlayerPrefs.GetString (key);
		}

		return value;
	}

	/// <summary>
	/// Same pattern for floats, with 0 as the read-only marker: get_set_float_save("best_3_1", 0)
	/// returns the saved time or 0. A zero can never be saved through it.
	/// </summary>
	public float get_set_float_save(string key, float value) {

		if(value!=0) {
			PlayerPrefs.SetFloat (key, value);
		}

		if(PlayerPrefs.HasKey(key)) {
			value = PlayerPrefs.GetFloat (key);
		}

		return value;
	}



	/// <summary>
	/// Toggles the game manager's audio mute together with share.music; does nothing when the game
	/// manager object is not present.
	/// </summary>
	public void switch_music() {
		if (GameObject.Find ("game_manager") != null) {
			if (_dane.music) {
				GameObject.Find ("game_manager").GetComponent<AudioSource> ().mute = true;
				_dane.music = false;
			} else {
				GameObject.Find ("game_manager").GetComponent<AudioSource> ().mute = false;
				_dane.music = true;
			}
		}
	}

	/// <summary>
	/// Applies the name when editing ends: an empty field becomes the default name and longer input
	/// is cut to 10 characters, so a 14-character name loses its last 4. The result is written back
	/// to the field, share and PlayerPrefs.
	/// </summary>
	public void end_line_name() {
		string _ptag = GameObject.Find ("Canvas/main_menu/InputField").GetComponent<InputField> ().text;
		if (_ptag == string.Empty) {
			_ptag = "gal";
		}

		if (_ptag.Length > 10) {
			_ptag = _ptag.Remove (10, _ptag.Length - 10);
		}

		GameObject.Find ("Canvas/main_menu/InputField").GetComponent<InputField> ().text = _ptag;

		_dane.player_name = _ptag;

		get_set_string_save ("player_name", _dane.player_name);
	}

	/// <summary>
	/// Runs on each edit, trimming surrounding spaces and URL-escaping the text so the field holds
	/// only escaped characters.
	/// </summary>
	public void change_name() {
		string temp = GameObject.Find ("Canvas/main_menu/InputField").GetComponent<InputField> ().text;
		temp = temp.Trim ();
		temp = WWW.EscapeURL (temp);
		GameObject.Find ("Canvas/main_menu/InputField").GetComponent<InputField> ().text = temp;
	}

	/// <summary>
	/// Logs the link click to analytics before leaving the app.
	/// </summary>
	public void face_url() {
		ga.LogEvent ("url", "main_menu", "facebook", 1);
		Application.OpenURL ("https://www.facebook.com/VehiclePlatformChallenge/");
	}


	public void rate_url() {
		ga.LogEvent ("url", "main_menu", "google play rate", 1);
		Application.OpenURL ("market://details?id=com.GalviTia.VPC");
	}

	/// <summary>
	/// Maps a level number to its page and panel, so level 6 uses level_select_menu2/panel_lvl6 and
	/// attempts[5]. The level button is enabled only with at least one attempt left; levels outside
	/// 1 to 20 change nothing.
	/// </summary>
	public void lock_unlock_buttons(int lvl) {
		if (lvl >= 1 && lvl <= 4) {
			GameObject g=GameObject.Find ("Canvas/level_select_menu/panel_lvl"+lvl.ToString()+"/lvl_button");
			if (_dane.attempts [lvl-1] >= 1) {
				g.GetComponent<Button> ().interactable = true;
			}
			else {
				g.GetComponent<Button> ().interactable = false;
			}

			g=GameObject.Find ("Canvas/level_select_menu/panel_lvl"+lvl.ToString()+"/counter");
			g.GetComponent<Text> ().text = "Attempts: " + _dane.attempts [lvl-1];
		}

		if (lvl >= 5 && lvl <= 8) {
			GameObject g=GameObject.Find ("Canvas/level_select_menu2/panel_lvl"+lvl.ToString()+"/lvl_button");
			if (_dane.attempts [lvl-1] >= 1) {
				g.GetComponent<Button> ().interactable = true;
			}
			else {
				g.GetComponent<Button> ().interactable = false;
			}

			g=GameObject.Find ("Canvas/level_select_menu2/panel_lvl"+lvl.ToString()+"/counter");
			g.GetComponent<Text> ().text = "Attempts: " + _dane.attempts [lvl-1];
		}

		if (lvl >= 9 && lvl <= 12) {
			GameObject g=GameObject.Find ("Canvas/level_select_menu3/panel_lvl"+lvl.ToString()+"/lvl_button");
			if (_dane.attempts [lvl-1] >= 1) {
				g.GetComponent<Button> ().interactable = true;
			}
			else {
				g.GetComponent<Button> ().interactable = false;
			}

			g=GameObject.Find ("Canvas/level_select_menu3/panel_lvl"+lvl.ToString()+"/counter");
			g.GetComponent<Text> ().text = "Attempts: " + _dane.attempts [lvl-1];
		}

		if (lvl >= 13 && lvl <= 16) {
			GameObject g=GameObject.Find ("Canvas/level_select_menu4/panel_lvl"+lvl.ToString()+"/lvl_button");
			if (_dane.attempts [lvl-1] >= 1) {
				g.GetComponent<Button> ().interactable = true;
			}
			else {
				g.GetComponent<Button> ().interactable = false;
			}

			g=GameObject.Find ("Canvas/level_select_menu4/panel_lvl"+lvl.ToString()+"/counter");
			g.GetComponent<Text> ().text = "Attempts: " + _dane.attempts [lvl-1];
		}

		if (lvl >= 17 && lvl <= 20) {
			GameObject g=GameObject.Find ("Canvas/level_select_menu5/panel_lvl"+lvl.ToString()+"/lvl_button");
			if (_dane.attempts [lvl-1] >= 1) {
				g.GetComponent<Button> ().interactable = true;
			}
			else {
				g.GetComponent<Button> ().interactable = false;
			}

			g=GameObject.Find ("Canvas/level_select_menu5/panel_lvl"+lvl.ToString()+"/counter");
			g.GetComponent<Text> ().text = "Attempts: " + _dane.attempts [lvl-1];
		}
	}

	/// <summary>
	/// A name that is empty or one to three spaces is reset to the default and the method returns
	/// without loading, so the level button has to be pressed again.
	/// </summary>
	public void load_scene(int lvl) {
		if (_dane.player_name == string.Empty || _dane.player_name == " " || _dane.player_name == "  " || _dane.player_name == "   ") {
			GameObject.Find ("Canvas/main_menu/InputField").GetComponent<InputField> ().text = "gal";
			_dane.player_name = GameObject.Find ("Canvas/main_menu/InputField").GetComponent<InputField> ().text;
			return;
		}

		_dane.level = lvl;
		// Saves the current page name through share so first_lvl_scr can reopen the same level
		// page when the player comes back.
		_dane.get_set_string_save ("menu_panel", _dane.menu_type);
		load_lvl();
	}

	/// <summary>
	/// The scene name is built from the level number, so level 7 loads scene "lvl7".
	/// </summary>
	public void load_lvl() {
		SceneManager.LoadScene ("lvl" + _dane.level.ToString());
	}

	public void load_menu() {
		SceneManager.LoadScene ("menu");
	}

	/// <summary>
	/// Panels are moved instead of deactivated, which keeps them findable by GameObject.Find, as it
	/// only finds active objects.
	/// </summary>
	public void show_menu(string n_menu) {
		GameObject g = GameObject.Find (n_menu);
		g.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0.0f, 0.0f, 0.0f);
		_dane.menu_type = n_menu;
	}

	public void hide_menu(string n_menu) {
		GameObject g = GameObject.Find (n_menu);
		g.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (-300.0f, 300.0f, 0.0f);
	}

	/// <summary>
	/// Opens the level page saved by load_scene, or the first page when none has been saved.
	/// </summary>
	public void first_lvl_scr() {
		string n_menu = "level_select_menu";
		if (_dane.get_set_string_save ("menu_panel", string.Empty) != string.Empty) {
			n_menu = _dane.get_set_string_save ("menu_panel", string.Empty);
		}
		change_screen (n_menu);
	}

	/// <summary>
	/// Attempts below zero are clamped to zero before each level's button and counter are
	/// refreshed. The old panel is hidden before show_menu overwrites share.menu_type, and entering
	/// vehicle select redraws the current vehicle with an offset of 0.
	/// </summary>
	public void change_screen(string type) {
		
		ga.LogScreen (type);

		for(int i=1;i<=_dane.attempts.Length; i++) {
			if(_dane.attempts[i-1]<=0) {
				_dane.attempts[i-1]=0;
			}

			lock_unlock_buttons (i);
		}

		hide_menu (_dane.menu_type);

		if (type == "vehicle_select_menu") {
			change_vehicle_screen (0);
		}

		show_menu (type);
		get_best_scores ();
		hide_payed_buttons ();
	}

	/// <summary>
	/// Both buttons are first reset to their default places: rate off screen and buy visible.
	/// Vehicle 0 is always playable; 1 to 4 are playable only when share owns them, otherwise buy
	/// is shown. Vehicle 5 is playable and moves rate into buy's place, pushing buy off screen.
	/// Other values change only the positions.
	/// </summary>
	public void hide_show_payed_cars(int car) {
		rate.GetComponent<RectTransform> ().localPosition = new Vector3 (-450.0f, 12f, 0.0f);
		buy.GetComponent<RectTransform> ().localPosition = new Vector3 (98.0f, -10.0f, 0.0f);

		if (car == 0) {
			go.GetComponent<Button> ().interactable = true;
			buy.SetActive (false);
		}
		else if (car == 1) {
			if (_dane.pickup_car) {
				go.GetComponent<Button> ().interactable = true;
				buy.SetActive (false);
			} else {
				go.GetComponent<Button> ().interactable = false;
				buy.SetActive (true);
			}
		}
		else if (car == 2) {
			if (_dane.buggy_car) {
				go.GetComponent<Button> ().interactable = true;
				buy.SetActive (false);
			} else {
				go.GetComponent<Button> ().interactable = false;
				buy.SetActive (true);
			}
		}
		else if (car == 3) {
			if (_dane.hummer_car) {
				go.GetComponent<Button> ().interactable = true;
				buy.SetActive (false);
			} else {
				go.GetComponent<Button> ().interactable = false;
				buy.SetActive (true);
			}
		}
		else if (car == 4) {
			if (_dane.sporty_car) {
				go.GetComponent<Button> ().interactable = true;
				buy.SetActive (false);
			} else {
				go.GetComponent<Button> ().interactable = false;
				buy.SetActive (true);
			}
		}
		else if (car == 5) {
			rate.GetComponent<RectTransform> ().localPosition = new Vector3 (97, 12, 0);
			go.GetComponent<Button> ().interactable = true;
			buy.GetComponent<RectTransform> ().localPosition = new Vector3 (-450.0f, -10.0f, 0.0f);
		}
	}

	/// <summary>
	/// Maps the shown vehicle to its product id; vehicles 0 and 5 have no product and nothing
	/// happens.
	/// </summary>
	public void buy_this_car() {
		if (_dane.vehicle_pos_menu == 1) {
			buy_product ("pickup");
		}
		if (_dane.vehicle_pos_menu == 2) {
			buy_product ("buggy");
		}
		if (_dane.vehicle_pos_menu == 3) {
			buy_product ("hummer");
		}
		if (_dane.vehicle_pos_menu == 4) {
			buy_product ("sporty");
		}
	}

	/// <summary>
	/// Moves the given vehicle's container off screen; values outside 0 to 5 do nothing.
	/// </summary>
	public void hide_cars(int car) {
		if (car == 0) {
			GameObject g = GameObject.Find("vehicle_select_menu/kontener0");
			g.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (-250, 0, 0);
		}
		else if (car == 1) {
			GameObject g = GameObject.Find("vehicle_select_menu/kontener1");
			g.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (-250, 0, 0);
		}
		else if (car == 2) {
			GameObject g = GameObject.Find("vehicle_select_menu/kontener2");
			g.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (-250, 0, 0);
		}
		else if (car == 3) {
			GameObject g = GameObject.Find("vehicle_select_menu/kontener3");
			g.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (-250, 0, 0);
		}
		else if (car == 4) {
			GameObject g = GameObject.Find("vehicle_select_menu/kontener4");
			g.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (-250, 0, 0);
		}
		else if (car == 5) {
			GameObject g = GameObject.Find("vehicle_select_menu/kontener5");
			g.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (-250, 0, 0);
		}
	}

	/// <summary>
	/// pos is an offset from the current vehicle, not an index. With vehicle 2 shown and pos -1,
	/// newpos is 1, the label reads "Pickup (2/6)", kontener1 moves in and kontener2 moves out.
	/// Offsets that leave the range 0 to 5 are ignored.
	/// </summary>
	public void change_vehicle_screen(int pos) {
		int newpos = _dane.vehicle_pos_menu + pos;

		if (newpos < 0) {
			return;
		}

		if (newpos > max_cars_count-1) {
			return;
		}

		string to_show = string.Empty;
		if (newpos == 0) {
			to_show = "Monster";
		}

		if (newpos == 1) {
			to_show = "Pickup";
		}

		if (newpos == 2) {
			to_show = "Buggy";
		}

		if (newpos == 3) {
			to_show = "Hummer";
		}

		if (newpos == 4) {
			to_show = "Sporty";
		}

		if (newpos == 5) {
			to_show = "Muscle";
		}

		show_text_name_car.GetComponent<Text> ().text = to_show+" ("+(newpos+1).ToString()+"/"+max_cars_count+")";

		if (newpos == 0) {
			GameObject g = GameObject.Find ("vehicle_select_menu/kontener0");
			g.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, 0, 0);
		}
		else if (newpos == 1) {
			GameObject g = GameObject.Find ("vehicle_select_menu/kontener1");
			g.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, 0, 0);
		}
		else if (newpos == 2) {
			GameObject g = GameObject.Find ("vehicle_select_menu/kontener2");
			g.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, 0, 0);
		}
		else if (newpos == 3) {
			GameObject g = GameObject.Find ("vehicle_select_menu/kontener3");
			g.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, 0, 0);
		}
		else if (newpos == 4) {
			GameObject g = GameObject.Find ("vehicle_select_menu/kontener4");
			g.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, 0, 0);
		}
		else if (newpos == 5) {
			GameObject g = GameObject.Find ("vehicle_select_menu/kontener5");
			g.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, 0, 0);
		}

		// With an offset of 0 the current container was just moved in, so it is hidden only when
		// the vehicle actually changed.
		if (newpos != _dane.vehicle_pos_menu) {
			hide_cars (_dane.vehicle_pos_menu);
		}
		_dane.vehicle_pos_menu = newpos;
		hide_show_payed_cars(_dane.vehicle_pos_menu);
	}

}
