using UnityEngine;
using UnityEngine.UI;
using SaveLoad;
using Assets.Scripts;

public class NoRemainingGooController : MonoBehaviour
{

	private RectTransform rect;
	private Image backPanel;


	// Use this for initialization
	void Start()
	{
		// Hides the window by scaling the back panel and the whole object to zero.
		rect = base.transform.FindChild("BackPanel").GetComponent<RectTransform>();
		rect.localScale = new Vector3(0, 0, 0);
		backPanel = GetComponent<Image>();
		DisableWhenComplete();
	}

	public void DisableWhenComplete()
	{
		transform.localScale = new Vector3(0, 0, 0);
	}

	/// <summary>
	/// Restores full scale, which makes the window visible again.
	/// </summary>
	public void EnableOnPlay()
	{
		transform.localScale = new Vector3(1, 1, 1);
	}
}
