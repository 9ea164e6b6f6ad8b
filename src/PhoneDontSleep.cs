/*
 * Keeps the device screen from dimming or sleeping once this component starts.
 */
using UnityEngine;

public class PhoneDontSleep : MonoBehaviour
{
	
	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
}
