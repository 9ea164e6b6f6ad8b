/*
 * While playing, holding Escape opens the back menu and pauses the game; the Paused and activeSelf
 * checks stop this from repeating each frame.
 */
using UnityEngine;

public class LevelSelectOnBack : MonoBehaviour {
	public GameObject BackMenu;
	public GameManager man;

	void Update () {
		if (!GameManager.Paused && !BackMenu.activeSelf&&Input.GetKey(KeyCode.Escape)) {
			BackMenu.SetActive (true);
			man.Pause();
		}

	}
}
