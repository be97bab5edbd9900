/*
 * The host: starts the highscore stand-in, registers the scenes and prefabs, and plays one session on
 * the stand-in engine from its arguments NAME CAR LEVEL SECONDS, printing what the screen shows.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
	/// <summary>
	/// One frame lasts 1/64 s, so drive turns 2.5 s into 160 frames, and a ghost line every 32
	/// frames is printed every half second.
	/// </summary>
	public const float frame_length = 1f / 64;

	public static int Main (string[] args)
	{
		// Exit codes are 2 for wrong usage, 1 when the chosen car is locked, and 0 after a full
		// session; a non-numeric argument makes Parse throw instead.
		if (args.Length != 4) {
			Console.WriteLine ("usage: NAME CAR(0-5) LEVEL(1-20) SECONDS");
			return 2;
		}
		int car = int.Parse (args [1]), lvl = int.Parse (args [2]);
		// Seconds are parsed with the invariant culture, so "12.5" reads the same on any system
		// locale.
		float seconds = float.Parse (args [3], CultureInfo.InvariantCulture);
		// Port 0 lets the server pick a free port, and the using block closes its listener on
		// every return path.
		using (HighscoreServer server = new HighscoreServer (0)) {
			Engine.reset ();
			Scenes.register (server.url);
			SceneManager.LoadScene ("menu");
			frame ();
			Console.WriteLine ("menu: " + text ("Canvas/main_menu/ver") + ", player " + find<InputField> ("Canvas/main_menu/InputField").text);

			find<InputField> ("Canvas/main_menu/InputField").text = args [0];
			// Setting the field's text fires nothing by itself, so onEndEdit is invoked by hand to
			// run the listeners that Scenes wired to it.
			find<InputField> ("Canvas/main_menu/InputField").onEndEdit.Invoke ();
			Console.WriteLine ("name: " + find<InputField> ("Canvas/main_menu/InputField").text);
			click ("Canvas/main_menu/play");
			for (int i = 0; i < car; i++) {
				click ("Canvas/vehicle_select_menu/next");
			}
			Console.WriteLine ("car: " + text ("Canvas/vehicle_select_menu/car_name_and_pos"));
			// A go button that is not interactable marks a locked car, so the run stops here with
			// exit code 1 and never drives.
			if (!find<Button> ("Canvas/vehicle_select_menu/go").interactable) {
				Console.WriteLine ("this car is not bought; asking the store to buy it");
				click ("Canvas/vehicle_select_menu/buy");
				bool bought = find<Button> ("Canvas/vehicle_select_menu/go").interactable;
				Console.WriteLine ("store answer: " + (bought ? "paid" : "not paid, the car stays locked"));
				return 1;
			}
			click ("Canvas/vehicle_select_menu/go");
			// For example, level 7 gives (7 - 1) / 4 + 1 = 2, so its panel is under
			// "Canvas/level_select_menu2", while levels 1 to 4 use the unsuffixed page.
			string page = level_page (lvl);
			click (page + "/panel_lvl" + lvl + "/lvl_button");
			frame ();
			Console.WriteLine ("level " + lvl + ": " + text ("Canvas/title_lvl"));

			drive (seconds, false);
			Console.WriteLine ("time: " + text ("time_counter"));
			Console.WriteLine (text ("Canvas/end_info/y_best") + ", stars: " + stars ("Canvas/end_info"));
			Console.WriteLine (text ("Canvas/end_info/position") + "; highscores shown: " + text ("Canvas/highscore").Trim ().Replace ("\n", ", "));

			click ("Canvas/end_info/retry");
			frame ();
			Console.WriteLine ("retry; highscores shown: " + text ("Canvas/highscore").Trim ().Replace ("\n", ", "));
			drive (seconds, true);

			click ("Canvas/end_info/back_to_menu");
			frame ();
			string panel = page + "/panel_lvl" + lvl;
			Console.WriteLine ("menu, level " + lvl + ": " + text (panel + "/best_time") + ", " + text (panel + "/posit") + ", stars: " + stars (panel) + ", " + text (panel + "/counter"));
		}
		return 0;
	}

	// Holds D from the start flag for seconds, then crosses the finish flag.
	static void drive (float seconds, bool show_ghost)
	{
		GameObject woz = GameObject.Find ("CAR/woz");
		Input.set_key (KeyCode.D, true);
		woz.SendMessage ("OnTriggerEnter2D", GameObject.Find ("start").GetComponent<Collider2D> ());
		int frames = (int)Math.Round (seconds / frame_length);
		for (int i = 1; i <= frames; i++) {
			// The wheels are told of a ground contact each frame by hand, because the physics here
			// solves no collisions.
			foreach (string w in new[] { "CAR/kolo_przod", "CAR/kolo_tyl" }) {
				GameObject.Find (w).SendMessage ("OnCollisionStay2D", new Collision2D (GameObject.Find ("ground")));
			}
			frame ();
			if (show_ghost && i % 32 == 0) {
				GameObject ghost = GameObject.Find ("gh/ghost");
				Console.WriteLine ("  " + (i * frame_length).ToString ("F2") + " s: car " + woz.transform.position + ", ghost " + ghost.transform.position + (ghost.GetComponent<SpriteRenderer> ().enabled ? "" : " (hidden)"));
			}
		}
		// D is released before the finish trigger, so the finish is reached with no key held.
		Input.set_key (KeyCode.D, false);
		woz.SendMessage ("OnTriggerEnter2D", GameObject.Find ("finish").GetComponent<Collider2D> ());
		frame ();
	}

	public static string level_page (int lvl)
	{
		int page = (lvl - 1) / 4 + 1;
		return "Canvas/level_select_menu" + (page == 1 ? "" : page.ToString ());
	}

	static void frame ()
	{
		Engine.frame (frame_length);
	}

	static T find<T> (string path) where T : Component
	{
		return GameObject.Find (path).GetComponent<T> ();
	}

	static string text (string path)
	{
		return find<Text> (path).text;
	}

	static string stars (string path)
	{
		string lit = string.Empty;
		for (int s = 1; s <= 3; s++) {
			// A star counts as lit when its blue channel is brighter than dark's 0.3, and stars
			// start dark, so the result reads like "**-".
			lit += find<Image> (path + "/star" + s).color.b > Scenes.dark.b ? "*" : "-";
		}
		return lit;
	}

	// A click reaches a button's listeners only while it is interactable.
	static void click (string path)
	{
		Button b = find<Button> (path);
		if (b.interactable) {
			b.onClick.Invoke ();
		}
	}
}
