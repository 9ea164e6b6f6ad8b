using UnityEngine;

public class SetParticlespeed : MonoBehaviour 

{

    public float PlaybackSpeed = 3f;
    
	// Use this for initialization
	void Awake () 
    {
        // Only applies to child particle systems that exist at Awake.
        ParticleSystem[] ps = GetComponentsInChildren<ParticleSystem>();
	    foreach (ParticleSystem p in ps)
	    {
            p.playbackSpeed = PlaybackSpeed;
        }
	}

	// Update is called once per frame
	void Update () 
    {
	
    }


}
