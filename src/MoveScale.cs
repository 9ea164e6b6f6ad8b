/*
 * StartChange starts a 1.5 s interpolation of local position and scale from the current pose to a
 * fixed goal pose. At the end, the pose snaps to the goal, which becomes the new start, and the
 * goal becomes the pose recorded in Start. Successive StartChange calls therefore alternate
 * between the two poses.
 */
using UnityEngine;

public class MoveScale : MonoBehaviour {
	float changeTime = 1.5f;
	float nowtime = 0;
	bool change = false;
	Vector3 reallyorigscale;
	Vector3 reallyorigpos;
	Vector3 origscale;
	Vector3 origpos;

	Vector3 goalscale;
	Vector3 goalpos;
	
	public void StartChange(){
		change = true;
		moving = true;
	}
	// Use this for initialization
	void Start () {
		reallyorigscale = origscale = this.transform.localScale;
		reallyorigpos = origpos = this.transform.localPosition;
		goalpos = new Vector3 (13.48f, -22.7f, -20.439f);
		goalscale = new Vector3 (0.7f, 0.7f, 1f);
		
	}
	
	public void Reset(){
		
	}
	
	// Update is called once per frame
	
	
	void Update () {
		if (change) {
			DoChange ();
		}
	}
	
	bool moving;
	
	void DoChange() {
		nowtime += Time.deltaTime;
		float Ratio;
		if (nowtime >= changeTime) {
			this.transform.localPosition = origpos = goalpos;
			this.transform.localScale = origscale = goalscale;

			goalpos = reallyorigpos;
			goalscale = reallyorigscale;

			change = false;
			moving = false;
			nowtime = 0;
			
		} else {
			// At 0.75 s the ratio is 0.5, halfway between the two poses.
			Ratio = nowtime / changeTime;
			this.transform.localPosition = Vector3.Lerp (origpos, goalpos, Ratio);
			this.transform.localScale = Vector3.Lerp(origscale, goalscale, Ratio);
		}
	}
}
