/*
 * Holds sound and music toggles, both on by default.
 */
using UnityEngine;

public class SettingsData {

    [HideInInspector] public bool isSoundOn = true;
    [HideInInspector] public bool isMusicOn = true;
}
