/*
 * Drives a full-screen overlay image that fades in and out with DOTween. Start remembers the alpha
 * set in the editor as the fade target, then hides the overlay at alpha 0 and scale 0. Enable
 * restores scale before fading in, and Disable fades out and collapses the scale only when the
 * fade ends.
 */
using UnityEngine;

using UnityEngine.UI;


using DG.Tweening;

public class BlockingCanvas : MonoBehaviour {
	
	private RectTransform rect;
	/// <summary>
	/// Starts true to match the hidden state Start sets up, so the first toggle enables.
	/// </summary>
	private bool disabled = true;
	private Image image;

	private float targetAlpha = 0.5f; 
	
	// Use this for initialization
	void Start () {
		this.rect = GetComponent<RectTransform>();
		image = this.GetComponent<Image>();
		// Captured before zeroing the alpha, otherwise the fade target would be 0.
		this.targetAlpha = image.color.a;
		image.color = new Color(image.color.r, image.color.g, image.color.b, 0.0f);
		rect.localScale = new Vector3(0.0f, 0.0f, 0.0f);

	}
	
	public void ToggleEnabled() {
		if(this.disabled) {
			this.Enable();
		} else {
			this.Disable();
		}
	}

	public void Disable() {
		// Scale is zeroed on completion so the fade-out stays visible for its full 0.75 seconds.
		this.image.DOFade(0.0f, 0.75f).OnComplete(this.zeroScale);
		this.disabled = true;
	}

	public void Enable() {
		rect.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		this.image.DOFade(this.targetAlpha, 0.75f);
		this.disabled = false;
	}

	public void zeroScale() {
		rect.localScale = new Vector3(0.0f, 0.0f, 0.0f);
	}
}
