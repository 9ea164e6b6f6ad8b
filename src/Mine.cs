using UnityEngine;

public class Mine : MonoBehaviour 
{
	public float Radius = 2.0f;
	public float Force = 50.0f;
	
	/// <summary>
	/// Pushes the particles within Radius straight away from the mine, then removes the mine, body
	/// and object.
	/// </summary>
	public void Splode()
	{
		LPParticleSystem sys = FindObjectOfType<LPParticleSystem>();
		for(int i = 0; i < sys.Particles.Length; i++)
		{
			Vector2 away = sys.Particles[i].Position - transform.position;
			if(away.magnitude < Radius)
			{
				Vector2 push = away.normalized * Force;
				LPAPIParticles.ApplyForceToSelectedParticles(sys.GetPtr(), new int[] { 1, i }, push.x, push.y);
			}
		}
		GetComponent<LPBody>().Delete();
	}
}
