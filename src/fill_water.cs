/*
 * While a wheel-tagged collider stays in this trigger, the water object rises and grows until its
 * y scale reaches 2.4. Leaving the trigger pauses the rise.
 */
using UnityEngine;
using FyberPlugin;
using FyberLitJson;
using UnityEngine.UI;

public class fill_water : MonoBehaviour
{

	public GameObject water;
	
	private bool is_active;

	// Use this for initialization
	void Start ()
	{
		water = GameObject.Find ("water");
		is_active = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (is_active) {
			if (water.transform.localScale.y < 2.4f) {
				// Position and scale grow by the same step, scaled by deltaTime, so the rate is
				// about 0.3 units per second whatever the frame rate.
				water.transform.position += new Vector3 (0, 0.3f * Time.deltaTime, 0);
				water.transform.localScale += new Vector3 (0, 0.3f * Time.deltaTime, 0);
			}
		}
	}
	
	void OnTriggerStay2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "wheel") {
			is_active = true;
		}
		
	}
	
	
	
	void OnTriggerExit2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "wheel") {
			is_active = false;
		}
		
	}
	
}
