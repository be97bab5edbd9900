/*
 * Any collision from an object not named rock_block turns the five rock blocks from kinematic to
 * dynamic, so they start falling under physics.
 */
using UnityEngine;

public class trig_block_fall_lvl14 : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter2D (Collision2D coll){
		if(coll.gameObject.name != "rock_block"){
			// If a block is missing, Find returns null and this line throws, which leaves the
			// later blocks kinematic.
			GameObject.Find("rock_block1").GetComponent<Rigidbody2D>().isKinematic = false;
			GameObject.Find("rock_block2").GetComponent<Rigidbody2D>().isKinematic = false;
			GameObject.Find("rock_block3").GetComponent<Rigidbody2D>().isKinematic = false;
			GameObject.Find("rock_block4").GetComponent<Rigidbody2D>().isKinematic = false;
			GameObject.Find("rock_block5").GetComponent<Rigidbody2D>().isKinematic = false;
		}
	}
}
