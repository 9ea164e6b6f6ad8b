/*
 * Runs a round: a looping logo shake before play, StartGame to unpause and show the score, and
 * LateUpdate to raise the scroll speed and end the round once the particle system drops below
 * minWin particles. Paused is static, so other scripts share one flag, and Pause also zeroes
 * ScrollSpeed. EndGame stores a new high score from the pipe count and shows the lose buttons.
 * RejoinSplitGroups merges into Blob other groups that touch it, using GetContactsInGroupArray to
 * ask the native side which contact particles lie in a group.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using System.Runtime.InteropServices;
using System.Linq;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
	public GameObject DevSettings;
	public LPManager man;
	public LPParticleSystem sys;
	public RectTransform GameLogo;
	public GameObject ScoreCounter;
	public GameObject StartMessage;
	public GameObject WinMessage;
	public GameObject OutOfTime;
	public bool IsLevelTimed = true;
	public Text Score;
	public GameObject Losebuttons;

	public AudioSource music;
	public AdsController ads;
	
	private int nextlvl;
	public static bool Paused = true;
	public LPParticleGroup Blob;
		
	private int pipesPassed;

	public void AddToPipesPassed(){
		pipesPassed++;
	}

	public int GetNumberOfPipesPassed(){
		return pipesPassed;
	}

	private int blobparts = 390;
	/// <summary>
	/// The round ends once the system holds fewer particles than this.
	/// </summary>
	private int minWin = 50;
	private int gooStart = 1;
	
	private float tempSpeed;
	public float ScrollSpeed = 1f;
	public float Acceleration = 0.01f;
	// Use this for initialization
	void Start () {
		gooStart = Blob.GetParticleCount ();
		ads = FindObjectOfType<AdsController> ();
		GameLogo.gameObject.SetActive (true);
		ContinueShakingLogo ();
	}
	
	void LateUpdate () {
		if(!Paused){
			// Grows by Acceleration per second of unpaused play; at 0.01, 100 s adds 1.
			ScrollSpeed = ScrollSpeed + Acceleration * Time.deltaTime;
		}

		// EndGame runs on every LateUpdate while the count stays low, but the ad handler runs only
		// on the call that finds the game unpaused, because EndGame then pauses it.
		if (sys.Particles.Length < minWin) {
			if(!Paused){
				ads.HandleGameEnded();
			}
			EndGame ();
		}
		
		if(Blob.GetPtr() == IntPtr.Zero) Debug.Log("Group pointer set to zero. Should never be unless all groups destroyed");
	}
	
	private void ContinueShakingLogo(){
		// ContinueShakingLogo and ShakeLogo start each other through OnComplete, so the logo
		// returns to scale 1 in 0.3 s, shakes for 2 to 3 s, and repeats without end.
		GameLogo.DOScale (new Vector3 (1, 1, 1), 0.3f).OnComplete (ShakeLogo);
	}
	
	private void ShakeLogo(){
		GameLogo.DOShakeScale (UnityEngine.Random.Range (2f, 3f), 0.1f, 5, 50).OnComplete (ContinueShakingLogo);
	}
	
	private void RejoinSplitGroups(){
		List<LPSystemPartPartContact> contacts = sys.GetParticleContacts ();
		var particles = GetContactsInGroupArray (contacts, Blob);
		List<LPSystemPartPartContact> newContacts = new List<LPSystemPartPartContact> ();
		// The flags hold two entries per contact, so i and i+1 belong to contacts[i/2], and i = 4
		// is contact 2. Contacts with exactly one end in Blob are kept, swapped when needed so
		// ParticleAIndex is the Blob end, while contacts with both or neither end in Blob are
		// dropped.
		for (int i = 0; i < particles.Length; i += 2) {
			if(particles[i]<=0 || particles[i+1]<=0){
				if(particles[i]>0){
					newContacts.Add(contacts[i/2]);
				}else if(particles[i+1]>0){
					LPSystemPartPartContact toAdd = contacts[i/2];
					int temp = toAdd.ParticleAIndex;
					toAdd.ParticleAIndex = contacts[i/2].ParticleBIndex;
					toAdd.ParticleBIndex = temp;
					newContacts.Add(toAdd);
				}
			}
		}


		List<LPParticleGroup> groupsToAdd = new List<LPParticleGroup> ();
		foreach (LPParticleGroup group in sys.Groups) {
			if (Blob.GetPtr () != group.GetPtr ()) {
				var array = GetContactsInGroupArray (newContacts, group);
				int trueResults = array.Where (c => c > 0).Count ();
				// Six or more flagged contact ends are needed before the group is joined to Blob.
				if (trueResults > 5) {
					groupsToAdd.Add (group);
				}
			}
		}
		int startSize = LPAPIParticleSystems.GetParticleGroupCount (sys.GetPtr ());
		foreach (LPParticleGroup group in groupsToAdd) {
			LPAPIParticleGroups.JoinParticleGroups (FindObjectOfType<LPManager> ().ParticleSystems [0].GetPtr (), Blob.GetPtr (), group.GetPtr ());
		}
		int endSize = LPAPIParticleSystems.GetParticleGroupCount (sys.GetPtr ());
		// Logs only when joining lowered the group count.
		if(startSize>endSize){
			Debug.Log("Size changed from " + startSize + " to " + endSize);
		}
	}
	private static int[] GetContactsInGroupArray(List<LPSystemPartPartContact> contacts, LPParticleGroup groupToCheck) {
		// Layout is [2n, a0, b0, a1, b1, ...]: the length, then both particle indices of each
		// contact.
		int[] testPart = new int[contacts.Count * 2 + 1];
		testPart[0] = contacts.Count * 2;
		
		for (int i = 0; i < contacts.Count; i++) {
			int test = i * 2 + 1;
			testPart[test] = contacts[i].ParticleAIndex;
			testPart[test + 1] = contacts[i].ParticleBIndex;
		}
		IntPtr resultPtr1 = LPAPIParticleGroups.AreParticlesInGroup(groupToCheck.GetPtr(), testPart);
		// On success, the native buffer is copied into 2n flags in request order; a null pointer
		// yields an empty array instead.
		if (resultPtr1 != IntPtr.Zero) {
			int[] result1 = new int[testPart[0]];
			Marshal.Copy(resultPtr1, result1, 0, testPart[0]);
			return result1;
		}
		else {
			Debug.Log("The results from the particle in group test was null. This shouldn't happen.");
			return new int[0];
		}
	}
	
	public void Pause() {
		Paused = true;
		ScrollSpeed = 0;
	}

	public void UnPause(){
		// Sets world gravity to (0, -1) as play begins.
		LPAPIWorld.SetWorldGravity (man.GetPtr (), 0,-1);
		Paused = false;
	}
	
	public void EndGame(){
		// The high score only grows and is saved only when it is beaten.
		if (GetNumberOfPipesPassed () > SaveLoad.SaveFile.HighScore) {
			SaveLoad.SaveFile.HighScore = GetNumberOfPipesPassed ();
			SaveLoad.Save();
		}
		Losebuttons.SetActive (true);
		Pause ();
		foreach(Image imag in ScoreCounter.GetComponentsInChildren<Image>()){
			imag.color = new Color(1,1,1,0);
			imag.DOFade(0, 1f);
		}
	}
	
	public void StartGame(){
		UnPause ();
		Image im = GameLogo.GetComponent<Image> ();
		im.DOFade (0, 0.5f);
		ScoreCounter.SetActive (true);
		// Each image is made transparent, then faded to full opacity over 1 s.
		foreach(Image imag in ScoreCounter.GetComponentsInChildren<Image>()){
			imag.color = new Color(1,1,1,0);
			imag.DOFade(1, 1f);
		}
		
	}
	
	public void PreviousLevel() {
		nextlvl = Application.loadedLevel - 1;
		// Wraps around: with 5 levels, going back from index 0 loads 4.
		if (nextlvl < 0) {
			nextlvl = Application.levelCount - 1;
		}
		Application.LoadLevel(nextlvl);
	}
	public void NextLevel() {
		nextlvl = Application.loadedLevel + 1;
		// Going forward from the last index, 4 of 5, loads 0.
		if (nextlvl > Application.levelCount - 1) {
			nextlvl = 0;
		}
		Application.LoadLevel(nextlvl);
	}
	public void ReplayLevel() {
		nextlvl = Application.loadedLevel;
		Application.LoadLevel(nextlvl);
	}
	
	IEnumerator Finished() {
		yield return new WaitForSeconds(2f);
		Application.LoadLevel(nextlvl);
	}
	
	void OnGUI() {
		
	}
}
