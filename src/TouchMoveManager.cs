/*
 * A base class for dragging an object by touch. FirstTouch records the world-space gap between the
 * object and the finger. NewTouchPos moves the object so that gap is kept. LastTouch takes the
 * object's current position as the new origin. FirstTouch must come first in each drag, or the
 * stale offset is used.
 */
using UnityEngine;

public class TouchMoveManager : MonoBehaviour 
{

    protected Vector3 origpos;
    protected Vector3 dest;
    protected Vector3 offset;
    protected float txdel;
    protected float tydel;

	// Use this for initialization
	protected virtual void Start () 
    {
        init();
    }

    /// <summary>
    /// Called again by LastTouch, so the next drag measures its offset from where the object was
    /// left.
    /// </summary>
    protected virtual void init()
    {
        origpos = transform.position;
        dest = transform.position;
        
    }

    public virtual void LastTouch()
    {
        init();
    }

    public virtual void FirstTouch(float x , float  y)
    {
        Vector3 ply = Camera.main.ScreenToWorldPoint(new Vector3(x, y));
        // Example: object at (2,3) and finger at (1,1) give offset (1,2). Moving the finger to
        // (4,1) then sends the object to (5,3). The object's z is kept throughout.
        offset= origpos - new Vector3(ply.x, ply.y, origpos.z);

    }

    public virtual void NewTouchPos(float x ,float y)
    {
        Vector3 ply = Camera.main.ScreenToWorldPoint(new Vector3(x, y));
        dest = new Vector3(ply.x, ply.y, origpos.z) + offset;
        
        if (transform.position != dest)
        {
            transform.position = dest;
        }
    }
}
