/*
 * Schedules its own game object for destruction DestroyInSeconds after it awakes.
 */
using UnityEngine;

public class DestroyAfterX : MonoBehaviour {
	
	public float DestroyInSeconds = 3.0f;
	
	void Awake () 
	{
		Destroy(gameObject, DestroyInSeconds);
	}
}
