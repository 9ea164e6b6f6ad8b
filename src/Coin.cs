/*
 * When collected, spawns the bonus effect at this position shifted 2 units down z, deletes the
 * physics body and destroys the parent object.
 */
using UnityEngine;

public class Coin : MonoBehaviour 
{
	public LPBody bod;
	public CoinType type = CoinType.Time;
	public float Value = 2.0f;
	public GameObject bonus;
	public enum CoinType
	{
		Time,
		Money
	}
	
	public void BeCollected()
	{
		GameObject b = Instantiate(bonus, transform.position - (new Vector3(0,0,2)), Quaternion.identity) as GameObject;
		b.GetComponent<Bonus>().Initialise(Value);
		bod.Delete();
		Destroy(transform.parent.gameObject);
	}
}
