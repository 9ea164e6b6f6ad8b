/*
 * Runs a pop-up options menu that starts at zero scale. ScaleIn grows it to full size along the
 * curve and shakes each child and the trigger button. ScaleOut shrinks it back. scalingIn records
 * which direction ToggleScale goes next. The two toggle methods flip music and sound flags in the
 * save data.
 */
using UnityEngine;

using UnityEngine.UI;


using DG.Tweening;

public class QuickOptionsMenu : MonoBehaviour {
	
	public AnimationCurve curve;

	public GameObject triggerButton;

	private RectTransform rect;
	/// <summary>
	/// Set when a scale starts, not when it ends, so a toggle mid-animation reverses it.
	/// </summary>
	private bool scalingIn;
	
	// Use this for initialization
	void Start () {
		this.rect = GetComponent<RectTransform>();
		this.rect.localScale = new Vector3(0.0f,0.0f,0.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ScaleIn() {
		scalingIn = true;
		this.rect.DOScale(new Vector2(1.0f,1.0f), 0.5f).SetEase(this.curve);
		foreach(Transform child in this.transform) {
			RectTransform childRect = child.GetComponent<RectTransform>();
			// Each child's shake resets all children and the trigger to scale 1 on completion,
			// since a shake may not end at normal size.
			childRect.DOShakeScale(1.0f, 0.3f, 5, 40.0f).OnComplete(ensureScaledBackToNormal);
		}

		if(this.triggerButton) {
			RectTransform triggerRect = this.triggerButton.GetComponent<RectTransform>();
			triggerRect.DOShakeScale(0.5f, 0.6f, 10, 10.0f);
		}
	}

	public void ScaleOut() {
		scalingIn = false;
		this.rect.DOScale(new Vector2(0.0f,0.0f), 0.5f).SetEase(this.curve);

		if(this.triggerButton) {
			RectTransform triggerRect = this.triggerButton.GetComponent<RectTransform>();
			triggerRect.DOShakeScale(0.5f, 0.4f, 6, 10.0f);
		}
	}
	
	public void ToggleScale() {
		if(scalingIn) {
			ScaleOut();
		} else {
			ScaleIn();
		}
	}

	private void ensureScaledBackToNormal() {
		foreach(Transform child in this.transform) {
			RectTransform childRect = child.GetComponent<RectTransform>();
			childRect.DOScale(new Vector2(1.0f,1.0f), 0.5f);
		}
		if(this.triggerButton) {
			RectTransform triggerRect = this.triggerButton.GetComponent<RectTransform>();
			triggerRect.DOScale(new Vector2(1.0f,1.0f), 0.5f);
		}
	}

	public void ToggleMusic() {
		// Flips the in-memory setting only; nothing here writes it to disk.
		SaveLoad.SaveFile.Settings.MusicOn = !SaveLoad.SaveFile.Settings.MusicOn;
	}
	
	public void ToggleSoundEffects() {
		SaveLoad.SaveFile.Settings.SoundEffectsOn = !SaveLoad.SaveFile.Settings.SoundEffectsOn;
	}
}
