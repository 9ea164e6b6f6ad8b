/*
 * Fills the level info window's stars from the saved record for levelName, then slides the window
 * in.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetupLevelInfoWindow : MonoBehaviour
{
    public void SetUpLevelWindow(string levelName, int levelNumber)
    {
        LevelInfo levelInfo = SaveLoad.SaveFile.GetLevelDetails(levelName);
        GetComponentInChildren<SetupFillStars>().Setup(levelInfo.Stars);
        GetComponent<MoveMenuWindowIn>().MoveIn();
    }
}
