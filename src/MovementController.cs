/*
 * Each unpaused frame sets the liquid physics world's gravity to 5 upward while space is held or
 * any touch is present, and to 1 downward otherwise.
 */
using UnityEngine;

public class MovementController : MonoBehaviour {

    GameManager gm;
    LPManager lpman;
    public float constant = 1;


	// Use this for initialization
	void Start () {
        gm = FindObjectOfType<GameManager>();
        lpman = FindObjectOfType<LPManager>();
	}
	
	// Update is called once per frame
	void Update () {
        if (GameManager.Paused) { return; }

        if (Input.GetKey(KeyCode.Space) || Input.touchCount > 0)
        {
            LPAPIWorld.SetWorldGravity(lpman.GetPtr(), 0, 5f);
        }
        else
        {
            LPAPIWorld.SetWorldGravity(lpman.GetPtr(), 0, -1);
        }      

    }
}
