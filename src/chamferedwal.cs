/*
 * Whenever gizmos are drawn, counter-scales against the parent and redefines the polygon as an
 * octagon matching the cube's size, with corners cut 0.25 in.
 */
using UnityEngine;

public class chamferedwal : MonoBehaviour 
{
    public GameObject cube;
    public LPFixturePoly poly;

    float offset;
    
    // Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    
    void OnDrawGizmos () 
    {
    	// Makes the net scale 1, so the points below are in world units whatever the parent's
    	// scale.
    	transform.localScale = new Vector3(1f/transform.parent.localScale.x, 1f/transform.parent.localScale.y, 1f);
    	
    	// With offset at its default of 0, cube (4,2) gives (2,0.75), (1.75,1), (-1.75,1),
    	// (-2,0.75), then the mirrored lower half. The points run counterclockwise.
    	poly.DefinePoints(new Vector3[] {new Vector3(cube.transform.localScale.x /2f - offset,  cube.transform.localScale.y/2f - 0.25f), 
									new Vector3(cube.transform.localScale.x /2f - 0.25f, cube.transform.localScale.y/2f - offset),
									new Vector3(-(cube.transform.localScale.x/2f-0.25f),cube.transform.localScale.y/2f - offset),
									new Vector3(-(cube.transform.localScale.x/2f-offset),cube.transform.localScale.y/2f - 0.25f), 
									new Vector3(-(cube.transform.localScale.x/2f-offset),-(cube.transform.localScale.y/2f - 0.25f)),  
									new Vector3(-(cube.transform.localScale.x/2f-0.25f),-(cube.transform.localScale.y/2f - offset)), 
									new Vector3(cube.transform.localScale.x /2f - 0.25f,  -(cube.transform.localScale.y/2f - offset)),
									new Vector3(cube.transform.localScale.x /2f -offset, -(cube.transform.localScale.y/2f -0.25f)) });
    }
}
