/*
 * Computes an orthographic size that fits the rectangle between two marker objects into the main
 * camera, and SetCamZoom applies a size.
 */
using UnityEngine;

public class CameraAspect : MonoBehaviour {
	
	public GameObject BR;
	public GameObject TL;
	public GameObject UIcam;
	
	public void SetCamZoom(float h)
	{
		Camera.main.orthographicSize = h;
	}
	
	public float DetermineCamSize(GameObject TopLeft, GameObject BottomRight)
	{
		float H = (TopLeft.transform.position.y - BottomRight.transform.position.y) / 2.0f;
		
		float W = (BottomRight.transform.position.x - TopLeft.transform.position.x) / 2.0f;
		
		float camZoom;
		
		// Compares camera aspect with the rectangle's W/H; e.g. W=8, H=4 (ratio 2) against aspect
		// 1.5 is taller, giving 8/1.5 ≈ 5.33 so the full width fits.
		if (Camera.main.aspect > W/H)
		{
			//if it's wider
			camZoom = H;
		}
		else
		{
			//if it's taller
			camZoom = W / Camera.main.aspect;
		}
		return camZoom;
	}
}
