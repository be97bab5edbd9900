/*
 * The rotor's spin drives platform_finish2's lower hinge limit. While something touches it, or
 * within one second after contact ends, roro moves 5 per second: down to -16 for non-negative
 * spin, up to 26 otherwise, so two seconds from 0 gives -10. Outside that window the rotor's spin
 * is set to zero.
 */
using UnityEngine;

public class trig_rotor : MonoBehaviour {
	GameObject ramp;

	bool rot;
	float roro;

	float slip = -100;

	// Use this for initialization
	void Start () {
		ramp = GameObject.Find("platform_finish2");
	}

	// Update is called once per frame
	void Update () {
		if(rot == false && Time.time >= slip + 1){
			gameObject.GetComponent<Rigidbody2D>().angularVelocity = 0;
		}else{
			if(gameObject.GetComponent<Rigidbody2D>().angularVelocity >= 0){
				roro -= 5 * Time.deltaTime;
				if(roro < -16){
					roro = -16;
				}
			}else{
				roro += 5 * Time.deltaTime;
				if(roro >= 26){
					roro = 26;
				}
			}
			JointAngleLimits2D lim1 = ramp.GetComponent<HingeJoint2D>().limits;
			lim1.min = roro;
				ramp.GetComponent<HingeJoint2D>().limits = lim1;
		}
	}

	void OnCollisionEnter2D (Collision2D coll){
		rot = true;
	}

	void OnCollisionStay2D (Collision2D coll){
		rot = true;
	}

	void OnCollisionExit2D (Collision2D coll){
		rot = false;
		slip = Time.time;
	}
}
