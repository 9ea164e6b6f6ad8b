/*
 * Serializable holder for the music and sound-effect switches, both on by default.
 */
using System;
using UnityEngine;

[Serializable]
public class GameSettings {

    public bool MusicOn = true;
    public bool SoundEffectsOn = true;
}
