/*
 * On Awake, sets texture tiling to the floored scale, one repeat per unit. Example: (3.7,2) gives
 * (3,2).
 */
using UnityEngine;

public class scaledestroytext : MonoBehaviour {
    public MeshRenderer mend;
	public Texture walltexture;
	// Use this for initialization
    void Awake()
    {
        ScaleTheTexture();
    }

    void ScaleTheTexture()
    {
        mend.GetComponent<Renderer>().material.mainTextureScale = new Vector2(Mathf.Floor(transform.localScale.x), Mathf.Floor(transform.localScale.y));
    }
    
    void OnDrawGizmos () 
    {
    }
}
