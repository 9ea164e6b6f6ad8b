/*
 * Activates every object in both assigned arrays when this component awakes, treating the two
 * lists identically.
 */
using UnityEngine;

public class ActivateOnWake : MonoBehaviour {
	
	public GameObject[] stufftowake;
	public GameObject[] stufftoalwayswake;
	
	void Awake () 
	{
		foreach(GameObject toWake in stufftowake)
		{
			toWake.SetActive(true);
		}
		foreach(GameObject toAlwaysWake in stufftoalwayswake)
		{
			toAlwaysWake.SetActive(true);
		}
	}
}
