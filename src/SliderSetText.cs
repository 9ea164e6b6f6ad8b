/*
 * Shows a float with two decimals, for example 0.5 as "0.50".
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderSetText : MonoBehaviour
{
	public Text text;

    public void SetText(float txt)
	{
	    text.text = txt.ToString("F2");
	}
}
