/*
 * The serializable root of the save data. It holds the high score, level info keyed by name,
 * player details and settings. Its lookups hand back defaults instead of null.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SaveFile
{

    public int HighScore;

    /// <summary>
    /// At most one entry per level name; the key is the LevelInfo's Name.
    /// </summary>
    Dictionary<string,LevelInfo> levelDetails = new Dictionary<string,LevelInfo>();

    PlayerDetails playerDetails = new PlayerDetails();

    GameSettings settings = new GameSettings();

    public SaveFile()
    {

    }

    /// <summary>
    /// An existing entry with the same name is overwritten, so the last call for a name wins.
    /// </summary>
    public void AddLevelDetails(LevelInfo details) 
    {
        //Replace the level details in the dictionary.
        if (!levelDetails.ContainsKey(details.Name))
        {
            levelDetails.Add(details.Name, details);
        }
        else
        {
            levelDetails[details.Name] = details;
        }
    }

    /// <summary>
    /// For an unknown name, this returns a fresh LevelInfo with only Name set. That object isn't
    /// stored, so AddLevelDetails must be called to keep it.
    /// </summary>
    public LevelInfo GetLevelDetails(string  levelName) 
    {
        LevelInfo foundLevel;
        bool found = levelDetails.TryGetValue(levelName, out foundLevel);

        if (!found)
        {
            foundLevel = new LevelInfo();
            foundLevel.Name = levelName;
        }
        return foundLevel;
    }

    public PlayerDetails GetPlayerDetails() 
    {
        // A null field is replaced with a new default and kept, so callers never receive null.
        if (playerDetails == null)
        {
            playerDetails = new PlayerDetails();
        }

        return playerDetails;
    }

    public GameSettings Settings
    {
        get
        {
            // Same lazy default as GetPlayerDetails. Assigning null through the setter just means
            // the next get creates a new GameSettings.
            if (settings == null)
            {
                settings = new GameSettings();
            }

            return settings;
        }

        set
        {
            settings = value;
        }
    }

}
