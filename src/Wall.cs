/*
 * Builds a rounded-rectangle collider matching the cube's size. It places four circles of Radius,
 * each centred Radius in from a corner, and an octagon that cuts those corners. The octagon's
 * straight edges sit offset (0.025) inside the circles' outer extent. Example: cube (4,2) with
 * Radius 0.5 puts the circles at (±1.5, ±0.5). The octagon then runs from (1.975,0.5) and
 * (1.5,0.975) around, counterclockwise.
 */
using UnityEngine;

public class Wall : ParamaterisedObject 
{
    public GameObject cube;
    public LPFixtureCircle[] Circles;
    public LPFixturePoly poly;
    public float Radius = 0.5f;
    
    float offset = 0.025f;
    protected override void Setup()
    {
        // Counter-scales against the parent, so fixture coordinates stay in world units. Example:
        // a parent at (4,2) gives a local scale of (0.25,0.5).
        transform.localScale = new Vector3(1f/transform.parent.localScale.x, 1f / transform.parent.localScale.y, 1f);
        
        foreach(LPFixtureCircle c in Circles)
        {
            c.Radius = Radius;
        }

        poly.DefinePoints(new Vector3[]{new Vector3(cube.transform.localScale.x /2f - offset,  cube.transform.localScale.y/2f - Radius),
								new Vector3(cube.transform.localScale.x /2f - Radius, cube.transform.localScale.y/2f - offset),
								new Vector3(-(cube.transform.localScale.x/2f-Radius),cube.transform.localScale.y/2f - offset),
								new Vector3(-(cube.transform.localScale.x/2f-offset),cube.transform.localScale.y/2f - Radius),
								new Vector3(-(cube.transform.localScale.x/2f-offset),-(cube.transform.localScale.y/2f - Radius)),
								new Vector3(-(cube.transform.localScale.x/2f-Radius),-(cube.transform.localScale.y/2f - offset)),
								new Vector3(cube.transform.localScale.x /2f - Radius, -(cube.transform.localScale.y/2f - offset)),
								new Vector3(cube.transform.localScale.x /2f -offset, -(cube.transform.localScale.y/2f -Radius)) });

        // Needs at least four circles, in this order: top-right, bottom-left, top-left,
        // bottom-right.
        Circles[0].Offset = new Vector2(cube.transform.localScale.x / 2f - Radius, cube.transform.localScale.y / 2f- Radius);
        Circles[1].Offset = new Vector2(-(cube.transform.localScale.x / 2f - Radius), -(cube.transform.localScale.y / 2f - Radius));
        Circles[2].Offset = new Vector2(-(cube.transform.localScale.x / 2f - Radius), cube.transform.localScale.y / 2f - Radius);
        Circles[3].Offset = new Vector2(cube.transform.localScale.x / 2f - Radius, -(cube.transform.localScale.y / 2f - Radius));
	}
}
