/*
 * Each frame, sets this object's world rotation to the colliders object's local rotation.
 */
using UnityEngine;

public class rotateParentSprite : MonoBehaviour 
{
    public GameObject colliders;
	void Update () 
    {
	    transform.rotation =colliders.transform.localRotation;
	}
}
