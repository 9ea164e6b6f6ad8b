/*
 * Each physics step counts particles inside the circle fixture's shape until the count reaches
 * MinWin, then latches In true and stops checking.
 */
using UnityEngine;

public class CheckWin : MonoBehaviour 
{
	public LPParticleSystem sys;
	public LPFixtureCircle circle;
	public bool In = false;
	[HideInInspector]
	public int MinWin;
	
	void OnGUI()
	{
	}
	
	void FixedUpdate()
	{
		if(!In)
		{
			if(sys.GetParticlesInShape(circle.GetShape(),circle.gameObject.transform).Length >= MinWin)
			{
				In = true;
			}
		}
	}
}
