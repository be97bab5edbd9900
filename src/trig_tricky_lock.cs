/*
 * The script is shared by switch1 and switch2. A wheel hitting either one sets that switch's flag,
 * and then the components on both switch objects are checked. When the check passes, ramp_lock's
 * hinge motor starts and Crate1 and Crate2 turn dynamic so they fall.
 */
using UnityEngine;

public class trig_tricky_lock : MonoBehaviour {
	public bool trig1, trig2;
	GameObject tr1, tr2;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D (Collision2D coll){
		if(coll.gameObject.tag == "wheel"){
			if(gameObject.name == "switch1"){
				trig1 = true;
			}
			if(gameObject.name == "switch2"){
				trig2 = true;
			}
			tr1 = GameObject.Find("switch1");
			tr2 = GameObject.Find("switch2");
			if(tr1.GetComponent<trig_tricky_lock>().trig1 && tr2.GetComponent<trig_tricky_lock>().trig2){
				GameObject locker = GameObject.Find("ramp_lock");
				locker.GetComponent<HingeJoint2D>().useMotor = true;
				locker = GameObject.Find("Crate1");
				locker.GetComponent<Rigidbody2D>().isKinematic = false;
				locker = GameObject.Find("Crate2");
				locker.GetComponent<Rigidbody2D>().isKinematic = false;
			}
		}
	}
}
