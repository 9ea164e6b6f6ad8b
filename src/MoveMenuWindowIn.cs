/*
 * Slides a menu window to world origin with an overshooting ease while enabling the blocking
 * overlay, and slides it back out while disabling it. The start position is kept in parent-local
 * space and converted through the parent each time.
 */
using UnityEngine;

using UnityEngine.UI;


using DG.Tweening;

public class MoveMenuWindowIn : MonoBehaviour {
	
	private RectTransform rect;
	public Vector2 startPosition;
	BlockingCanvas blockingCanvas;

	// Use this for initialization
	void Start () {
		this.rect = GetComponent<RectTransform>();
		// Stored locally so MoveOut resolves it through the parent's current transform.
		this.startPosition = this.rect.localPosition;
		// Requires a scene object named BlockingCanvas.
		blockingCanvas = GameObject.Find("BlockingCanvas").GetComponent<BlockingCanvas>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void MoveIn() {
		this.rect.DOMove(new Vector2(0.0f,0.0f), 1.0f).SetEase(Ease.OutBack);
		blockingCanvas.Enable();
	}

	public void MoveOut() {
		// The final snap puts the window exactly back at its start once the eased move ends.
		this.rect.DOMove(this.rect.parent.transform.TransformPoint(this.startPosition), 1.0f).SetEase(Ease.InBack).OnComplete(MoveToStartPosition);
		blockingCanvas.Disable();
	}

	public void MoveToStartPosition() {
		this.rect.position = this.rect.parent.transform.TransformPoint(this.startPosition);
	}
}
