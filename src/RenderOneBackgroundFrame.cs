using UnityEngine;

public class RenderOneBackgroundFrame : MonoBehaviour 
{
    bool runonce = false;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	    // Clears normally on the first frame, then switches to depth-only clears so that one
	    // background frame stays behind.
	    if (!runonce)
	        {
            runonce = true;
	        }
        else
	    {
            GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
            enabled = false;
        }
	}
}
