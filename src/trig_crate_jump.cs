/*
 * One script is shared by three objects, and each acts by its gameObject.name. On switch2, a wheel
 * or Crate1 inside the trigger sets jump_allow. On Brace, whichever wheel or Crate1 last touched
 * it is stored as jumper, and each frame Update reads switch2's jump_allow to push that object
 * upward. On switch1, Crate2 inside sets trig1, which keeps ramp_lock's hinge motor running until
 * Crate2 leaves. Start must find woz and ramp_lock before Update uses them.
 */
using UnityEngine;

public class trig_crate_jump : MonoBehaviour {
	private float last_jump;
	GameObject woz, ramp;

	public bool jump_allow;
	GameObject jumper;
	GameObject swt;

	public bool trig1;

	bool object_rdy;
	int touching;

	// Use this for initialization
	void Start () {
		last_jump = Time.time;
		woz = GameObject.Find("woz");
		ramp = GameObject.Find("ramp_lock");
	}
	
	// Update is called once per frame
	void Update () {

		if(gameObject.name == "Brace" && object_rdy){
			swt = GameObject.Find("switch2");
			// Pushes come at least two seconds apart: after a push at 3.0, the next can come at
			// 5.0 or later. Start's seed delays the first push by two seconds as well.
			if(swt.GetComponent<trig_crate_jump>().jump_allow == true && Time.time >= last_jump + 2f){
					if(jumper.tag == "wheel"){
						woz.GetComponent<Rigidbody2D>().AddForce(new Vector2(0,5000));
					}else{
						jumper.GetComponent<Rigidbody2D>().AddForce(new Vector2(0,1000));
					}
					last_jump = Time.time;
			}
			
		}
		
		if(trig1){
			ramp.GetComponent<HingeJoint2D>().useMotor = true;
		}

	}

	void OnTriggerStay2D (Collider2D coll){
		if(gameObject.name == "switch2"){
			if(coll.gameObject.tag == "wheel" || coll.gameObject.name == "Crate1"){
				jump_allow = true;
				
			}
		}
		if(gameObject.name == "switch1" && coll.gameObject.name == "Crate2"){
			trig1 = true;
		}
	}

	void OnTriggerExit2D (Collider2D coll){
		if(gameObject.name == "switch2"){
			if(coll.gameObject.tag == "wheel" || coll.gameObject.name == "Crate1"){
				jump_allow = false;
			}
		}
		if(gameObject.name == "switch1" && coll.gameObject.name == "Crate2"){
			trig1 = false;
			if(trig1 == false){
				ramp.GetComponent<HingeJoint2D>().useMotor = false;
			}
		}
	}

	void OnTriggerEnter2D (Collider2D coll){
		if(gameObject.name == "switch1" && coll.gameObject.name == "Crate2"){
			trig1 = true;
		}
	}

	void OnCollisionEnter2D (Collision2D coll){
		if(gameObject.name == "Brace"){
			if(coll.gameObject.tag == "wheel" || coll.gameObject.name == "Crate1"){
				object_rdy = true;
				jumper = coll.gameObject;
				touching++;
			}
		}
	}

	void OnCollisionExit2D (Collision2D coll){
		if(coll.gameObject.tag == "wheel" || coll.gameObject.name == "Crate1"){
			touching--;
			object_rdy = touching > 0;
		}
	}
}
