/*
 * Drives a two-wheeled car in a 2D scene. Each frame it reads keyboard keys and on-screen touch
 * buttons and turns them into torque and forces on the body and wheel rigidbodies, using
 * per-vehicle tuning tables indexed by the shared settings object's vehicle number. It times a run
 * between triggers tagged as start and finish flags. From the start flag it records a snapshot of
 * body and wheel positions about every quarter second into a replay string. On finish it stores
 * the time and that replay under level/vehicle keys when the time is a new best, and passes the
 * scores to the highscore component. A stored replay for the same level and vehicle is played back
 * as a ghost by interpolating toward each recorded snapshot, while pausing sets the time scale to
 * zero and fills the end panel with the saved best time and star results.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;

/// <summary>
/// Relies on scene objects found by name in Start (kolo_przod, kolo_tyl, woz, antenna1, antenna2,
/// CAR, time_counter) and on Canvas children found later. GameObject.Find returns null when a name
/// is absent, and the first member call on that null throws.
/// </summary>
public class player : MonoBehaviour
{   
    private GameObject car_contener;
	private GameObject ant1;
	private GameObject ant2;
    private GameObject kolo_przod, kolo_tyl, calywoz;
    private Text time_show;
    /// <summary>
    /// Public because the collision callbacks write it through the woz object's player component.
    /// True while in contact with "ground" or "elewator" colliders; go_left and go_right use it to
    /// choose between driving the wheels and rotating the body in the air.
    /// </summary>
    public bool ground_touch;

    /// <summary>
    /// Time of the last jump; go_jump refuses another until 1.5 s after it.
    /// </summary>
    private float lastjump;

    private float time_measure_start;
    private float time_measure_finish;
    /// <summary>
    /// Shared cooldown stamp for the T and Y keys (0.5 s) and the R reload key (2 s), so pressing T
    /// or Y also delays R.
    /// </summary>
    public float last_reset_time;
    /// <summary>
    /// True between the start flag and the finish flag; it drives the live timer and keeps the
    /// start flag from restarting a run in progress.
    /// </summary>
    private bool is_measure;
	
    /// <summary>
    /// Settings and save component on the game_manager object, found or created in Start; every
    /// save key, level and vehicle index is read through it.
    /// </summary>
    private share _dane;
	private GameObject manag;
	 
	private GoogleAnalyticsV4 ga;
	
	
	/// <summary>
	/// Time.time of the last recorded snapshot; Update writes a new one 0.25 s after it. Finishing
	/// sets it to 100000, which pushes the next snapshot out of reach.
	/// </summary>
	private float next_point = 10000;
	
	/// <summary>
	/// Time of the last side flip; flips are at least 1 s apart.
	/// </summary>
	private float timechange_side;
	
	/// <summary>
	/// Time.time at the start flag. Zero means no run has started, and Update then neither records
	/// snapshots nor runs the ghost.
	/// </summary>
	private float start_point;
	private string all_path;
	private float total_time_finished;
	
	
	/// <summary>
	/// Last seen key states in write_keys, and the playback key states that show_replay sets from
	/// replay entries.
	/// </summary>
	private bool jump, left, right, switch_scr;
	
	private float last_time;
	/// <summary>
	/// Cursor into last_replay for show_replay: poz_rep is the index just past the last consumed
	/// "|", and last_rep is where the current entry began.
	/// </summary>
	private int poz_rep, last_rep;
	private string one_rep;
	private string float_rep;
	private float exec_time;
	private string rep_temp;
	
	/// <summary>
	/// True when show_replay should parse the next entry; it is set back to true once the current
	/// entry's time has been reached.
	/// </summary>
	private bool next = true;
	/// <summary>
	/// Unconsumed remainder of the stored replay. run_ghost cuts one "/"-terminated snapshot off
	/// its front at a time.
	/// </summary>
	private string temp_replay = string.Empty;
	
	/// <summary>
	/// Side value of the current ghost snapshot; its sign becomes the sign of the ghost root's x
	/// scale.
	/// </summary>
	private int g_side = 1;
	
	private Vector2 v2;
	private Collider2D c2d;
	/// <summary>
	/// Touch button flags set by check_touch and cleared by Update after it acts on them, so a
	/// touch button only works while it is held.
	/// </summary>
	private bool right_butt, left_butt, jump_butt, switch_butt;
	
	
    private GameObject ghost;
    private GameObject wp,wt;
    /// <summary>
    /// Text of the ghost snapshot being played. It starts as null, not empty, and run_ghost empties
    /// it when a snapshot's time has passed.
    /// </summary>
    private string ghost_point;

    /// <summary>
    /// g_time is the target run time of the current snapshot in seconds; g_time_last is the run
    /// time at which the previous snapshot was dropped, which is the start of the interpolation
    /// span.
    /// </summary>
    private float g_time, g_time_last;
    private float g_pox,g_poy,g_roz,g_kppox,g_kppoy, g_ktpox,g_ktpoy;

    private float jour, dist;
    private float currentLerpTime;
    private float lerpTime;
    /// <summary>
    /// Ghost body, body rotation and wheel positions captured when a snapshot is parsed;
    /// interpolation runs from these toward the snapshot.
    /// </summary>
    private Vector3 curr_pos, curr_rot, curr_poswp, curr_poswt;

    /// <summary>
    /// Cap on wheel spin for vehicle indexes 0–5; go_left and go_right stop adding torque once a
    /// wheel reaches it. Any other index returns 0. After the clamp in go_left, a check such as 0
    /// &lt; 0 is then false, so no wheel torque is applied.
    /// </summary>
    public float max_ang_vel(int car)
	{
		if (car == 0)
		{
			return 1000.0f;
		}
		else if(car == 1)
		{
			return 800.0f;
		}
		else if(car == 2)
		{
			return 1100.0f;
		}
		else if(car == 3)
		{
			return 1100.0f;
		}
		else if (car == 4)
		{
			return 1200.0f;
		}
		else if (car == 5)
		{
			return 1000.0f;
		}
		else
		{
			return 0.0f;
		}
	}
	
	/// <summary>
	/// Wheel torque per second; callers multiply it by Time.deltaTime. For example, vehicle 2 over
	/// a 0.02 s frame gives 1350 × 0.02 = 27.
	/// </summary>
	public float ang_tor(int car)
	{
		if (car == 0)
		{
			return 1000.0f;
		}
		else if(car == 1)
		{
			return 800.0f;
		}
		else if(car == 2)
		{
			return 1350.0f;
		}
		else if(car == 3)
		{
			return 1100.0f;
		}
		else if(car == 4)
		{
			return 1500.0f;
		}
		else if(car == 5)
		{
			return 1000.0f;
		}
		else
		{
			return 0.0f;
		}
	}
	
	/// <summary>
	/// Horizontal speed limit for the body; the push force is only added while the body's x
	/// velocity is inside ±this value.
	/// </summary>
	public float max_vel(int car)
	{
		if (car == 0)
		{
			return 5.0f;
		}
		else if (car == 1)
		{
			return 4.0f;
		}
		else if (car == 2)
		{
			return 5.0f;
		}
		else if (car == 3)
		{
			return 4.8f;
		}
		else if (car == 4)
		{
			return 5.0f;
		}
		else if (car == 5)
		{
			return 5.0f;
		}
		else
		{
			return 0.0f;
		}
	}
	
	/// <summary>
	/// Force per second pushing the rear wheel when going left or the front wheel when going right,
	/// scaled by Time.deltaTime.
	/// </summary>
	public float wheel_force(int car)
	{
		if (car == 0)
		{
			return 1500.0f;
		}
		else if (car == 1)
		{
			return 1400.0f;
		}
		else if (car == 2)
		{
			return 1400.0f;
		}
		else if (car == 3)
		{
			return 1600.0f;
		}
		else if (car == 4)
		{
			return 1500.0f;
		}
		else if (car == 5)
		{
			return 1500.0f;
		}
		else
		{
			return 0.0f;
		}
	}
	
	/// <summary>
	/// Upward force applied in one AddForce call per jump; unlike the driving values, it is not
	/// multiplied by Time.deltaTime.
	/// </summary>
	public float jump_force(int car)
	{
		if (car == 0)
		{
			return 1100.0f;
		}
		else if (car == 1)
		{
			return 1000.0f;
		}
		else if (car == 2)
		{
			return 1200.0f;
		}
		else if (car == 3)
		{
			return 900.0f;
		}
		else if(car == 4)
		{
			return 800.0f;
		}
		else if(car == 5)
		{
			return 1100.0f;
		}
		else
		{
			return 0.0f;
		}
	}

    /// <summary>
    /// Time.timeScale is global and survives scene loads, so a pause left at 0 would otherwise
    /// freeze the freshly loaded scene.
    /// </summary>
    void Awake()
    {
        Time.timeScale = 1;
    }

    // Use this for initialization
    void Start()
    {
		// Find-or-create: the instance is renamed so that later GameObject.Find calls, here and in
		// other scenes, match it instead of creating a copy. The same manag variable is reused for
		// the analytics object below.
		if ((manag = GameObject.Find("game_manager")) == null)
        {
            manag = Instantiate(Resources.Load("game_manager")) as GameObject;
            manag.name = "game_manager";
        }
		_dane = manag.GetComponent<share>();
				
		if ((manag = GameObject.Find("GAv4")) == null)
        {
            manag = Instantiate(Resources.Load("GAv4")) as GameObject;
            manag.name = "GAv4";
        }
		ga = manag.GetComponent<GoogleAnalyticsV4>();

        kolo_przod = GameObject.Find("kolo_przod");
        kolo_tyl = GameObject.Find("kolo_tyl");
        calywoz = GameObject.Find("woz");
		
		ant1 = GameObject.Find("antenna1");
		ant2 = GameObject.Find("antenna2");
		car_contener = GameObject.Find("CAR");

        ground_touch = true;
        time_show = GameObject.Find("time_counter").GetComponent<Text>();


        // Starting the cooldown at scene load means the first jump is possible only 1.5 s in.
        lastjump = Time.time;

        last_reset_time = Time.time;
		
        start_point = 0;
        next_point = 0;
        _dane.build_replay = string.Empty;
        _dane.last_replay = string.Empty;
        temp_replay = string.Empty;
        // Key format "replay_<level>_<vehicle>", for example "replay_3_1" for level 3 and vehicle
        // 1. This matches the key the finish flag writes.
        string fname = "replay_" + _dane.level.ToString() + "_" + _dane.vehicle_pos_menu.ToString();
        _dane.last_replay = _dane.get_set_string_save(fname,string.Empty);
        // A non-empty stored replay switches on ghost playback, which consumes a copy in
        // temp_replay so last_replay keeps the full text.
        if (_dane.last_replay != string.Empty)
        {
            _dane.replay_completed = true;
        }

        if (_dane.replay_completed)
        {
            if (ghost == null)
            {
                ghost = GameObject.Find("gh/ghost");
            }
            if (wp == null)
            {
                wp = GameObject.Find("gh/kolo1");
            }
            if (wt == null)
            {
                wt = GameObject.Find("gh/kolo2");
            }
            _dane.is_replay = true;
            temp_replay = _dane.last_replay;
        }

        // Attempt limit per level, indexed by level - 1, so level must be at least 1 here. For
        // example, with every_attempt_ads = 3, a count of 0 pauses for the ad, is refilled to 3
        // and then decremented to 2.
        if(!_dane.no_ads_no_level_limits)
        {
            if (_dane.attempts[_dane.level - 1] <= 0 )
            {
                stop_game_time();

                _dane.watch_ads();

                start_game_time();
                _dane.attempts[_dane.level - 1] = _dane.every_attempt_ads;
            }

            _dane.attempts[_dane.level - 1]--;
            
            // Keeps the stored count from going below zero.
            if (_dane.attempts[_dane.level - 1] <= 0)
            {
                _dane.attempts[_dane.level - 1] = 0;
            }
  

        }
    }

    /// <summary>
    /// Writes the flag on the woz object's component. OnCollisionStay2D sets it back on each
    /// physics step while any ground contact remains, so leaving one ground collider while still on
    /// another is corrected on the next step.
    /// </summary>
    void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "ground" || coll.gameObject.tag == "elewator")
        {
            calywoz.GetComponent<player>().ground_touch = false;
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {

    }

    void OnCollisionStay2D(Collision2D coll)
    {

        if (coll.gameObject.tag == "ground" || coll.gameObject.tag == "elewator")
        {
            calywoz.GetComponent<player>().ground_touch = true;
        }
    }

	/// <summary>
	/// Resumes time and moves the end_info panel back to its play position.
	/// </summary>
	public void start_game_time()
	{
		Time.timeScale = 1; GameObject panel = GameObject.Find("Canvas/end_info"); 
		panel.transform.localPosition = new Vector3(-800,-12,0);
	}
	
	/// <summary>
	/// Time scale 0 halts physics and Time.time, and Update returns early while it stays at 0. Then
	/// it repositions the end, slide and ghost panels. The slide and ghost panels are optional and
	/// are checked for null; end_info is not.
	/// </summary>
	public void stop_game_time()
	{
		Time.timeScale = 0;
		GameObject panel = GameObject.Find("Canvas/end_info"); 
		panel.transform.localPosition = new Vector3(0,-2,0);
		
		panel = GameObject.Find("Canvas/slide_menu");
		if(panel != null)
		{
			panel.transform.localPosition = new Vector3(-500,20,0); 
		}
		
		panel = GameObject.Find("Canvas/ghost_info");
		if(panel != null)
		{
			panel.transform.localPosition = new Vector3(-400,24,0); 
		}
		
		
		// Best-time key "best_<level>_<vehicle>", the same key the finish flag writes; with no
		// record yet, the text reads "Your best: 0.00".
		string fname = "best_" + _dane.level.ToString() + "_" + _dane.vehicle_pos_menu.ToString();
		
		panel = GameObject.Find("Canvas/end_info/y_best");
		panel.GetComponent<Text>().text = "Your best: " + _dane.get_set_float_save(fname,0.0f).ToString("F2");
		
		GameObject star = null;
		
		fname = "best_" + _dane.level.ToString() + "_" + _dane.vehicle_pos_menu.ToString();
		float temp_time = _dane.get_set_float_save(fname,0.0f);
		
		
		// Each of the three stars is tinted only when star_check passes for that star index, level
		// and best time; a star that fails keeps its current color.
		star = GameObject.Find("Canvas/end_info/star1");
		if(_dane.star_check(1,_dane.level,temp_time))
		{
			star.GetComponent<Image>().color = new Color32(255,255,225,255);
		}
		
		star = GameObject.Find("Canvas/end_info/star2");
		if(_dane.star_check(2,_dane.level,temp_time))
		{
			star.GetComponent<Image>().color = new Color32(255,255,225,255);
		}
		
		star = GameObject.Find("Canvas/end_info/star3");
		if(_dane.star_check(3,_dane.level,temp_time))
		{
			star.GetComponent<Image>().color = new Color32(255,255,225,255);
		}
		

	}

    /// <summary>
    /// The start flag counts only when no run is being measured. Once a run finishes, is_measure is
    /// false again, so passing the start flag begins a new measurement.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {

        if (coll.gameObject.tag == "startflag" && is_measure == false)
        {
            // Moves the ghost and its wheels onto the car so the ghost's first interpolation
            // starts from the car's pose at the start line.
            if (_dane.ghost_car_replay == true)
            {
                if (ghost != null)
                {
                    ghost.transform.position = calywoz.transform.position;
                }
                if (wp != null)
                {
                    wp.transform.position = kolo_przod.transform.position;
                }
                if (wt != null)
                {
                    wt.transform.position = kolo_tyl.transform.position;
                }
            }



            // write_points overwrites next_point with Time.time right away, so the first snapshot
            // is recorded at run time 0.
            start_point = Time.time;
            next_point = Time.time - 2;
            write_points();

            time_measure_start = Time.time;
            is_measure = true;

            ga.LogEvent("level", "position", "start", 1);
            Camera.main.GetComponent<HSController>().set_start();
           
        }
        // The finish only counts while a run is being measured, so touching it without passing the
        // start flag does nothing.
        if (coll.gameObject.tag == "finishflag" && is_measure == true)
        {

            time_measure_finish = Time.time;

            is_measure = false;
            // Truncates to hundredths: 12.3456 s becomes 1234.56, which floors to 1234, giving
            // 12.34.
            total_time_finished = Mathf.Floor((time_measure_finish - time_measure_start) * 100) / 100;

            time_show.text = total_time_finished.ToString("F2");

            ga.LogEvent("level", "position", "finish", 1);
            write_points();
			Camera.main.GetComponent<HSController>().send_score(_dane.player_name, System.Convert.ToString(total_time_finished), _dane.build_replay);
            next_point = 100000;
            string fname = "best_" + _dane.level.ToString() + "_" + _dane.vehicle_pos_menu.ToString();
            string repname = "replay_" + _dane.level.ToString() + "_" + _dane.vehicle_pos_menu.ToString();
            float temp_time = _dane.get_set_float_save(fname, 0.0f);
            // A stored 0 means no record, so it is replaced with 100000 and any finish beats it.
            // Because the test is <=, an equal time also replaces the saved replay.
            if (temp_time == 0)
            {
                temp_time = 100000;
            }
            // The highscore component is given the better of the new time and the stored one,
            // formatted to two decimals.
            if (total_time_finished <= temp_time)
            {
                _dane.get_set_float_save(fname, total_time_finished);
                _dane.get_set_string_save(repname, _dane.build_replay);


                Camera.main.GetComponent<HSController>().get_best_score_pos(total_time_finished.ToString("F2"));
            }
            else
            {
                Camera.main.GetComponent<HSController>().get_best_score_pos(temp_time.ToString("F2"));
            }

            stop_game_time();
        }
    }

    /// <summary>
    /// Appends one entry "&lt;key&gt;&lt;T|F&gt;&lt;time&gt;|" to last_replay. For example,
    /// ("L","T",2.5f) appends "LT2.500|"; show_replay reads the first two characters as key and
    /// state and the rest as the time.
    /// </summary>
    public void savetofile(string key, string active, float newtime)
    {
        string one = key + active + newtime.ToString("n3") + "|";
        _dane.last_replay = _dane.last_replay + one;
    }
	
    /// <summary>
    /// Positive angular velocity is counterclockwise, which rolls the wheels toward negative x.
    /// </summary>
    void go_left()
    {
		float ang_vel = gameObject.GetComponent<Rigidbody2D>().angularVelocity;
        // In the air, any clockwise spin of this object is cancelled and counterclockwise torque
        // is added to the body only while its spin is above -50, which limits the rotation rate.
        if (ground_touch == false)
        {
            if(ang_vel > 0 )
			{
				gameObject.GetComponent<Rigidbody2D>().angularVelocity = 0;
			}
			if( ang_vel > -50 )
			{
				calywoz.GetComponent<Rigidbody2D>().AddTorque(-2000.0f * Time.deltaTime);
			}
		}

        if (ground_touch == true)
        {
            // On the ground, spin in the opposite direction is zeroed first so reversing takes
            // effect at once. Then torque is added until max_ang_vel is reached.
            if (kolo_przod.GetComponent<Rigidbody2D>().angularVelocity < 0)
            {
                kolo_przod.GetComponent<Rigidbody2D>().angularVelocity = 0;
            }
            if (kolo_tyl.GetComponent<Rigidbody2D>().angularVelocity < 0)
            {
                kolo_tyl.GetComponent<Rigidbody2D>().angularVelocity = 0;
            }
            if (kolo_przod.GetComponent<Rigidbody2D>().angularVelocity < max_ang_vel(_dane.vehicle_pos_menu))
            {
                kolo_przod.GetComponent<Rigidbody2D>().AddTorque(ang_tor(_dane.vehicle_pos_menu) * Time.deltaTime);
            }
            if (kolo_tyl.GetComponent<Rigidbody2D>().angularVelocity < max_ang_vel(_dane.vehicle_pos_menu))
            {
                kolo_tyl.GetComponent<Rigidbody2D>().AddTorque(ang_tor(_dane.vehicle_pos_menu) * Time.deltaTime);
            }
			
			// Pushes the rear wheel left only while the body is slower than max_vel leftward.
			if (calywoz.GetComponent<Rigidbody2D>().velocity.x > -max_vel(_dane.vehicle_pos_menu))
				{
					kolo_tyl.GetComponent<Rigidbody2D>().AddForce(Vector2.right * -wheel_force(_dane.vehicle_pos_menu) * Time.deltaTime);
				}
        }
    }

    /// <summary>
    /// Mirror of go_left: clockwise body torque in the air, negative wheel torque up to
    /// -max_ang_vel on the ground, and a rightward push on the front wheel.
    /// </summary>
    void go_right()
    {
		float ang_vel = gameObject.GetComponent<Rigidbody2D>().angularVelocity;
        if (ground_touch == false)
        {
			if(ang_vel < 0 )
			{
				gameObject.GetComponent<Rigidbody2D>().angularVelocity = 0;
			}
            if (ang_vel < 50)
            {
                calywoz.GetComponent<Rigidbody2D>().AddTorque(2000.0f * Time.deltaTime);
            }
        }

        if (ground_touch == true)
        {
            if (kolo_przod.GetComponent<Rigidbody2D>().angularVelocity > 0)
            {
                kolo_przod.GetComponent<Rigidbody2D>().angularVelocity = 0;
            }
            if (kolo_tyl.GetComponent<Rigidbody2D>().angularVelocity > 0)
            {
                kolo_tyl.GetComponent<Rigidbody2D>().angularVelocity = 0;
            }

            if (kolo_przod.GetComponent<Rigidbody2D>().angularVelocity > -max_ang_vel(_dane.vehicle_pos_menu))
            {
                kolo_przod.GetComponent<Rigidbody2D>().AddTorque(-ang_tor(_dane.vehicle_pos_menu) * Time.deltaTime);
            }
            if (kolo_tyl.GetComponent<Rigidbody2D>().angularVelocity > -max_ang_vel(_dane.vehicle_pos_menu))
            {
                kolo_tyl.GetComponent<Rigidbody2D>().AddTorque(-ang_tor(_dane.vehicle_pos_menu) * Time.deltaTime);
            }


            if (calywoz.GetComponent<Rigidbody2D>().velocity.x < max_vel(_dane.vehicle_pos_menu))
            {
                kolo_przod.GetComponent<Rigidbody2D>().AddForce(Vector2.right * wheel_force(_dane.vehicle_pos_menu) * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Applies whether or not ground_touch is set; the 1.5 s cooldown is the only limit.
    /// </summary>
    void go_jump()
    {
        if (Time.time > lastjump + 1.5f)
        {
            calywoz.GetComponent<Rigidbody2D>().AddForce(Vector2.up * jump_force(_dane.vehicle_pos_menu));
            lastjump = Time.time;
        }
    }

    /// <summary>
    /// Logs only changes in the Space, A and D key states, timed from _dane.start_time. A held key
    /// therefore yields one "T" entry when pressed and one "F" entry when released.
    /// </summary>
    void write_keys()
    {
        if (jump != Input.GetKey(KeyCode.Space))
        {
            jump = Input.GetKey(KeyCode.Space);
            if (jump == true)
            {
                savetofile("J", "T", (Time.time - _dane.start_time));
            }

            else
            {
                savetofile("J", "F", (Time.time - _dane.start_time));
            }

        }
        if (left != Input.GetKey(KeyCode.A))
        {
            left = Input.GetKey(KeyCode.A);
            if (left == true)
            {
                savetofile("L", "T", (Time.time - _dane.start_time));
            }

            else
            {
                savetofile("L", "F", (Time.time - _dane.start_time));
            }

        }

        if (right != Input.GetKey(KeyCode.D))
        {
            right = Input.GetKey(KeyCode.D);
            if (right == true)
            {
                savetofile("R", "T", (Time.time - _dane.start_time));
            }

            else
            {
                savetofile("R", "F", (Time.time - _dane.start_time));
            }

        }
    }

    /// <summary>
    /// Parses one entry each time next is set. With "LT2.500|RT3.000|", the first call finds "|" at
    /// 7, takes "LT2.500", sets exec_time to 2.5 and moves poz_rep to 8.
    /// </summary>
    void show_replay()
    {
        if (poz_rep < _dane.last_replay.Length && next == true)
        {
            last_rep = poz_rep;
            rep_temp = _dane.last_replay;
            poz_rep = rep_temp.IndexOf("|", poz_rep);
            one_rep = rep_temp.Substring(last_rep, poz_rep - last_rep);
            float_rep = one_rep.Substring(2, one_rep.Length - 2);
            exec_time = float.Parse(float_rep);
            poz_rep++;
            next = false;
        }

        string key = one_rep.Substring(0, 1);
        string act = one_rep.Substring(1, 1);

        // When the elapsed time reaches the entry's time, the key state changes and next is set so
        // the following entry is parsed on the next call. Until then, the previous states stay in
        // force.
        if ((Time.time - _dane.start_time) >= exec_time)
        {
            if (key == "R")
            {
                if (act == "T")
                {
                    right = true;
                }
                else
                {
                    right = false;
                }
                next = true;
            }

            if (key == "L")
            {
                if (act == "T")
                {
                    left = true;
                }
                else
                {
                    left = false;
                }
                next = true;
            }

            if (key == "J")
            {
                if (act == "T")
                {
                    jump = true;
                }
                else
                {
                    jump = false;
                }
                next = true;
            }

        }

        // The held states drive the same movement methods as live input, on every call.
        if (right == true)
        {
            go_right();
        }
        if (left == true)
        {
            go_left();
        }
        if (jump == true)
        {
            go_jump();
        }
    }
	
	/// <summary>
	/// Turns touches into button flags by converting each touch to world space and finding the
	/// collider under it by name. Several fingers can press several buttons in the same frame.
	/// </summary>
	public void check_touch()
    {
        
		if (Input.touchCount > 0 )
		{
			for (int i=0; i < Input.touchCount;i++)
			{
				// Began, Stationary and Moved all count, so the movement buttons stay pressed
				// while a finger rests on them.
				if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Stationary || Input.GetTouch(i).phase == TouchPhase.Moved)
				{
					v2 = new Vector2(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position).x,Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position).y);
					c2d = Physics2D.OverlapPoint(v2);
					
					if(c2d != null )
					{
						if(c2d.gameObject.name == "left_b")
						{
							left_butt = true;
						}
						
						if(c2d.gameObject.name == "right_b")
						{
							right_butt = true;
						}
						if(c2d.gameObject.name == "jump_b")
						{
							jump_butt = true;
						}
					}
				}
				
				// The switch button only reacts on Began, so a held finger does not keep
				// requesting flips.
				if (Input.GetTouch(i).phase == TouchPhase.Began)
				{
					v2 = new Vector2(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position).x,Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position).y);
					c2d = Physics2D.OverlapPoint(v2);
					
					if(c2d != null && c2d.gameObject.name == "switch_b")
					{
						switch_butt = true;
					}
				}
			}
		}
    }

    /// <summary>
    /// Looks up the ghost objects by path if they are still missing; without the ghost body, it
    /// returns and does nothing.
    /// </summary>
    public void run_ghost()
    {
        if (ghost == null)
        {
            ghost = GameObject.Find("gh/ghost");
        }
        if (wp == null)
        {
            wp = GameObject.Find("gh/kolo1");
        }
        if (wt == null)
        {
            wt = GameObject.Find("gh/kolo2");
        }




        if (ghost != null)
        {
            // When both the remaining replay and the current snapshot are empty, playback has
            // ended. Clearing is_replay stops Update from calling this again.
            if (temp_replay == string.Empty && ghost_point == string.Empty)
            {
                _dane.is_replay = false;
                return;
            }
            // Because ghost_point starts as null, the very first call skips parsing and takes the
            // else branch, which empties it. Parsing begins on the following call.
            if (ghost_point == string.Empty)
            {
                curr_pos = ghost.transform.position;
                curr_rot = ghost.transform.eulerAngles;
                curr_poswp = wp.transform.position;
                curr_poswt = wt.transform.position;

                // A snapshot is "t|x|y|fx|fy|rx|ry|side|rot/", with values stored as integers.
                // Time and positions are divided by 1000 and rotation by 10000, so
                // "1250|3400|…|900000/" gives 1.25 s, x 3.4 and 90 degrees.
                ghost_point = temp_replay.Substring(0, temp_replay.IndexOf("/") + 1);
                temp_replay = temp_replay.Remove(0, temp_replay.IndexOf("/") + 1);
                g_time = System.Convert.ToSingle(ghost_point.Substring(0, ghost_point.IndexOf("|"))) / 1000;
                ghost_point = ghost_point.Remove(0, ghost_point.IndexOf("|") + 1);
                g_pox = System.Convert.ToSingle(ghost_point.Substring(0, ghost_point.IndexOf("|"))) / 1000;
                ghost_point = ghost_point.Remove(0, ghost_point.IndexOf("|") + 1);
                g_poy = System.Convert.ToSingle(ghost_point.Substring(0, ghost_point.IndexOf("|"))) / 1000;
                ghost_point = ghost_point.Remove(0, ghost_point.IndexOf("|") + 1);
                g_kppox = System.Convert.ToSingle(ghost_point.Substring(0, ghost_point.IndexOf("|"))) / 1000;
                ghost_point = ghost_point.Remove(0, ghost_point.IndexOf("|") + 1);
                g_kppoy = System.Convert.ToSingle(ghost_point.Substring(0, ghost_point.IndexOf("|"))) / 1000;
                ghost_point = ghost_point.Remove(0, ghost_point.IndexOf("|") + 1);
                g_ktpox = System.Convert.ToSingle(ghost_point.Substring(0, ghost_point.IndexOf("|"))) / 1000;
                ghost_point = ghost_point.Remove(0, ghost_point.IndexOf("|") + 1);
                g_ktpoy = System.Convert.ToSingle(ghost_point.Substring(0, ghost_point.IndexOf("|"))) / 1000;
                ghost_point = ghost_point.Remove(0, ghost_point.IndexOf("|") + 1);
                g_side = System.Convert.ToInt32(ghost_point.Substring(0, ghost_point.IndexOf("|")));
                ghost_point = ghost_point.Remove(0, ghost_point.IndexOf("|") + 1);
                g_roz = System.Convert.ToSingle(ghost_point.Substring(0, ghost_point.IndexOf("/"))) / 10000;
            }
            // Interpolation fraction = (elapsed - g_time_last) / (g_time - g_time_last). For
            // example, if the previous span ended at 1.0 s, the target is 1.25 s and elapsed is
            // 1.1 s, the fraction is 0.1 / 0.25 = 0.4. Vector3.Lerp and Mathf.LerpAngle clamp it
            // to the range 0 to 1.
            if ((Time.time - start_point) <= g_time)
            {

				// Abs keeps the scale's size, so only its sign follows the recorded side.
				GameObject fi = GameObject.Find("gh");
				Vector3 temp_scale = fi.transform.localScale;
				temp_scale.x = Mathf.Abs(temp_scale.x) * g_side;
				fi.transform.localScale = temp_scale;

                dist = (Time.time - start_point) - g_time_last;
                jour = dist / (g_time - g_time_last);
                ghost.transform.position = Vector3.Lerp(curr_pos, new Vector3(g_pox, g_poy, 0), jour);
                ghost.transform.eulerAngles = new Vector3(0, 0, Mathf.LerpAngle(curr_rot.z, g_roz, jour));
                wp.transform.position = Vector3.Lerp(curr_poswp, new Vector3(g_kppox, g_kppoy, 0), jour);
                wt.transform.position = Vector3.Lerp(curr_poswt, new Vector3(g_ktpox, g_ktpoy, 0), jour);
            }
            else
            {
                // The target time has passed, so this snapshot is dropped and the current time
                // becomes the start of the next span.
                ghost_point = string.Empty;
                g_time_last = (Time.time - start_point);
            }
        }
        else
        {
            return;
        }
    }
	
	/// <summary>
	/// Appends one snapshot in the format run_ghost parses, and resets next_point so the 0.25 s
	/// spacing in Update counts from now.
	/// </summary>
	public void write_points()
    {
	    next_point = Time.time;

        int side = Camera.main.GetComponent<SmoothFollow2D>().get_side();
        // Casting to int truncates toward zero: x 3.4567 becomes 3456, and a rotation of 90.5
        // degrees (eulerAngles.z, in the range 0 to 360) becomes 905000.
        _dane.build_replay = _dane.build_replay + ((int)((next_point - start_point) * 1000)).ToString() + "|" +
        ((int)(this.gameObject.transform.position.x * 1000)).ToString() + "|" +
        ((int)(this.gameObject.transform.position.y * 1000)).ToString() + "|" +
        ((int)(kolo_przod.transform.position.x * 1000)).ToString() + "|" +
        ((int)(kolo_przod.transform.position.y * 1000)).ToString() + "|" +
        ((int)(kolo_tyl.transform.position.x * 1000)).ToString() + "|" +
        ((int)(kolo_tyl.transform.position.y * 1000)).ToString() + "|" +
        side.ToString() + "|" + 
        ((int)(this.gameObject.transform.eulerAngles.z * 10000)).ToString() + "/";
    }

    void FixedUpdate()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Escape toggles pause when the key is released. On the frame pausing happens, the check
        // below returns at once.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Time.timeScale == 1f)
            {
                stop_game_time();
            }
            else
            {
                start_game_time();
            }
        }
        // While paused, nothing below runs: no recording, ghost, timer, shortcut keys or driving.
        if (Time.timeScale == 0)
        {
            return;
        }
        
        // Records a snapshot once at least 0.25 s have passed since the last one, for example at
        // the first frame at or after 10.25 s when next_point is 10.0. This only happens after the
        // start flag.
        if (Time.time >= next_point + 0.25f && start_point != 0)
        {
            write_points();
        }

        // Ghost playback needs a stored replay, a started run and a level other than 0.
        if (_dane.is_replay == true && start_point != 0 && _dane.level != 0)
        {
            run_ghost();
        }

        // measuring
        if (is_measure == true)
        {
            // Live timer shown with the same truncation to hundredths as the final time.
            time_measure_finish = Time.time;
            total_time_finished = Mathf.Floor((time_measure_finish - time_measure_start) * 100) / 100;
            time_show.text = total_time_finished.ToString("F2");
        }

        // Returns to the menu. Setting level to 0 tells the menu which screen to show via
        // menu_type, and also blocks the R reload and the ghost.
        if (Input.GetKey(KeyCode.M))
        {
            _dane.level = 0;
            _dane.menu_type = "main_menu";
            SceneManager.LoadScene("menu");
        }

        // T cycles range_highscore from "d" to "a", "a" to "m" and "m" to "d", then asks for fresh
        // scores. Any other value stays unchanged.
        if (Input.GetKey(KeyCode.T) && Time.time > last_reset_time + 0.5f)
        {
            last_reset_time = Time.time;
            // The "m" branch produces "d", which the following "a" test no longer matches, so each
            // press advances exactly one step.
            if (_dane.range_highscore == "d")
            {
                _dane.range_highscore = "a";
            }
            else
            {
                if (_dane.range_highscore == "m")
                {
                    _dane.range_highscore = "d";
                }
                if (_dane.range_highscore == "a")
                {
                    _dane.range_highscore = "m";
                }
            }
			
            Camera.main.GetComponent<HSController>().get_score();

        }
        
		// Runs before the button flags are consumed further down in the same frame.
		check_touch();
		
        // Y toggles the highscore and info texts together and stores the choice in highscore_text.
        if (Input.GetKey(KeyCode.Y) && Time.time > last_reset_time + 0.5f)
        {
			last_reset_time = Time.time;
            Text hs = GameObject.Find("Canvas/highscore").GetComponent<Text>();
            // transform.Find can reach the info child even when that child is inactive, unlike
            // GameObject.Find.
            Text info = GameObject.Find("Canvas").transform.Find("info").GetComponent<Text>();

            if (hs != null)
            {
                if (hs.enabled == true)
                {
                    hs.enabled = false;
                    info.enabled = false;
                    _dane.highscore_text = false;
                }
                else
                {
                    hs.enabled = true;
                    info.enabled = true;
                    _dane.highscore_text = true;
                }
            }


        }
		
		
        // Flips the car to face the other way, at most once per second; the camera's change_side
        // result is stored as the new side.
        if (Input.GetKey(KeyCode.E) || switch_butt == true)
        {
            if (Time.time > timechange_side + 1.0f)
            {
                timechange_side = Time.time;
				
				_dane.side = Camera.main.GetComponent<SmoothFollow2D>().change_side();
				
				// The car parts are parented under a temporary object at the body's position and
				// rotation. Negating its x scale mirrors them about the body, and because
				// reparenting keeps world transforms, the mirrored pose survives the move back
				// under CAR.
				GameObject newParent = new GameObject();
				newParent.transform.position = calywoz.transform.position;
				newParent.transform.rotation = calywoz.transform.rotation;
				calywoz.transform.parent = newParent.transform;
				kolo_przod.transform.parent = newParent.transform;
				kolo_tyl.transform.parent = newParent.transform;
				ant1.transform.parent = newParent.transform;
				ant2.transform.parent = newParent.transform;
				Vector3 parentScale = newParent.transform.localScale;
				parentScale.x *= -1;
				newParent.transform.localScale = parentScale;
				GameObject tempParent = newParent;
				newParent = GameObject.Find("CAR");
				calywoz.transform.parent = newParent.transform;
				kolo_przod.transform.parent = newParent.transform;
				kolo_tyl.transform.parent = newParent.transform;
				ant1.transform.parent = newParent.transform;
				ant2.transform.parent = newParent.transform;
				newParent = null;
				Destroy(tempParent);
            }
			// Cleared even when the cooldown blocks the flip, so a touch does not wait and trigger
			// a flip later.
			switch_butt = false;
        }

        // Reloads the current level scene, but only 2 s after last_reset_time, which Start sets at
        // load and the T and Y keys refresh.
        if (Input.GetKey(KeyCode.R) && Time.time > last_reset_time + 2.0f)
        {
            if (_dane.level != 0)
            {
                SceneManager.LoadScene("lvl" + Convert.ToString(_dane.level));
            }
        }

        // Keyboard and touch inputs feed the same calls, and each touch flag is cleared once used.
        // Left and right can both act in the same frame.
        if (Input.GetKey(KeyCode.Space) || jump_butt == true)
        {
            go_jump();
			jump_butt = false;
        }
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow) || right_butt == true)
        {
            go_right();
			right_butt = false;
        }
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow) || left_butt == true)
        {
            go_left();
			left_butt = false;
        }
    }
}
