/*
 * Registers itself as the static Instance in Start and keeps its object alive across scene loads.
 */
using UnityEngine;

public class admanager : MonoBehaviour
{
	
	public static admanager Instance {
		get ;
		set ;
	}

	#region Unity lifecycle

	private void Start ()
	{

		Instance = this;		
		DontDestroyOnLoad (gameObject);
	}
	
	private void Update ()
	{
	
	}
	#endregion
}
