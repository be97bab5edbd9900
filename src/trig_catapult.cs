/*
 * Any collision turns on this object's hinge motor and launches the catapult; nothing here turns
 * the motor off.
 */
using UnityEngine;

public class trig_catapult : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter2D (Collision2D coll){
		gameObject.GetComponent<HingeJoint2D>().useMotor = true;
	}
}
