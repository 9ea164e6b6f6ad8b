/*
 * At Start, sets the filter data of every fixture on this object to -1, 0, 0.
 */
using UnityEngine;

public class DontCollide : MonoBehaviour 
{	
	public DontCollide() { }
	
	void Start()
	{
		foreach(LPFixture fix in GetComponents<LPFixture>())
		{
			fix.SetFixtureFilterData(-1,0,0);
		}
	}
}
