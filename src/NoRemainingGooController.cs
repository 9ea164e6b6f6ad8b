using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NoRemainingGooController : MonoBehaviour
{

	private RectTransform rect;
	private Image image;


	// Use this for initialization
	void Start()
	{
		// Hides the window by scaling the back panel and the whole object to zero.
		rect = base.transform.FindChild("BackPanel").GetComponent<RectTransform>();
		rect.localScale = new Vector3(0, 0, 0);
		image = GetComponent<Image>();
		DisableWhenComplete();
	}

	public void DisableWhenComplete()
	{
		transform.localScale = new Vector3(0, 0, 0);
	}

	/// <summary>
	/// Restores full scale of the window and its back panel, which makes it visible again.
	/// </summary>
	public void EnableOnPlay()
	{
		transform.localScale = new Vector3(1, 1, 1);
		rect.localScale = new Vector3(1, 1, 1);
	}

	public void ScaleIn()
	{
		EnableOnPlay();
		rect.localScale = new Vector3(0, 0, 0);
		rect.DOScale(new Vector3(1, 1, 1), 0.5f);
	}
}
