/*
 * The game manager, the component of prefab game_manager: kept across scene loads, it holds the
 * state that the menu and the levels share, the saved values, the star limits, the ads and the
 * purchases made through the billing plug-in.
 */
using UnityEngine;
using Heyzap;
using OnePF;

public class share : MonoBehaviour {
	public int level = 0;
	public int vehicle_pos_menu = 0;
	public int max_level = 20;
	/// <summary>
	/// One attempt counter for each of the 20 levels.
	/// </summary>
	public int[] attempts = new int[20];
	public int every_attempt_ads = 5;
	public string menu_type = "main_menu";
	public string player_name = string.Empty;
	/// <summary>
	/// The range sent with the highscore request; "n" makes HSController.get_score ask nothing.
	/// </summary>
	public string range_highscore = "a";
	public bool highscore_text = true;
	public bool ghost_car_replay = true;
	public bool music = true;
	public int side = 1;
	public string build_replay = string.Empty;
	public string last_replay = string.Empty;
	public bool replay_completed;
	public bool is_replay;
	public float start_time;
	public bool no_ads_timer;
	public string uniq_id = string.Empty;

	public bool no_ads_no_level_limits;
	public bool ghost_car_replay_no_limits;
	public bool pickup_car;
	public bool buggy_car;
	public bool hummer_car;
	public bool sporty_car;
	public bool muscle_car;

	// Seconds for one, two and three stars on levels 1 to 20.
	private float[,] star_limits = {
		{ 20, 15, 12 }, { 30, 24, 20 }, { 35, 28, 23 }, { 40, 32, 26 }, { 45, 36, 30 },
		{ 40, 32, 27 }, { 50, 40, 33 }, { 55, 44, 36 }, { 50, 40, 34 }, { 60, 48, 40 },
		{ 55, 44, 37 }, { 60, 48, 40 }, { 65, 52, 43 }, { 60, 48, 40 }, { 55, 44, 37 },
		{ 45, 36, 30 }, { 65, 52, 44 }, { 70, 56, 47 }, { 75, 60, 50 }, { 80, 64, 53 }
	};

	void Awake () {
		// The manager survives scene loads, so its state carries from the menu into the levels and
		// back.
		DontDestroyOnLoad (gameObject);
		// Passing an empty value only reads, so a new 32-digit GUID is made and saved just once,
		// when no id was stored.
		uniq_id = get_set_string_save ("uniq_id", string.Empty);
		if (uniq_id == string.Empty) {
			uniq_id = get_set_string_save ("uniq_id", System.Guid.NewGuid ().ToString ("N"));
		}
		// The handlers are subscribed in Awake, before Start queries the inventory, so an answer
		// that comes back during the query is not missed.
		OpenIABEventManager.purchaseSucceededEvent += purchase_succeeded;
		OpenIABEventManager.queryInventorySucceededEvent += inventory_received;
	}

	void Start () {
		OpenIAB.queryInventory ();
	}

	/// <summary>
	/// A non-empty value is written first and then read back, while an empty one only reads, giving
	/// the stored string or empty when the key is absent.
	/// </summary>
	public string get_set_string_save (string key, string value) {
		if (value != string.Empty) {
			PlayerPrefs.SetString (key, value);
		}
		if (PlayerPrefs.HasKey (key)) {
			value = PlayerPrefs.GetString (key);
		}
		return value;
	}

	public float get_set_float_save (string key, float value) {
		// Zero means read only, so a value of 0 is never written through this method.
		if (value != 0) {
			PlayerPrefs.SetFloat (key, value);
		}
		if (PlayerPrefs.HasKey (key)) {
			value = PlayerPrefs.GetFloat (key);
		}
		return value;
	}

	/// <summary>
	/// Star and level start at 1; for example, level 1 at 14 s passes star 1 (at most 20) and star
	/// 2 (at most 15) but not star 3 (at most 12). A time of zero or less earns no star, and a star
	/// or level out of range throws.
	/// </summary>
	public bool star_check (int star, int lvl, float time) {
		return time > 0 && time <= star_limits [lvl - 1, star - 1];
	}

	public void watch_ads () {
		HZInterstitialAd.Show ();
	}

	public void init_banner () {
		HZBannerAd.ShowWithOptions (new HZBannerShowOptions ());
	}

	public void purchase_product (string sku) {
		OpenIAB.purchaseProduct (sku);
	}

	void purchase_succeeded (Purchase purchase) {
		set_bought (purchase.Sku);
	}

	void inventory_received (Inventory inventory) {
		foreach (Purchase p in inventory.GetAllPurchases ()) {
			set_bought (p.Sku);
		}
	}

	void set_bought (string sku) {
		// Each SKU is matched exactly, and one that is not listed changes nothing.
		if (sku == "no_ads_no_level_limits") {
			no_ads_no_level_limits = true;
			HZBannerAd.Hide ();
		}
		if (sku == "ghost_car_replay_no_limits") {
			ghost_car_replay_no_limits = true;
		}
		if (sku == "pickup") {
			pickup_car = true;
		}
		if (sku == "buggy") {
			buggy_car = true;
		}
		if (sku == "hummer") {
			hummer_car = true;
		}
		if (sku == "sporty") {
			sporty_car = true;
		}
	}

	public string show_ver () {
		return "ver. 1.0";
	}
}
