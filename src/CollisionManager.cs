/*
 * Reacts each physics step to contacts between fluid particles and bodies. Coins and mines are
 * gathered once by tag in Start, while destroyers are re-gathered every step. A destroyer contact
 * emits an effect, then destroys that particle and plays a sound. A mine contact explodes the mine
 * once, and a coin contact adds time or saved money before collecting it. Collected coins feed the
 * ratio reported to callers.
 */
using UnityEngine;

using System.Collections.Generic;

public class CollisionManager : MonoBehaviour {
	public EmitOnParticleDestroy emit;
	public Timer timer;
	public LPParticleSystem sys;
	List<LPBody> coins = new List<LPBody>();
	List<LPBody> destroyers = new List<LPBody>();
	List<LPBody> Mines = new List<LPBody>();
	public AudioSource DestroySound;
	int coinsCollected;
	int totalCoins;
	
	GameManager gameManager;

	// Use this for initialization
	void Start () {
		
		foreach(GameObject coin in GameObject.FindGameObjectsWithTag("coin"))
		{
			coins.Add(coin.GetComponent<LPBody>());
		}
		totalCoins = coins.Count;

		CollectDestroyers();
		
		foreach(GameObject mine in GameObject.FindGameObjectsWithTag("mine"))
		{
			Mines.Add(mine.GetComponent<LPBody>());
		}
		gameManager = GameObject.FindObjectOfType<GameManager>();
	}
	
	void CollectDestroyers()
	{
		// Cleared first so repeated calls each step don't pile up duplicate entries.
		destroyers.Clear();
		
		foreach(GameObject destroyerbody in GameObject.FindGameObjectsWithTag("destroyer"))
		{
			destroyers.Add(destroyerbody.GetComponent<LPBody>());
		}
	}
	
	void FixedUpdate () {
		
		CollectDestroyers();
		
		foreach(LPSystemFixPartContact con in sys.GetBodyContacts())
		{
			// Collects this contact's particle index for each destroyer it touched.
			List<int> destroyedParticleIndices = new List<int>();
			foreach(LPBody dbody in destroyers)
			{
				if(con.BodyIndex == dbody.myIndex)
				{
					destroyedParticleIndices.Add(con.ParticleIndex);
					
				}
			}
			if(destroyedParticleIndices.Count > 0)
			{

				// Effects are emitted before destruction while the particle positions are still
				// readable.
				emit.Emit(destroyedParticleIndices);
				// Prefixes the count; e.g. [17] becomes [1, 17], the layout passed to the native
				// destroy call.
				destroyedParticleIndices.Insert(0, destroyedParticleIndices.Count);
				LPAPIParticles.DestroySelectedParticles(sys.GetPtr(),destroyedParticleIndices.ToArray());
				// Checked first so overlapping destructions don't restart the sound.
				if(!DestroySound.isPlaying)
				{
					DestroySound.Play();
				}
			}
			
			// Walks backwards so removing an entry doesn't shift unvisited ones.
			for(int i = Mines.Count - 1; i > -1; i--)
			{
				if(con.BodyIndex == Mines[i].myIndex)
				{
					Mines[i].gameObject.GetComponent<Mine>().Splode();
					// Removed so each mine explodes only once.
					Mines.Remove(Mines[i]);
				}
			}
			
			for(int i = coins.Count - 1; i > -1; i--)
			{
				if(con.BodyIndex == coins[i].myIndex)
				{
					Coin coin = coins[i].gameObject.GetComponent<Coin>();
					if(coin.type == Coin.CoinType.Time)
					{
						timer.Timeleft += coin.Value;
					} 
					else
					{
						SaveLoad.SaveFile.GetPlayerDetails().Coins += coin.Value;
					}
					coinsCollected++;
					coin.BeCollected();
					// Removed after collection so a coin can't pay out twice; Time coins extend
					// the timer and the rest add to saved coins.
					coins.RemoveAt(i);
				}
			}
		}	
	}

	public float GetCollectedCoinsRatio() {
		// No coins counts as all collected and avoids dividing by zero; e.g. 3 of 4 gives 0.75.
		if(totalCoins == 0)
			return 1.0f;
		return ((float)coinsCollected) / ((float)totalCoins);
	}
	
}
