using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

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

	public void ScaleIn()
	{
		EnableOnPlay();
		rect.DOScale(new Vector3(1, 1, 1), 0.5f);
	}
}
