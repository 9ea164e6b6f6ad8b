/*
 * Fits the menu root to the screen and sets the camera's orthographic size to half the screen
 * height. Start also launches a coroutine that regenerates goo every 10 seconds and refreshes the
 * lives window. Each frame the menu is rotated to the device orientation. Portrait uses the fixed
 * vertical grid and landscape the scrolling horizontal grid.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

using System.Collections.Generic;

public class MainMenuController : MonoBehaviour {
	
	private float origW;
	private float origH;
	private RectTransform rect;

	public GridLayoutGroup verticalGroup;
	public GridLayoutGroup horizontalGroup;
	public ScrollRect scroll;
	
	public RectTransform windowsContainer;

	void Start () {

		this.rect = GetComponent<RectTransform>();
		this.rect.sizeDelta = new Vector2(Screen.width,Screen.height);
		this.origW = this.rect.sizeDelta.x;
		this.origH = this.rect.sizeDelta.y;

		// Half the screen height makes one world unit equal one pixel.
		Camera.main.orthographicSize = Screen.height / 2.0f;

		StartCoroutine(RegenerateGoo());

		setVerticalGroupOn();
	}
	
	// Update is called once per frame
	void Update () {
		switch(Input.deviceOrientation) {
			case DeviceOrientation.PortraitUpsideDown:
			RotateScreen(180.0f);
			break;
			case DeviceOrientation.LandscapeLeft:
			RotateScreen(270.0f);
			break;
			case DeviceOrientation.LandscapeRight:
			RotateScreen(90.0f);
			break;
			// Portrait and every unlisted orientation, such as face up, use no rotation.
			default:
			RotateScreen(0.0f);
			break;
		}
	}

	public void Quit() {
		// Index 0 requires at least one QuitController among the children, inactive ones included.
		QuitController quitC = this.gameObject.GetComponentsInChildren(typeof(QuitController), true)[0] as QuitController;
		quitC.ScaleIn();
	}

	public void RotateScreen(float angle) {
		this.rect.transform.rotation = Quaternion.AngleAxis(angle, new Vector3(0.0f,0.0f,1.0f));
		this.windowsContainer.rotation = Quaternion.AngleAxis(angle, new Vector3(0.0f,0.0f,1.0f));

		// Landscape swaps the rect's width and height so the rotated rect fills the screen; e.g.
		// 1080x1920 becomes 1920x1080.
		if(angle == 90.0f || angle == 270.0f) {
			setHorizontalGroupOn();
			this.rect.sizeDelta = new Vector2(Screen.height,Screen.width);
		} else {
			setVerticalGroupOn();
			this.rect.sizeDelta = new Vector2(Screen.width,Screen.height);
		}
	}
	private IEnumerator RegenerateGoo()
	{
		// Loops until the coroutine is stopped along with this object.
		while(true)
		{
			SaveLoad.SaveFile.GetPlayerDetails().RegenerateGoo();
			Debug.Log("Goo level : " + SaveLoad.SaveFile.GetPlayerDetails().GooLeft);
			// The lives window may not exist in the scene, so it is checked first.
			if(FindObjectOfType<LiveWindowController>() != null)
			{
				FindObjectOfType<LiveWindowController>().UpdateLives();
			}
			yield return new WaitForSeconds(10);
		}
	}

	private void setVerticalGroupOn() {
		// Does nothing unless both grids are assigned.
		if(this.verticalGroup && this.horizontalGroup) {
			this.horizontalGroup.enabled = false;
			this.verticalGroup.enabled = true;
			this.scroll.enabled = false;
			// Resets scroll, offsets and the content fitter so leftovers from the horizontal
			// layout don't affect the vertical one.
			this.scroll.normalizedPosition = new Vector2(0.0f,0.0f);

			this.horizontalGroup.GetComponent<RectTransform>().offsetMax = new Vector2(0.0f,0.0f);
			this.horizontalGroup.GetComponent<RectTransform>().offsetMin = new Vector2(0.0f,0.0f);
			this.horizontalGroup.GetComponent<ContentSizeFitter>().enabled = false;
		}
	}

	private void setHorizontalGroupOn() {
		if(this.verticalGroup && this.horizontalGroup) {
			this.verticalGroup.enabled = false;
			this.horizontalGroup.enabled = true;
			this.scroll.enabled = true;
			this.horizontalGroup.GetComponent<ContentSizeFitter>().enabled = true;
		}
	}
}
