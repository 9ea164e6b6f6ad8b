/*
 * Shows and hides a quit dialog by scale. The root stays collapsed until ScaleIn restores it and
 * grows the back panel from zero over 0.5 seconds. DoQuit closes the application.
 */
using UnityEngine;

using UnityEngine.UI;

using DG.Tweening;


public class QuitController : MonoBehaviour {
	
	private RectTransform rect;
	private Image image;

	// Use this for initialization
	void Start () {
		// Requires a child named BackPanel.
		this.rect = this.transform.FindChild("BackPanel").GetComponent<RectTransform>();
		this.rect.localScale = new Vector3(0.0f,0.0f,0.0f);
		this.image = GetComponent<Image>();
		this.DisableWhenComplete();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void DisableWhenComplete() {
		this.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
	}

	public void EnableOnPlay() {
		this.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		this.rect.localScale = new Vector3(1.0f,1.0f,1.0f);
	}

	public void ScaleIn() {
		this.EnableOnPlay();
		// Returned to zero after EnableOnPlay set it to 1, so the tween grows from nothing.
		this.rect.localScale = new Vector3(0.0f,0.0f,0.0f);
		this.rect.DOScale(new Vector3(1.0f,1.0f,1.0f), 0.5f);
	}

	public void DoQuit() {

		Debug.Log("Quit the application");
		Application.Quit();
	}
}
