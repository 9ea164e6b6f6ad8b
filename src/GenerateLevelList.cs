using UnityEngine;

/// <summary>
/// This component has no behaviour.
/// </summary>
public class GenerateLevelList : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	

}
