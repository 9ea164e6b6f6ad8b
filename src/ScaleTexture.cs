/*
 * On Awake, sets the texture tiling to the object's floored scale divided by Tiling. Example:
 * scale (16.9,4) with Tiling 8 gives tiling (2, 0.5).
 */
using UnityEngine;

public class ScaleTexture : MonoBehaviour
{
    public MeshRenderer mend;
    public float Tiling = 8f;

    void Awake()
    {
        ScaleTheTexture();
    }

    void ScaleTheTexture()
    {
        mend.GetComponent<Renderer>().material.mainTextureScale = new Vector2(Mathf.Floor(transform.localScale.x) / Tiling, Mathf.Floor(transform.localScale.y) / Tiling);
    }
}
