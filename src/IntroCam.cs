/*
 * Handles the opening camera move. If the level is larger than the screen, Start sets up PanCam,
 * zooms out to frame the whole level around its centre, and records the blob's start point clamped
 * to the pan bounds; otherwise it just zooms to screen size. ZoomInLerp then runs LerpIn, which
 * eases zoom and position from the level view to the blob view over LerpTime and hands control to
 * PanCam.
 */
using UnityEngine;
using System.Collections;

public class IntroCam : MonoBehaviour {
	
	public PanCam pancam;
	public CameraAspect aspect;
	public GameObject TL;
	public GameObject BR;
	public GameObject LevelBR;
	public GameObject BlobStart;
	public GameObject BlobEnd;
	private Vector3 LvlCentre;
	private Vector3 BlobPos;
	
	private float Levelh;
	private float Screenh;
	private float LerpTime = 0.6f;
	bool shouldIPan;
	// Use this for initialization
	void Start () {
		Screenh = aspect.DetermineCamSize (TL, BR);
		// ShouldIPan must run before MoveCamwithinbounds, since it sets the axes that may pan.
		shouldIPan = pancam.ShouldIPan ();
		if (shouldIPan) {
			pancam.Setup();
			Levelh = aspect.DetermineCamSize (TL, LevelBR);
			LvlCentre = new Vector3 ((TL.transform.position.x + LevelBR.transform.position.x) / 2, (TL.transform.position.y + LevelBR.transform.position.y) / 2, Camera.main.transform.position.z);
			BlobPos = pancam.MoveCamwithinbounds(BlobStart.transform.position.x,BlobStart.transform.position.y);
			ZoomOut ();
		} else {
			aspect.SetCamZoom (Screenh);
		}
	}
	
	
	void ZoomOut () {
		aspect.SetCamZoom (Levelh);
		Camera.main.transform.position = LvlCentre;
	}
	
	public void ZoomInLerp(){
		if (shouldIPan) {
			StartCoroutine ("LerpIn", 1);
		}
	}
	float nowtime = 0;
	IEnumerator LerpIn(int direction) {
		while (true) {
			nowtime += Time.deltaTime;
			if (nowtime < LerpTime) {
				// r runs from 0 to 1; at nowtime 0.3 with LerpTime 0.6 it is 0.5, halfway between
				// the level view and the blob view.
				float r = nowtime / LerpTime;
				aspect.SetCamZoom (Mathf.Lerp (Levelh, Screenh, r));
				Camera.main.transform.position = Vector3.Lerp (LvlCentre, BlobPos, r);
			} else {
				aspect.SetCamZoom (Screenh);
				Camera.main.transform.position = BlobPos;
				pancam.enabled = true;
				break;
			}
			yield return null;
		}
	}
}
