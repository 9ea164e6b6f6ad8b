using UnityEngine;

/// <summary>
/// Scrolls the texture at a third of the accelerator strength, keeping the offset within 0 to 1.
/// </summary>
public class LerpTexture : MonoBehaviour {

	MeshRenderer mend;
	float offsetspeed;
	float offset;
	// Use this for initialization
	void Start () {
		offsetspeed = GetComponentInChildren<LPParticleAccelerator> ().Strenght/3;
		mend = GetComponent<MeshRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		offset = offset + offsetspeed * Time.deltaTime;
		if (offset > 1) {
			offset-=1;
		}
		mend.GetComponent<Renderer> ().material.mainTextureOffset = new Vector2 (-offset, 0);
	}
}
