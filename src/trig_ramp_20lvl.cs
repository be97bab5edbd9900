/*
 * One script serves two switch triggers, chosen by object name. When crate1 or crate2 enters sw1,
 * ramp1_run's hinge motor starts. When either enters sw2, ramp2_run's motor starts and ramp2_run
 * and ramp3_run become dynamic. Nothing here stops them.
 */
using UnityEngine;

public class trig_ramp_20lvl : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter2D (Collider2D coll){
		if(gameObject.name == "sw1"){
			if(coll.gameObject.name == "crate1" || coll.gameObject.name == "crate2") {
				GameObject.Find("ramp1_run").GetComponent<HingeJoint2D>().useMotor = true;
			}
		}
		if(gameObject.name == "sw2"){
			if(coll.gameObject.name == "crate1" || coll.gameObject.name == "crate2") {
				GameObject.Find("ramp2_run").GetComponent<HingeJoint2D>().useMotor = true;
				GameObject.Find("ramp2_run").GetComponent<Rigidbody2D>().isKinematic = false;
				GameObject.Find("ramp3_run").GetComponent<Rigidbody2D>().isKinematic = false;
			}
		}
	}
}
