/*
 * Holds a level time, 30 by default, and returns the name of the loaded scene.
 */
using UnityEngine;

public class LevelDetails : MonoBehaviour {

	public float LvlTime = 30;

	public string Name(){
		return Application.loadedLevelName;
	}
}
