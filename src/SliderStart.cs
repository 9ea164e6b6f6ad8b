/*
 * On Start, sets the intensity and limit sliders from the movement component's current constant
 * and limit.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderStart : MonoBehaviour
{
	public Mov_Intentional mov;
	public Slider intensity;
    public Slider limit;
	// Use this for initialization
	void Start()
	{
		intensity.value = mov.GetConstant();
		limit.value = mov.GetLimit();
	}
}
