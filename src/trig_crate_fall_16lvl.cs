/*
 * Any collider that enters this trigger makes Crate_1, Crate_2 and Crate_3 non-kinematic so they
 * drop, because there is no tag or name filter.
 */
using UnityEngine;

public class trig_crate_fall_16lvl : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter2D (Collider2D coll){
		GameObject.Find("Crate_1").GetComponent<Rigidbody2D>().isKinematic = false;
		GameObject.Find("Crate_2").GetComponent<Rigidbody2D>().isKinematic = false;
		GameObject.Find("Crate_3").GetComponent<Rigidbody2D>().isKinematic = false;
	}
}
