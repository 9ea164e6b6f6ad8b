/*
 * Loads saved data at Start. Play switches to the MainMenu scene, and Back opens the first
 * QuitController among the children, inactive ones included.
 */
using UnityEngine;

using UnityEngine.UI;


public class SplashScreenController : MonoBehaviour {
	
	void Start () {

		SaveLoad.Load();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Play() {
		Application.LoadLevel("MainMenu");
	}

	public void Back() {
		QuitController quitC = this.gameObject.GetComponentsInChildren(typeof(QuitController), true)[0] as QuitController;
		quitC.ScaleIn();
	}

}
