using UnityEngine;

public class LevelLoader : MonoBehaviour {

	public GameObject LvlBottomRight;
	public GameManager man;
	
	public void LoadLevel (int lvlindex) {
		// The old level is removed before the new one is loaded additively.
		Destroy(FindObjectOfType<LevelContents>().gameObject);
		Application.LoadLevelAdditive(lvlindex);
		Vector3 lvlBR = FindObjectOfType<LevelContents>().LevelBottomRight;
		LvlBottomRight.transform.position = lvlBR;
		man.IsLevelTimed = FindObjectOfType<LevelContents>().IsLevelTimed;

	}

}
