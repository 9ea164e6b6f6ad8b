using UnityEngine;

/// <summary>
/// Shows the average frames per second over each updateInterval on a TextMesh.
/// </summary>
public class FPScounter : MonoBehaviour {

	// Attach this to a TextMesh to make a frames/second indicator.
	//
	// It calculates frames/second over each updateInterval,
	// so the display does not keep changing wildly.
	//
	// It is also fairly accurate at very low FPS counts (<10).
	// We do this not by simply counting frames per interval, but
	// by accumulating FPS for each frame. This way we end up with
	// corrent overall FPS even if the interval renders something like
	// 5.5345://4 new frames.
	
	public float updateInterval = 0.5F;

	private float accum   = 0; // FPS accumulated over the interval
	private int   frames  = 0; // Frames drawn over the interval
	private float timeleft = 0; // Left time for current interval
	
	private TextMesh textm;

	void  Start ()
	{
		timeleft = updateInterval;
		textm = GetComponent<TextMesh>();
	}
	
	void  Update ()
	{
		timeleft -= Time.deltaTime;
		// Summing instantaneous FPS per frame and dividing by frames gives a mean. At 0.5s
		// intervals with 30 frames of 60 FPS, accum is 1800 and the display is 60.00.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			
			textm.text = (accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
