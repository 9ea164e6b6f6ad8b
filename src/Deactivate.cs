/*
 * Deactivates the game object it sits on whenever Deactivator is called.
 */
using UnityEngine;

public class Deactivate : MonoBehaviour {
	
	public void Deactivator()
	{
		gameObject.SetActive(false);
	}
}
