/*
 * Builds a capsule-shaped collider. The circle radius is half the parent's height. A polygon
 * exactly the cube's size spans the middle, with a circle centred on each end. The two end sprites
 * are scaled to match.
 */
using UnityEngine;

public class roundedwall : ParamaterisedObject 
{
    public GameObject cube;
    public LPFixtureCircle[] Circles;
    public LPFixturePoly poly;
    public GameObject[] sprites;
    float offset = 0f;
    public float Radius;
    
    
    protected override void Setup()
    {
        // Example: a parent scale of (6,2) gives a radius of 1.
        Radius = transform.parent.localScale.y / 2f;
        
        transform.localScale = new Vector3(1f / transform.parent.localScale.x, 1f / transform.parent.localScale.y, 1f);

        foreach (LPFixtureCircle c in Circles)
        {
            c.Radius = Radius;
        }

        // offset is 0, so the polygon is exactly the cube's rectangle, for example (±2, ±1) for a
        // (4,2) cube.
        poly.DefinePoints(new Vector3[] {new Vector3(cube.transform.localScale.x /2f ,  cube.transform.localScale.y/2f - offset), 
                                        new Vector3(-(cube.transform.localScale.x/2f),cube.transform.localScale.y/2f - offset), 
                                        new Vector3(-(cube.transform.localScale.x/2f),-(cube.transform.localScale.y/2f - offset)), 
                                        new Vector3(cube.transform.localScale.x /2f, -(cube.transform.localScale.y/2f - offset))});

        // Needs at least two circles and two sprites; they sit on the centre line at the right and
        // left ends.
        Circles[0].Offset = new Vector2(cube.transform.localScale.x / 2f, 0);
        Circles[1].Offset = new Vector2(-cube.transform.localScale.x /2f, 0);


        // The x scale is the cube's height over its width; a (6,2) cube gives 1/3. The negative
        // value mirrors the second sprite.
        sprites[0].transform.localScale = new Vector3((1f/ cube.transform.localScale.x) * cube.transform.localScale.y, 1f , 1f);
        sprites[1].transform.localScale = new Vector3((-1f/ cube.transform.localScale.x) * cube.transform.localScale.y, 1f, 1f);
    }
}
