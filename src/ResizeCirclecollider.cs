/*
 * Keeps the parent's scale uniform: when the parent's x scale changes, CheckChange reports it and
 * Setup copies x into y.
 */
using UnityEngine;

public class ResizeCirclecollider : ParamaterisedObject 
{
    public LPFixtureCircle circle;
    float  oldx;
    
	protected override bool CheckChange()
	{
		// The first call only records the current x, so nothing counts as changed until x moves
		// afterward.
		if (!Checked)
		{
			oldx = transform.parent.localScale.x;
			Checked = true;
		}
		if (transform.parent.localScale.x != oldx)
		{
			oldx = transform.parent.localScale.x;
			
			return true;
		}
		return false;
	}
    
        protected override void Setup()
	{
           transform.parent.localScale = new Vector3(transform.parent.localScale.x, transform.parent.localScale.x, 1); 
        }
    
}
