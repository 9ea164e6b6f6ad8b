/*
 * Slides this object horizontally between four slots 1.5 units apart, going left from its start.
 * Each frame it moves 10 units per second toward the chosen slot, snapping onto it when the next
 * step would overshoot.
 */
using UnityEngine;

public class DigitMove : MonoBehaviour
{
	int offset = 0;

	Vector3 slideamount;
	Vector3 DestPos;
	Vector3[] Positions = new Vector3[4];
	
	float distpersec = 10;
	float leeway = 0.1f;
	
	float slidedist = -1.5f;
	
	public void ChangeOffset(int upordown)
	{
		// Offset accumulates across calls, so callers must keep it within 0 to 3, the range of
		// Positions.
		offset += upordown;
		DestPos = Positions[offset];
	}
	
	// Use this for initialization
	void Start () 
	{
		DestPos = transform.localPosition;
		slideamount = new Vector3(slidedist, 0, 0);
		Positions[0] = transform.localPosition;
		// Each slot is 1.5 further left; e.g. start x = 2 gives slots 2, 0.5, -1 and -2.5.
		Positions[1] = Positions[0] + slideamount;
		Positions[2] = Positions[1] + slideamount;
		Positions[3] = Positions[2] + slideamount;
		
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (transform.localPosition.x > DestPos.x)
		{
			// Snaps when this frame's step would pass the target; e.g. at x 0.5, target 0.4 and
			// step 0.2 it lands exactly on 0.4.
			if (transform.localPosition.x - distpersec * Time.deltaTime <= DestPos.x)
			{
				transform.localPosition = DestPos;
			}
			else
			{
				transform.localPosition -= new Vector3(distpersec * Time.deltaTime, 0, 0);
			}
		}
		else if (transform.localPosition.x < DestPos.x)
		{
			if (transform.localPosition.x + distpersec * Time.deltaTime >= DestPos.x)
			{
				transform.localPosition = DestPos;
			}
			else
			{
				transform.localPosition += new Vector3(distpersec * Time.deltaTime, 0, 0);
			}
		}
	}
}
