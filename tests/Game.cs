/*
 * What every test shares: a clean stand-in engine, a fresh highscore stand-in, the host's scenes and
 * prefabs, and short ways to open the menu, start a level, run frames, press keys and click buttons.
 */
using System;
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Game : IDisposable
{
	protected HighscoreServer server = new HighscoreServer (0);

	public Game ()
	{
		Engine.reset ();
		HZBannerAd.shown = false;
		HZInterstitialAd.shows = 0;
		Scenes.register (server.url);
	}

	public void Dispose ()
	{
		server.Dispose ();
	}

	protected static void frames (int n = 1)
	{
		for (int i = 0; i < n; i++) {
			Engine.frame (Program.frame_length);
		}
	}

	protected static T find<T> (string path) where T : Component
	{
		return GameObject.Find (path).GetComponent<T> ();
	}

	protected static string text (string path)
	{
		return find<Text> (path).text;
	}

	protected static Vector3 at (string path)
	{
		return GameObject.Find (path).transform.localPosition;
	}

	protected static share dane { get { return find<share> ("game_manager"); } }

	protected static start_manager menu ()
	{
		SceneManager.LoadScene ("menu");
		frames ();
		return find<start_manager> ("manager");
	}

	// Starts a level from the menu with a car, as the level page's button does.
	protected static player level (int lvl, int car = 0)
	{
		start_manager sm = menu ();
		dane.vehicle_pos_menu = car;
		sm.load_scene (lvl);
		frames ();
		return find<player> ("CAR/woz");
	}

	protected static void click (string path)
	{
		find<Button> (path).onClick.Invoke ();
	}

	// Presses and lets go of a key, a frame each.
	protected static void key (KeyCode k)
	{
		Input.set_key (k, true);
		frames ();
		Input.set_key (k, false);
		frames ();
	}

	protected static void send (string to, string message, string other)
	{
		GameObject o = GameObject.Find (other);
		GameObject.Find (to).SendMessage (message, message.Contains ("Collision") ? new Collision2D (o) : (object)o.GetComponent<Collider2D> ());
	}

	protected static bool lit (string star)
	{
		return find<Image> (star).color.b > Scenes.dark.b;
	}

	// The store's paid answer, raised by the test alone: the billing stand-in never gives one.
	protected static void pay (string sku)
	{
		System.Reflection.FieldInfo f = typeof(OnePF.OpenIABEventManager).GetField ("purchaseSucceededEvent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		((Action<OnePF.Purchase>)f.GetValue (null)) (new OnePF.Purchase { Sku = sku });
	}

	// A timed run of seconds on the level that is loaded, from the start flag to the finish flag.
	protected static void run (float seconds)
	{
		send ("CAR/woz", "OnTriggerEnter2D", "start");
		frames ((int)Math.Round (seconds / Program.frame_length));
		send ("CAR/woz", "OnTriggerEnter2D", "finish");
	}
}
