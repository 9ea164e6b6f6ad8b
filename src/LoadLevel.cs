/*
 * Starts a level by spending one goo from the save file and saving, then loads the scene
 * asynchronously behind a blocking canvas and a progress bar; otherwise it shows the
 * no-remaining-goo window.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadLevel : MonoBehaviour
{
	public Slider loadingBar;
	public GameObject loadingImage;
	private AsyncOperation async;

	public NoRemainingGooController noRemainingGoo;
	
	public void DoLoadLevel(string levelName)
	{
		// At least two goo are needed, so with exactly one left the level does not start.
		if(SaveLoad.SaveFile.GetPlayerDetails().GooLeft > 1)
		{
			SaveLoad.SaveFile.GetPlayerDetails().GooLeft--;
			SaveLoad.Save();
			LoadLevelAsync(levelName);
		}
		else
		{
			noRemainingGoo.ScaleIn();
		}
	}

	public void LoadLevelAsync(string level)
	{
		GetComponent<BlockingCanvas>().Enable();
		loadingImage.SetActive(true);
		StartCoroutine(LoadLevelWithBar(level));
	}

	IEnumerator LoadLevelWithBar(string level)
	{
		async = Application.LoadLevelAsync(level);
		while (!async.isDone)
		{
			loadingBar.value = async.progress;
			yield return null;
		}
	}
}
