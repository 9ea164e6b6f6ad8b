/*
 * Labels a level-select button with its number and fills its stars from the saved level details;
 * inactive buttons are made non-interactable and show zero stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetupLevelButton : MonoBehaviour {


	private string levelName;

	
	public void Setup(string levelName, int buttonNumber, bool isActive)
    {
		this.levelName = levelName;

        base.GetComponentInChildren<Text>().text = buttonNumber.ToString();
        if (isActive) {
			GameObject infoWindowObject;
			if ((infoWindowObject = GameObject.Find("LevelInfoWindow")) != null)
			{
				SetupLevelInfoWindow infoWindow = infoWindowObject.GetComponent<SetupLevelInfoWindow>();
				// Clicking opens the info window for this level, and the listener is added only
				// when an object named LevelInfoWindow exists in the scene.
				GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => { infoWindow.SetUpLevelWindow(levelName, buttonNumber); });
			}

			LevelInfo levelInfo = SaveLoad.SaveFile.GetLevelDetails(levelName);
			base.GetComponentInChildren<SetupFillStars>().Setup(levelInfo.Stars);
		} else {
            gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
            base.GetComponentInChildren<SetupFillStars>().Setup(0);
        }
    }



}
