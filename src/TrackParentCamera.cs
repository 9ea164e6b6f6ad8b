/*
 * Makes this camera match the main camera's aspect and orthographic size each frame, and sizes a
 * quad to fill its view.
 */
using UnityEngine;


public class TrackParentCamera : MonoBehaviour {


    private Camera             thisCamera;
    private Camera             mainCamera;

	public MeshFilter			quadFilter;

    // Use this for initialization
	void Start ()
	{
		thisCamera = GetComponent<Camera>();
        mainCamera = Camera.main;
    }
    
	/// <summary>
	/// Runs in LateUpdate, so changes the main camera made in Update this frame, such as zoom, are
	/// already applied.
	/// </summary>
	void LateUpdate ()
	{
	    // Does nothing while either camera is missing, for example when no camera is tagged as
	    // main.
	    if(thisCamera && mainCamera)
	    {
	        thisCamera.aspect = mainCamera.aspect;
	        thisCamera.orthographicSize = mainCamera.orthographicSize;
	        
			if( quadFilter )
			{
				// The quad is the full view size: orthographic size 5 at aspect 1.6 gives 16 × 10.
				quadFilter.transform.localScale = new Vector3( thisCamera.orthographicSize * 2f * mainCamera.aspect , thisCamera.orthographicSize * 2f, 1);
			}
	    }
	}
}
