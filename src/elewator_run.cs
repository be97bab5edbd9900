/*
 * Runs an elevator that lifts the car. When the object named "kolo_tyl" collides with this
 * platform while the platform is below y 19.8, run_allowed turns on. Update then moves the
 * platform and the five named CAR parts up at 10 units per second. Once above 19.8, the platform
 * snaps to (83, 19.8, 0) and stops.
 */
using UnityEngine;

public class elewator_run : MonoBehaviour
{
	public bool run_allowed;
	public float ele_wait;
	int direction;
	public float stay_elew;
	GameObject car;
	
	void Start ()
	{
		direction = -1;
		run_allowed = false;
	
		ele_wait = Time.time + 1000f;
		stay_elew = Time.time + 10000f;
	}

	void OnCollisionEnter2D (Collision2D coll)
	{
		if (coll.gameObject.name == "kolo_tyl") {
			if (run_allowed == false) {				
				// ele_wait records the time of the first contact while the elevator is not yet
				// running; Start initialised it 1000 seconds ahead.
				ele_wait = Time.time;

			}
			if (gameObject.transform.position.y < 19.8f) {
				run_allowed = true;
			}
		}		
	}

	void OnCollisionStay2D (Collision2D coll)
	{
		
	}

	void OnCollisionExit2D (Collision2D coll)
	{
	}

	void Update ()
	{
		
		if (run_allowed) {		
			Vector3 udt = new Vector3 (0, (10 * Time.deltaTime), 0);
			gameObject.transform.position += udt;
			
			// Each car part is moved by the same offset as the platform so the car rides along.
			car = GameObject.Find ("CAR/woz");
			car.transform.position += udt;
			
			car = GameObject.Find ("CAR/kolo_przod");
			car.transform.position += udt;
			
			car = GameObject.Find ("CAR/kolo_tyl");
			car.transform.position += udt;
			
			car = GameObject.Find ("CAR/antenna1");
			car.transform.position += udt;
			
			car = GameObject.Find ("CAR/antenna2");
			car.transform.position += udt;
			
		
		}
		
		if (gameObject.transform.position.y > 19.8f) {
			run_allowed = false;
			gameObject.transform.position = new Vector3 (83, 19.8f, 0);
		}
	}
}
