/*
 * Button for the music or sound-effects setting: Awake loads the saved flag, and each Toggle flips
 * it, tints the image white when on or DisabledColor when off, and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleButton : MonoBehaviour {

    public enum Toggles { Music, SoundEffects}
    public Toggles toToggle;
    private bool isOn = true;
    public Color DisabledColor = new Color(0.3f, 0.3f, 0.3f);

    /// <summary>
    /// Reads the settings in Awake, so SaveLoad.SaveFile must already be loaded before this object
    /// wakes, and the starting tint then matches the saved value.
    /// </summary>
    public void Awake()
    {
        switch (toToggle)
        {
            case Toggles.Music:
                isOn = SaveLoad.SaveFile.Settings.MusicOn;
                break;
            case Toggles.SoundEffects:
                isOn = SaveLoad.SaveFile.Settings.SoundEffectsOn;
                break;
            default:
                break;
        }

        SetColor();
    }

    public void Toggle()
    {
        isOn = !isOn;
        SetColor();
        SetValue();
    }

    private void SetColor()
    {
        Image im = GetComponent<Image>();

        if (isOn)
        {
            im.color = Color.white;
        }
        else
        {
            im.color = DisabledColor;
        }
    }

    public void SetValue()
    {
        switch (toToggle)
        {
            case Toggles.Music:
                SaveLoad.SaveFile.Settings.MusicOn = isOn;
                break;
            case Toggles.SoundEffects:
                SaveLoad.SaveFile.Settings.SoundEffectsOn = isOn;
                break;
            default:
                break;
        }

        // Saves on every SetValue call, so each toggle is written out immediately.
        SaveLoad.Save();
    }
}
