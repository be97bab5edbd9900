/*
 * Lets the body fall time_to_drop seconds after the rear wheel first touches it by switching its
 * Rigidbody2D off kinematic.
 */
using UnityEngine;
using FyberPlugin;
using FyberLitJson;
using UnityEngine.UI;

public class fall_down : MonoBehaviour
{

	public float time_to_drop;
	
	private float curr_time;
	
	private bool drop;

	void Start ()
	{
		curr_time = Time.time + 10000.0f;
	}
	
	void Update ()
	{
		if (Time.time > curr_time + time_to_drop) {
			gameObject.GetComponent<Rigidbody2D> ().isKinematic = false;
		}
	}
	

	private void OnCollisionEnter2D (Collision2D coll)
	{
		if (coll.gameObject.name == "kolo_tyl") {
			if (!drop) {
				// Only the first contact records the time, so later bumps do not delay the drop.
				curr_time = Time.time;
			}
			
			drop = true;
		}
	}

}
