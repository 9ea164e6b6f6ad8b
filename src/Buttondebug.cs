/*
 * Logs a fixed message to the console each time doop is called.
 */
using UnityEngine;

public class Buttondebug : MonoBehaviour {

	public Buttondebug()
	{
	}
	
	public void doop()
	{
		Debug.Log ("doop");
	}
}
