/*
 * While the game isn't paused, lowers this object at rate units per second and then moves the
 * child physics body to the child's new transform position.
 */
using UnityEngine;

public class DestroyerMove : MonoBehaviour {
	
	public GameManager man;
	public float rate = 1.0f;
	
	private LPBody bod;
	// Use this for initialization
	void Start () 
	{
		man = FindObjectOfType<GameManager>();
		bod = GetComponentInChildren<LPBody>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!GameManager.Paused)
		{
			transform.position += Vector3.down * Time.deltaTime * rate;
			// The physics body doesn't follow the transform by itself, so its position is pushed
			// each frame.
			LPAPIBody.SetBodyPosition(bod.GetPtr(), bod.gameObject.transform.position.x, bod.gameObject.transform.position.y);
		}
	}
}
