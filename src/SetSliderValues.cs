/*
 * On Start, copies the current gravity constant and friction ratio into the two sliders, so they
 * open showing the live values.
 */
using UnityEngine;

public class SetSliderValues : MonoBehaviour 
{
	public ChangeGravity grav;
	public Friction frict;
	public UnityEngine.UI.Slider intensity;
	public UnityEngine.UI.Slider friction;
	// Use this for initialization
	void Start()
	{
	    intensity.value = grav.constant;
	    friction.value = frict.ratio6;
	}
}
