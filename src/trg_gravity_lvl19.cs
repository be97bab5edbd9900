/*
 * When a wheel enters this trigger, gravityScale on the car body and both wheels is negated, so 1
 * becomes -1 and a second entry flips it back.
 */
using UnityEngine;

public class trg_gravity_lvl19 : MonoBehaviour {
	GameObject woz, w1, w2;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter2D (Collider2D coll){
		if(coll.tag == "wheel"){
			woz = GameObject.Find("CAR/woz");
			w1 = GameObject.Find("CAR/kolo_przod");
			w2 = GameObject.Find("CAR/kolo_tyl");
			woz.GetComponent<Rigidbody2D>().gravityScale *= -1;
			w1.GetComponent<Rigidbody2D>().gravityScale *= -1;
			w2.GetComponent<Rigidbody2D>().gravityScale *= -1;
		}
	}
}
