/*
 * On Awake, sets the texture tiling to the object's floored scale, one repeat per 8 units.
 * Example: scale (20,5) gives tiling (2.5, 0.625).
 */
using UnityEngine;

public class ScaleBGtexture : MonoBehaviour
{
    public MeshRenderer mend;
    // Use this for initialization
    void Awake()
    {
        ScaleTheTexture();
    }

    void ScaleTheTexture()
    {
        mend.GetComponent<Renderer>().material.mainTextureScale = new Vector2(Mathf.Floor(transform.localScale.x) / 8f, Mathf.Floor(transform.localScale.y) / 8f);
    }
}
