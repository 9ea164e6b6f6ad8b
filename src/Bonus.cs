/*
 * Floats a sprite upward at speed units per second for livetime seconds, then hides the sprite and
 * sets done.
 */
using UnityEngine;

public class Bonus : MonoBehaviour 
{
	public float livetime = 1.5f;
	private float nowtime;
	public float speed = 1.5f;
	
	public bool done;
	
	public void Initialise(float bonus)
	{
		
	}
	
	void Update()
	{
		// Elapsed time since the bonus appeared, compared against livetime each frame.
		nowtime += Time.deltaTime;
		if (nowtime >= livetime)
		{
			this.GetComponent<SpriteRenderer>().enabled = false;
			done = true;
		}
		else
		{
			transform.position += new Vector3(0.0f,speed * Time.deltaTime,0.0f);
		}
	}
}
