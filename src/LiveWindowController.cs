using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's remaining lives (GooLeft) in the first child Text.
/// </summary>
public class LiveWindowController : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
		UpdateLives();
    }

    // Update is called once per frame
    void Update()
    {
    }
	
	public void UpdateLives()
	{
		// The int cast drops any fractional part of GooLeft before display.
		base.GetComponentInChildren<Text>().text = ((int)SaveLoad.SaveFile.GetPlayerDetails().GooLeft).ToString();
	}
}
