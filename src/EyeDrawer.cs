/*
 * Each frame, moves the Eye2, Eye3 and Heart objects onto the particles of the attached
 * LPParticleSystem whose UserData is 2, 3 or 4. All three are hidden first, so a marker with no
 * matching particle stays hidden, and when several particles share a value the last one in the
 * array decides the position.
 */
using UnityEngine;

public class EyeDrawer : MonoBehaviour {
	public GameObject Eye2;
	public GameObject Eye3;
	public GameObject Heart;

	public void DrawEyes (LPParticle[] particles) {
		Eye2.SetActive(false);
		Eye3.SetActive(false);
		Heart.SetActive(false);
		foreach (LPParticle particle in particles)
		{
			if(particle.UserData == 2){
				Eye2.transform.position = particle.Position;
				Eye2.SetActive(true);
			}else if(particle.UserData == 3){
				Eye3.transform.position = particle.Position;
				Eye3.SetActive(true);
			}else if(particle.UserData == 4){
				Heart.transform.position = particle.Position;
				Heart.SetActive(true);
			}
		}		
	}
	

	// Update is called once per frame
	public void Update () {
		if(GetComponent<LPParticleSystem>().Particles!=null){
			DrawEyes(GetComponent<LPParticleSystem>().Particles);
		}
	}
}
