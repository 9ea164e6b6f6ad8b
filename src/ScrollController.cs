/*
 * Caches the ScrollRect on this object at Start; the left and right scroll handlers do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class ScrollController : MonoBehaviour {


	private ScrollRect scroll;


	// Use this for initialization
	void Start () {
		scroll = GetComponent<ScrollRect> ();
    }

    public void ScrollLeft()
    {
    }

    public void ScrollRight()
    {
    }
}
