using UnityEngine;
using UnityEngine.UI;
using SaveLoad;

public class SetupLevelInfoWindow : MonoBehaviour
{
    /// <summary>
    /// Refreshes the chosen level's stars, then slides the window in.
    /// </summary>
    public void SetUpLevelWindow(string levelName, int levelNumber)
    {
        LevelInfo levelInfo = SaveFile.GetLevelDetails(levelName);
        GetComponentInChildren<SetupFillStars>().Setup(levelInfo.Stars);
        GetComponent<MoveMenuWindowIn>().MoveIn();
    }
}
