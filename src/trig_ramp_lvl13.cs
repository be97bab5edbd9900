/*
 * While Crate stays inside the object named switch, platform3's hinge lower limit is -75, which
 * lets it swing down; once Crate leaves, the limit returns to 5.
 */
using UnityEngine;

public class trig_ramp_lvl13 : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	void OnTriggerStay2D (Collider2D coll){
		if(gameObject.name == "switch")	{
			if(coll.gameObject.name == "Crate") {
				// limits comes back as a struct copy, so the edit only takes effect once it is
				// assigned back.
				JointAngleLimits2D lim1 = GameObject.Find("platform3").GetComponent<HingeJoint2D>().limits;
				lim1.min = -75;
				GameObject.Find("platform3").GetComponent<HingeJoint2D>().limits = lim1;
			}
		}
	}

	void OnTriggerExit2D (Collider2D coll){
		if(gameObject.name == "switch")	{
			if(coll.gameObject.name == "Crate") {
				JointAngleLimits2D lim1 = GameObject.Find("platform3").GetComponent<HingeJoint2D>().limits;
				lim1.min = 5;
				GameObject.Find("platform3").GetComponent<HingeJoint2D>().limits = lim1;
			}
		}
	}
}
