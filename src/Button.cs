/*
 * On a mouse press on this object's collider, waits 0.4 s, then spawns effectToPlay at effectPos,
 * turned effectAngle degrees about X.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Button : MonoBehaviour {
	public Transform effectToPlay;
	public Vector3 effectPos;
	public float effectAngle;

    void OnMouseDown()
    {
        StartCoroutine(PlayEffect());
    }

	IEnumerator PlayEffect(){
		yield return new WaitForSeconds(0.4f);
		Instantiate(effectToPlay,effectPos,Quaternion.Euler(effectAngle,0,0));

	}
}
