/*
 * Base class for editor-sized objects: each gizmo draw calls Setup when the parent's local scale
 * has changed since the last check. The first check only records the scale and reports no change.
 * CheckThingScale shares OldScale and Checked with CheckChange, so using both lets each overwrite
 * the other's stored scale.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class ParamaterisedObject : MonoBehaviour {
	protected bool Checked = false;
	protected Vector3 OldScale;
	
	void OnDrawGizmos() {
		if(CheckChange()){
			Setup();
		}
	}
	
	protected virtual bool CheckChange(){
		if(!Checked){
			OldScale = transform.parent.transform.localScale;
			Checked = true;
		}
		if(transform.parent.transform.localScale!=OldScale){
			OldScale = transform.parent.transform.localScale;
			return true;
		}
		return false;
	}
	
	protected bool CheckThingScale(GameObject thing){
		if(!Checked){
			OldScale = thing.transform.localScale;
			Checked = true;
		}
		if(thing.transform.localScale!=OldScale){
			OldScale = thing.transform.localScale;
			return true;
		}
		return false;
	}
	protected abstract void Setup();
}
