/*
 * Waits for a touch that begins over a 2D collider tagged "StartButton". It then unpauses the game
 * and deactivates its own object.
 */
using UnityEngine;

public class TaptoStart : MonoBehaviour 
{
    public GameManager man;
    public GameObject cam;

	// Update is called once per frame
	void Update () 
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is checked, and only in the frame it begins, so holding a
            // finger down does nothing.
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                // A zero-length ray from the touch's world point returns whichever collider
                // contains that point.
                RaycastHit2D hit = Physics2D.Raycast(cam.GetComponent<Camera>().ScreenToWorldPoint(new Vector2(Input.touches[0].position.x, Input.touches[0].position.y)), Vector2.zero);
                if (hit.collider != null)
                {
                    if (hit.collider.tag == "StartButton")
                    {
                        IamHit();
                   	}
               	}
           	}
        }
	}
    
    void IamHit()
    {
        man.UnPause();
        // Deactivating the object stops Update, so the start action runs once.
        gameObject.SetActive(false);
    }
}
