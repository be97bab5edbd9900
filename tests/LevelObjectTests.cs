/*
 * Checks level scripts one at a time: each test builds the objects a script acts on with obj,
 * block and hinge, adds the script, sends it collision or trigger messages through Game.send, then
 * runs frames and reads positions, scales, isKinematic, motors or joint limits. Tests that involve
 * the car load a level first so the CAR parts exist. Objects are found by name, so each name must
 * match what the test later addresses.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelObjectTests : Game
{
	/// <summary>
	/// Passes null as the first argument to Scenes.add, along with the name, position and component
	/// types.
	/// </summary>
	static GameObject obj (string name, float x, float y, params Type[] types)
	{
		return Scenes.add (null, name, x, y, types);
	}

	static Rigidbody2D block (string name)
	{
		Rigidbody2D r = obj (name, 0, 0, typeof(Rigidbody2D)).GetComponent<Rigidbody2D> ();
		// Kinematic so the body stays put; the tests read isKinematic turning false as the script
		// dropping it.
		r.isKinematic = true;
		return r;
	}

	static HingeJoint2D hinge (string name)
	{
		return obj (name, 0, 0, typeof(HingeJoint2D)).GetComponent<HingeJoint2D> ();
	}

	static float y (string path)
	{
		// World height, unlike Game.at, which reads localPosition.
		return GameObject.Find (path).transform.position.y;
	}

	[Fact]
	public void the_lift_carries_the_car_up_to_19_8 ()
	{
		level (10);
		obj ("lift", 83, 10, typeof(elewator_run));
		frames ();
		float car = y ("CAR/woz");
		send ("lift", "OnCollisionEnter2D", "CAR/kolo_tyl");
		frames (32);
		// From y 10 the lift reaches 15 after 32 frames and sits exactly at its 19.8 cap after 80
		// more, carrying the car up about 9.8.
		Assert.Equal (15, y ("lift"), 2);
		frames (80);
		Assert.Equal (19.8f, y ("lift"));
		Assert.InRange (y ("CAR/woz") - car, 9.7f, 10.1f);
	}

	[Fact]
	public void the_platform_waits_then_carries_the_car_right_up_left_and_stops ()
	{
		level (12);
		GameObject p = obj ("platform", 150, 20, typeof(elewator_simple_run));
		frames ();
		send ("platform", "OnCollisionEnter2D", "CAR/kolo_tyl");
		// For 64 frames after the touch the platform does not move; 128 frames later it is about 5
		// to the right.
		frames (64);
		Assert.Equal (150, p.transform.position.x);
		frames (128);
		Assert.InRange (p.transform.position.x, 155, 155.1f);
		frames (900);
		Vector3 end = p.transform.position;
		// After 900 more frames it is back left of 155.5 and above 40, and the next 64 frames
		// leave it exactly where it is.
		Assert.True (end.x < 155.5f && end.y > 40);
		frames (64);
		Assert.Equal (end.ToString (), p.transform.position.ToString ());
		// end.y - 20 is the platform's rise, and the car is expected at 1.5 plus that rise.
		Assert.Equal (end.y - 20 + 1.5f, y ("CAR/woz"), 2);
	}

	[Fact]
	public void a_touched_object_drops_after_its_delay ()
	{
		level (3);
		Rigidbody2D r = block ("bridge");
		r.gameObject.AddComponent<fall_down> ().time_to_drop = 1;
		frames ();
		// With time_to_drop 1, the block is still kinematic after 60 frames and dynamic by 70.
		send ("bridge", "OnCollisionEnter2D", "CAR/kolo_przod");
		send ("bridge", "OnCollisionEnter2D", "CAR/kolo_tyl");
		frames (60);
		Assert.True (r.isKinematic);
		frames (10);
		Assert.False (r.isKinematic);
	}

	[Fact]
	public void water_rises_while_a_wheel_is_inside_up_to_2_4 ()
	{
		level (5);
		GameObject water = obj ("water", 0, -5);
		obj ("pool", 0, 0, typeof(fill_water));
		frames ();
		// One stay message is enough: the water keeps growing until an exit arrives, reaching a y
		// scale of 1.3 after 64 frames, and then holds. The rear wheel counts too.
		send ("pool", "OnTriggerStay2D", "CAR/kolo_przod");
		frames (64);
		float risen = water.transform.localScale.y;
		Assert.Equal (1.3f, risen, 2);
		send ("pool", "OnTriggerExit2D", "CAR/kolo_przod");
		frames (64);
		Assert.Equal (risen, water.transform.localScale.y);
		send ("pool", "OnTriggerStay2D", "CAR/kolo_tyl");
		frames (640);
		Assert.InRange (water.transform.localScale.y, 2.4f, 2.41f);
	}

	[Fact]
	public void only_the_crate_drops_the_ramp ()
	{
		level (6);
		Rigidbody2D ramp = block ("ramp_fall");
		obj ("ramp", 0, 0, typeof(ramp_trig));
		block ("Crate");
		// The car body's hit leaves ramp_fall kinematic; only the Crate releases it.
		send ("ramp", "OnCollisionEnter2D", "CAR/woz");
		Assert.True (ramp.isKinematic);
		send ("ramp", "OnCollisionEnter2D", "Crate");
		Assert.False (ramp.isKinematic);
	}

	[Fact]
	public void a_wheel_flips_gravity_and_a_second_entry_flips_it_back ()
	{
		level (19);
		obj ("switch", 0, 0, typeof(trg_gravity_lvl19));
		// The body entering leaves gravity at 1; a rear wheel flips all three car parts to -1, and
		// the front wheel's later entry restores 1.
		send ("switch", "OnTriggerEnter2D", "CAR/woz");
		Assert.Equal (1, find<Rigidbody2D> ("CAR/woz").gravityScale);
		send ("switch", "OnTriggerEnter2D", "CAR/kolo_tyl");
		foreach (string part in new[] { "CAR/woz", "CAR/kolo_przod", "CAR/kolo_tyl" }) {
			Assert.Equal (-1, find<Rigidbody2D> (part).gravityScale);
		}
		send ("switch", "OnTriggerEnter2D", "CAR/kolo_przod");
		Assert.Equal (1, find<Rigidbody2D> ("CAR/kolo_przod").gravityScale);
	}

	[Fact]
	public void the_bear_trap_drops_its_five_blocks_on_any_other_touch ()
	{
		// No level is needed. A touch by the separate rock_block leaves the five blocks kinematic;
		// one by rock_block3 drops all five.
		obj ("trap", 0, 0, typeof(trig_block_fall_lvl14));
		Rigidbody2D[] blocks = new Rigidbody2D[5];
		for (int i = 0; i < 5; i++) {
			blocks [i] = block ("rock_block" + (i + 1));
		}
		block ("rock_block");
		send ("trap", "OnCollisionEnter2D", "rock_block");
		Assert.True (blocks [4].isKinematic);
		send ("trap", "OnCollisionEnter2D", "rock_block3");
		Assert.All (blocks, b => Assert.False (b.isKinematic));
	}

	[Fact]
	public void any_touch_starts_the_catapult_motor ()
	{
		HingeJoint2D c = hinge ("catapult");
		c.gameObject.AddComponent<trig_catapult> ();
		block ("stone");
		send ("catapult", "OnCollisionEnter2D", "stone");
		Assert.True (c.useMotor);
	}

	[Fact]
	public void anything_entering_drops_the_three_crates ()
	{
		obj ("trigger", 0, 0, typeof(trig_crate_fall_16lvl));
		Rigidbody2D[] crates = { block ("Crate_1"), block ("Crate_2"), block ("Crate_3") };
		obj ("anything", 0, 0, typeof(Collider2D));
		// The entering object carries only a Collider2D, and that is enough to drop all three
		// crates.
		send ("trigger", "OnTriggerEnter2D", "anything");
		Assert.All (crates, c => Assert.False (c.isKinematic));
	}

	[Fact]
	public void the_brace_pushes_while_switch2_is_held_and_switch1_runs_the_ramp ()
	{
		level (15);
		// The same script goes on all three objects, which must behave differently and are told
		// apart only by their names.
		foreach (string name in new[] { "Brace", "switch1", "switch2" }) {
			obj (name, 0, 0, typeof(trig_crate_jump));
		}
		HingeJoint2D ramp = hinge ("ramp_lock");
		Rigidbody2D crate = obj ("Crate1", 0, 0, typeof(Rigidbody2D), typeof(Collider2D)).GetComponent<Rigidbody2D> ();
		obj ("Crate2", 0, 0, typeof(Collider2D));
		frames ();
		send ("switch2", "OnTriggerStay2D", "Crate1");
		send ("Brace", "OnCollisionEnter2D", "CAR/kolo_przod");
		send ("Brace", "OnCollisionEnter2D", "Crate1");
		send ("Brace", "OnCollisionExit2D", "CAR/kolo_przod");
		frames (64);
		// With Crate1 on switch2 and touching the Brace, it gets no lift for 64 frames, then a
		// vertical velocity of 1000 by 66 frames later, which it keeps after leaving switch2.
		Assert.Equal (0, crate.velocity.y);
		frames (66);
		Assert.Equal (1000, crate.velocity.y);
		send ("switch2", "OnTriggerExit2D", "Crate1");
		frames (140);
		Assert.Equal (1000, crate.velocity.y);

		// Crate2 on switch1 runs the ramp_lock motor, and its exit stops it with no frame in
		// between.
		send ("switch1", "OnTriggerEnter2D", "Crate2");
		frames ();
		Assert.True (ramp.useMotor);
		send ("switch1", "OnTriggerExit2D", "Crate2");
		Assert.False (ramp.useMotor);
	}

	[Fact]
	public void crates_on_the_switches_start_and_drop_the_ramps ()
	{
		HingeJoint2D ramp1 = hinge ("ramp1_run"), ramp2 = hinge ("ramp2_run");
		Rigidbody2D body2 = ramp2.gameObject.AddComponent<Rigidbody2D> (), body3 = block ("ramp3_run");
		body2.isKinematic = true;
		obj ("sw1", 0, 0, typeof(trig_ramp_20lvl));
		obj ("sw2", 0, 0, typeof(trig_ramp_20lvl));
		obj ("crate1", 0, 0, typeof(Collider2D));
		obj ("crate2", 0, 0, typeof(Collider2D));
		// The pairing is crossed: crate2 on sw1 starts only ramp1; crate1 on sw2 then starts ramp2
		// and releases the ramp2 and ramp3 bodies.
		send ("sw1", "OnTriggerEnter2D", "crate2");
		Assert.True (ramp1.useMotor && !ramp2.useMotor);
		send ("sw2", "OnTriggerEnter2D", "crate1");
		Assert.True (ramp2.useMotor && !body2.isKinematic && !body3.isKinematic);
	}

	[Fact]
	public void the_crate_on_the_switch_lowers_platform3s_limit ()
	{
		HingeJoint2D platform = hinge ("platform3");
		obj ("switch", 0, 0, typeof(trig_ramp_lvl13));
		obj ("Crate", 0, 0, typeof(Collider2D));
		// The lower limit is -75 while the Crate stays on the switch, and 5 once it exits.
		send ("switch", "OnTriggerStay2D", "Crate");
		Assert.Equal (-75, platform.limits.min);
		send ("switch", "OnTriggerExit2D", "Crate");
		Assert.Equal (5, platform.limits.min);
	}

	[Fact]
	public void the_rotor_moves_the_finish_limit_to_its_bound_and_stops_after_contact ()
	{
		HingeJoint2D platform = hinge ("platform_finish2");
		Rigidbody2D rotor = obj ("rotor", 0, 0, typeof(Rigidbody2D), typeof(trig_rotor)).GetComponent<Rigidbody2D> ();
		block ("stone");
		frames ();
		send ("rotor", "OnCollisionEnter2D", "stone");
		// The lower limit reaches -10 by 128 frames and is pinned at -16 after 192 more; spinning
		// the rotor at -90 brings it back to -11 within 64 frames, and ending the contact stops
		// the rotor.
		frames (128);
		Assert.Equal (-10, platform.limits.min, 1);
		frames (192);
		Assert.Equal (-16, platform.limits.min);
		rotor.angularVelocity = -90;
		frames (64);
		Assert.Equal (-11, platform.limits.min, 1);
		send ("rotor", "OnCollisionExit2D", "stone");
		frames (70);
		Assert.Equal (0, rotor.angularVelocity);
	}

	[Fact]
	public void both_switches_open_the_tricky_lock ()
	{
		HingeJoint2D locker = hinge ("ramp_lock");
		Rigidbody2D crate1 = block ("Crate1"), crate2 = block ("Crate2");
		obj ("switch1", 0, 0, typeof(trig_tricky_lock));
		obj ("switch2", 0, 0, typeof(trig_tricky_lock));
		// The wheel is recognised by its tag. Touching switch2 alone changes nothing; touching
		// switch1 afterwards starts the motor and drops both crates.
		obj ("wheel", 0, 0).tag = "wheel";
		send ("switch2", "OnCollisionEnter2D", "wheel");
		Assert.False (locker.useMotor || !crate1.isKinematic);
		send ("switch1", "OnCollisionEnter2D", "wheel");
		Assert.True (locker.useMotor && !crate1.isKinematic && !crate2.isKinematic);
	}

	[Fact]
	public void the_ad_manager_keeps_itself_across_scene_loads ()
	{
		admanager a = obj ("admanager", 0, 0, typeof(admanager)).GetComponent<admanager> ();
		frames ();
		// Loading the menu must keep the same admanager instance and its object.
		menu ();
		Assert.Same (a, admanager.Instance);
		Assert.NotNull (GameObject.Find ("admanager"));
	}
}
