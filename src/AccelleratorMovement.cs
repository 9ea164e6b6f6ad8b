/*
 * Pulses a child LPParticleAccelerator while Space is held or the screen is touched, and keeps a
 * child LPTarget just above this object. Each pulse plays moveSound and enables the accelerator
 * for accellerateTime seconds. A second coroutine then re-arms the pulse after waitTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AccelleratorMovement : MonoBehaviour {
    LPParticleAccelerator pa;

	/// <summary>
	/// Cleared when a pulse starts and set again only by allowEnableAgainAfterTime, so holding
	/// input repeats pulses about accellerateTime + waitTime apart (0.4 s with the defaults).
	/// </summary>
	bool canEnable = true;
	public float accellerateTime = 0.3f;
	public float waitTime = 0.1f;

	public AudioSource moveSound;
	GameManager gm;

	// Use this for initialization
	void Start () {
		gm = FindObjectOfType<GameManager>();
		pa = GetComponentInChildren<LPParticleAccelerator> ();
		// Off from the start so the accelerator acts only during a pulse.
		pa.enabled = false;
	}

	// Update is called once per frame
	void Update () {
		if (GameManager.Paused)return;

		if (Input.GetKey (KeyCode.Space) || Input.touchCount>0) {
			if (canEnable) {
				StartCoroutine ("disableAfterTime");
			}
		}

        float rangeX = 8;
		// rangeX / 4 is 2, so the target shifts 0.04 right only while Blob is left of x = -2.
		if (gm.Blob.transform.position.x < -(rangeX / 4)) {
			GetComponentInChildren<LPTarget> ().transform.position = new Vector3 (transform.position.x+0.04f, transform.position.y + 1, 1);

		} else {
			GetComponentInChildren<LPTarget> ().transform.position = new Vector3 (transform.position.x, transform.position.y + 1, 1);
		}

		if (gm.Blob.transform.position.x > rangeX / 8) {
			float xDamp = -0.1f - ((rangeX - gm.Blob.transform.position.x) / 3);
		} else if (gm.Blob.transform.position.x < -(rangeX / 8)) {
			float xDamp = 0.1f + ((rangeX - gm.Blob.transform.position.x) / 3);
		}
	}

	IEnumerator disableAfterTime(){
		canEnable = false;
		if (!moveSound.isPlaying) {
			moveSound.Play ();
		}

		pa.enabled = true;
		yield return new WaitForSeconds (accellerateTime);
		pa.enabled = false;
		StartCoroutine ("allowEnableAgainAfterTime");
	}

	IEnumerator allowEnableAgainAfterTime(){
		yield return new WaitForSeconds (waitTime);
		canEnable = true;
	}
}
