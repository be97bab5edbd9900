/*
 * Sits on a wheel and passes ground contact to the player component on the woz object. While the
 * wheel stays against anything tagged ground or elewator, ground_touch is set true each frame, and
 * it is set false when that contact ends.
 */
using UnityEngine;

public class wheel : MonoBehaviour {
	
	GameObject kolo_przod, kolo_tyl, calywoz, ant1, ant2, car_contener;
	
	void Start () {
		calywoz = GameObject.Find("woz");
		kolo_przod = GameObject.Find("kolo_przod");
		kolo_tyl = GameObject.Find("kolo_tyl");
		ant1 = GameObject.Find("antenna1");
		ant2 = GameObject.Find("antenna2");
		car_contener = GameObject.Find("CAR");
	}
	
	void Update () {

	}

	void OnCollisionStay2D (Collision2D coll){
		if(coll.gameObject.tag == "ground" || coll.gameObject.tag == "elewator"){
			calywoz.GetComponent<player>().ground_touch = true;
		}
	}
	void OnCollisionExit2D (Collision2D coll){
		if(coll.gameObject.tag == "ground" || coll.gameObject.tag == "elewator"){
			calywoz.GetComponent<player>().ground_touch = false;
		}
	}
	void OnCollisionEnter2D (Collision2D coll){
		if(coll.gameObject.tag == "ground" || coll.gameObject.tag == "elewator"){
			calywoz.GetComponent<player>().ground_touch = true;
		}
	}
}
