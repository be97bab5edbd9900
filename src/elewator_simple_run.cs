/*
 * Moves the elevator and the car together along a three-leg path once the car's rear wheel lands
 * on it. The first collision with the wheel sets a start time, and Update waits until then. It
 * moves right until x passes 170, then up until y passes 40, then left until x drops below 155.5,
 * and then stops. Each step moves the elevator and then passes the same offset to move_car so all
 * five car parts ride along.
 */
using UnityEngine;
using FyberPlugin;
using FyberLitJson;
using UnityEngine.UI;

public class elewator_simple_run : MonoBehaviour
{

	private int faza;
	private Vector3 ele;
	public bool runallowed;
	private float run_brake;


	void Start ()
	{
		// Places the start time far in the future so Update returns early until the wheel arrives.
		run_brake = Time.time + 10000.0f;

	}
	
	private void OnCollisionEnter2D(Collision2D coll)
	{
		
		if (coll.gameObject.name == "kolo_tyl") {
			if (!runallowed) {
				// Only the first contact sets the time. With the minus one second and Update's
				// three-second wait, motion begins about two seconds after contact.
				run_brake = Time.time - 1.0f;
			}
			
			runallowed = true;
		}
		
	}
	
	private Vector3 posit;
	
	private GameObject car;

	public void move_car (Vector3 pos)
	{
		car = GameObject.Find ("CAR/woz");
		car.transform.position += pos;
		car = GameObject.Find ("CAR/kolo_przod");
		car.transform.position += pos;
		car = GameObject.Find ("CAR/kolo_tyl");
		car.transform.position += pos;
		car = GameObject.Find ("CAR/antenna1");
		car.transform.position += pos;
		car = GameObject.Find ("CAR/antenna2");
		car.transform.position += pos;
		
	}
	
	void Update ()
	{
		
		if (Time.time < run_brake + 3.0f) {
			return;
		}

		ele = gameObject.transform.position;
		
		if (faza == 0) {
			posit = new Vector3 (5 * Time.deltaTime, 0, 0);
			ele = ele + posit;
			gameObject.transform.position = ele;
			move_car (posit);
			if (ele.x > 170.0f) {
				faza = 1;
			}
		}
		
		
		if (faza == 1) {
			posit = new Vector3 (0, 5 * Time.deltaTime, 0);
			ele = ele + posit;
			gameObject.transform.position = ele;
			move_car (posit);
			if (ele.y > 40.0f) {
				faza = 2;
			}
		}
		
		if (faza == 2) {
			posit = new Vector3 (-5 * Time.deltaTime, 0, 0);
			ele = ele + posit;
			gameObject.transform.position = ele;
			move_car (posit);
			if (ele.x < 155.5f) {
				faza = 3;
				// No branch handles phase 3, and pushing run_brake far ahead makes Update return
				// early from now on.
				run_brake = Time.time + 10000.0f;
			}
		}
		
	}
	
}
