using UnityEngine;
using System.Collections;

public class LevelLoader : MonoBehaviour {

	public GameObject LvlBottomRight;
	public GameManager man;
	
	public IEnumerator LoadLevel (int lvlindex) {
		// The old level is removed before the new one is loaded additively.
		Destroy(FindObjectOfType<LevelContents>().gameObject);
		// Both the destroy and the load take effect later, so the new level is read once it is in.
		yield return Application.LoadLevelAdditiveAsync(lvlindex);
		Vector3 lvlBR = FindObjectOfType<LevelContents>().LevelBottomRight;
		LvlBottomRight.transform.position = lvlBR;
		man.IsLevelTimed = FindObjectOfType<LevelContents>().IsLevelTimed;

	}

}
