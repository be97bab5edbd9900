using UnityEngine;

public class ramp_trig : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.name == "Crate")
        {
			GameObject to_rem = GameObject.Find("ramp_fall");

			to_rem.GetComponent<Rigidbody2D>().isKinematic = false;
        }
    }
}
