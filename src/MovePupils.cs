/*
 * Each frame, offsets the two pupils by their eye particles' velocity times Constant, pushed 1
 * back on z and clamped to a length of 0.28.
 */
using UnityEngine;

public class MovePupils : MonoBehaviour {
	
	public GameObject[] Pupils;
	private float limit = 0.28f;
	public SetEyes seteyes;
	public LPParticleSystem sys;
	public float Constant = 1;
	// Update is called once per frame
	void Update ()
	{

		LPParticle[] particles = sys.GetSelectedPartDetails(new int[]{2,seteyes.eye2,seteyes.eye3},false,false,false,false,true,false);
		
		for(int i = 0;i<2;i++){
			Vector3 offset = particles[i].Velocity*Constant;
			offset = offset - new Vector3(0,0,1);
			// The z shift counts toward the length, so at rest the offset (0, 0, -1) is clamped to
			// (0, 0, -0.28).
			if(offset.magnitude>limit){
				offset = offset.normalized *limit;
			}
			Pupils[i].transform.localPosition = offset;
		}
	}
}
