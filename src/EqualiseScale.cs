/*
 * Keeps this object's scale equal to Block's. CheckChange records Block's scale on first call and
 * then reports true only when it differs from the last value seen. Setup copies the scale across.
 */
using UnityEngine;
public class EqualiseScale : ParamaterisedObject
{
	public GameObject Block;

	protected override bool CheckChange()
	{
		if (!Checked)
		{
			OldScale = Block.transform.localScale;
			Checked = true;
		}
		
		if (Block.transform.localScale != OldScale)
		{
			OldScale = Block.transform.localScale;
			return true;
		}
		
		return false;
	}
	
	protected override void Setup()
	{
		this.transform.localScale = Block.transform.localScale;
	}
}
