/*
 * The engine's part that Unity's scene and prefab files play: the prefabs that the scripts load and
 * the scenes menu and lvl1..lvl20, with just the objects that the scripts find or bind, built in code
 * on the stand-in engine. Buttons that the game wires in its scenes are wired here the same way.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Scenes
{
	/// <summary>
	/// Colour of unlit stars; Program.stars compares only its blue channel.
	/// </summary>
	public static readonly Color dark = new Color (0.3f, 0.3f, 0.3f, 1);

	// Registers the prefabs and scenes; the scenes' HSController asks the highscore server at url.
	public static void register (string highscore_url)
	{
		// Prefabs are stored under their names for Resources.Load; game_manager carries share and
		// an AudioSource.
		prefab ("game_manager", typeof(share), typeof(AudioSource));
		prefab ("GAv4", typeof(GoogleAnalyticsV4));
		prefab ("OpenIABEventManager", typeof(OnePF.OpenIABEventManager));
		// Six car prefabs CAR_0 to CAR_5, and six ghost prefabs g_0 to g_5, each ghost with a
		// sprite body and two sprite wheels.
		for (int i = 0; i < 6; i++) {
			car (prefab ("CAR_" + i));
			GameObject g = prefab ("g_" + i);
			foreach (string part in new[] { "ghost", "kolo1", "kolo2" }) {
				add (g, part, 0, 0, typeof(SpriteRenderer));
			}
		}
		// Each scene is stored as a builder that runs on every load, and all twenty levels share
		// one layout; the url is captured so each camera's HSController is pointed at it.
		SceneManager.add ("menu", () => menu (highscore_url));
		for (int i = 1; i <= 20; i++) {
			SceneManager.add ("lvl" + i, () => level (highscore_url));
		}
	}

	static GameObject prefab (string name, params Type[] types)
	{
		GameObject g = new GameObject (name);
		Resources.add (name, g);
		foreach (Type t in types) {
			add (g, null, 0, 0, t);
		}
		return g;
	}

	// A child at a local position with components; a null name adds the components to parent itself.
	public static GameObject add (GameObject parent, string name, float x, float y, params Type[] types)
	{
		GameObject g = parent;
		if (name != null) {
			// Every named child gets a RectTransform, so UI and world objects are built the same
			// way.
			g = new GameObject (name, typeof(RectTransform));
			if (parent != null) {
				g.transform.parent = parent.transform;
			}
			// The position is set after parenting, so it is relative to the parent.
			g.transform.localPosition = new Vector3 (x, y, 0);
		}
		foreach (Type t in types) {
			// The component type is only known at run time, so the generic AddComponent<T> is
			// built for it through reflection.
			typeof(GameObject).GetMethod ("AddComponent").MakeGenericMethod (t).Invoke (g, null);
		}
		return g;
	}

	static T add<T> (GameObject parent, string name) where T : Component, new()
	{
		return add (parent, name, 0, 0).AddComponent<T> ();
	}

	static Button button (GameObject parent, string name, float x, float y, Action click)
	{
		Button b = add (parent, name, x, y).AddComponent<Button> ();
		// A null click gives a button with no listeners, which does nothing when clicked.
		if (click != null) {
			b.onClick.AddListener (click);
		}
		return b;
	}

	static void car (GameObject root)
	{
		// The prefab is stored as CAR_i before this rename, so it is loaded by its numbered key
		// while its objects are found under "CAR", for example "CAR/woz", whichever car is used.
		root.name = "CAR";
		Rigidbody2D body = add (root, "woz", 0, 0.5f, typeof(player), typeof(Rigidbody2D), typeof(Collider2D)).GetComponent<Rigidbody2D> ();
		// With the body at mass 10 and each wheel at the default 1, a hinge step with the body
		// still and one wheel at speed 11 leaves both at (0 * 10 + 11 * 1) / 11 = 1.
		body.mass = 10;
		foreach (string name in new[] { "kolo_przod", "kolo_tyl" }) {
			GameObject w = add (root, name, name == "kolo_przod" ? 0.8f : -0.8f, 0, typeof(wheel), typeof(Rigidbody2D), typeof(Collider2D), typeof(HingeJoint2D));
			w.tag = "wheel";
			w.GetComponent<HingeJoint2D> ().connectedBody = body;
		}
		add (root, "antenna1", -0.5f, 1);
		add (root, "antenna2", -0.3f, 1);
	}

	static GameObject camera (string highscore_url)
	{
		GameObject cam = add (null, "Main Camera", 0, 0, typeof(Camera), typeof(HSController));
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3 (0, 0, -10);
		// The camera carries the HSController, and both scene kinds set its url here.
		cam.GetComponent<HSController> ().url = highscore_url;
		return cam;
	}

	static void menu (string highscore_url)
	{
		camera (highscore_url);
		start_manager sm = add<start_manager> (null, "manager");
		sm.gmanager = (GameObject)Resources.Load ("game_manager");
		GameObject canvas = add (null, "Canvas", 0, 0);
		add (canvas, "background", 0, 0);

		GameObject main = add (canvas, "main_menu", 0, 0);
		InputField field = add<InputField> (main, "InputField");
		// Listeners run in the order they were added, so change_name runs before end_line_name.
		field.onEndEdit.AddListener (sm.change_name);
		field.onEndEdit.AddListener (sm.end_line_name);
		add<Text> (main, "phone");
		add<Text> (main, "ver");
		button (main, "rate", 0, 0, sm.rate_url).transform.localScale = new Vector3 (0.5f, 0.5f, 1);
		button (main, "face", 0, 0, sm.face_url);
		button (main, "music", 0, 0, sm.switch_music);
		button (main, "hidden", 0, 0, sm.hidden2_button);
		button (main, "play", 0, 0, () => sm.change_screen ("vehicle_select_menu"));
		add<Text> (add (main, "screen", -400, 0), "debug");
		add (main, "nag_update", -400, -8.4f);

		GameObject vehicles = add (canvas, "vehicle_select_menu", -300, 300);
		add<Text> (vehicles, "car_name_and_pos");
		for (int i = 0; i < 6; i++) {
			add (vehicles, "kontener" + i, -250, 0);
		}
		button (vehicles, "prev", 0, 0, () => sm.change_vehicle_screen (-1));
		button (vehicles, "next", 0, 0, () => sm.change_vehicle_screen (1));
		// These three buttons are also kept in start_manager's fields go, buy and rate.
		sm.go = button (vehicles, "go", 0, 0, sm.first_lvl_scr).gameObject;
		sm.buy = button (vehicles, "buy", 98, -10, sm.buy_this_car).gameObject;
		sm.rate = button (vehicles, "rate", -450, 12, sm.rate_url).gameObject;

		for (int page = 1; page <= 5; page++) {
			// Five pages hold four levels each, with levels page * 4 - 3 to page * 4 (page 3 gives
			// 9 to 12); only the first page has no number in its name, which matches
			// Program.level_page.
			GameObject p = add (canvas, page == 1 ? "level_select_menu" : "level_select_menu" + page, -300, 300);
			// The fifth page has no NoAds or ghost-car buttons.
			if (page <= 4) {
				add<Button> (p, "NoAds_button");
				add<Button> (p, "ghostcar_button");
			}
			for (int lvl = page * 4 - 3; lvl <= page * 4; lvl++) {
				// A copy per pass is needed because all lambdas share the single for-loop
				// variable, which would make every level button load the level after the page's
				// last.
				int n = lvl;
				GameObject panel = add (p, "panel_lvl" + lvl, 0, 0);
				add<Text> (panel, "best_time");
				add<Text> (panel, "posit");
				add<Text> (panel, "counter");
				for (int s = 1; s <= 3; s++) {
					add<Image> (panel, "star" + s).color = dark;
				}
				button (panel, "lvl_button", 0, 0, () => sm.load_scene (n));
			}
		}
	}

	static void level (string highscore_url)
	{
		GameObject cam = camera (highscore_url);
		cam.AddComponent<SmoothFollow2D> ();
		foreach (string name in new[] { "left_b", "right_b", "switch_b", "jump_b" }) {
			// The four touch buttons hang under the camera at y -3, with x chosen by the first
			// letter: left_b -6, right_b -4, switch_b 4 and jump_b 6.
			add (cam, name, name [0] == 'l' ? -6 : name [0] == 'r' ? -4 : name [0] == 's' ? 4 : 6, -3, typeof(Collider2D));
		}
		add (null, "spawn_point", 0, 1);
		// The start flag is at x 3 and the finish at x 40, found by their tags startflag,
		// finishflag and ground.
		add (null, "start", 3, 0, typeof(Collider2D)).tag = "startflag";
		add (null, "finish", 40, 0, typeof(Collider2D)).tag = "finishflag";
		add (null, "ground", 0, -1, typeof(Collider2D)).tag = "ground";

		GameObject canvas = add (null, "Canvas", 0, 0);
		foreach (string name in new[] { "time_counter", "name", "highscore", "info", "title_lvl" }) {
			add<Text> (canvas, name);
		}
		add<Button> (canvas, "reset");
		add<Button> (canvas, "show_slide_menu");
		add<Button> (canvas, "rate_bcg");
		add<Button> (canvas, "noads_bonus");
		GameObject slide = add (canvas, "slide_menu", -400, 20);
		foreach (string name in new[] { "score_off", "back_to_menu", "hide_button", "ghost_button", "music_button", "NoAds_button", "ghostcar_button" }) {
			add<Button> (slide, name);
		}
		// The ghost_info panel is itself a Button, apart from its two warning texts.
		GameObject ghost_info = add (canvas, "ghost_info", -900, -9, typeof(Button));
		add<Text> (ghost_info, "warn2");
		add<Text> (ghost_info, "warn3");
		foreach (string name in new[] { "rate_game_info", "no_ads_info" }) {
			GameObject info = add (canvas, name, -1000, 10);
			add<Button> (info, "yes_butt");
			add<Button> (info, "no_butt");
		}
		// The end panel holds the position and best texts, three stars starting dark, and the
		// retry and back_to_menu buttons that Program clicks.
		GameObject end = add (canvas, "end_info", -800, -12);
		add<Text> (end, "position");
		add<Text> (end, "y_best");
		for (int s = 1; s <= 3; s++) {
			add<Image> (end, "star" + s).color = dark;
		}
		foreach (string name in new[] { "retry", "left", "right", "back_to_menu" }) {
			add<Button> (end, name);
		}
	}
}
