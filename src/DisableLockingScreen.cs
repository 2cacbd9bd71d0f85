/*
 * Keeps the device screen from dimming or locking once this starts.
 */
using UnityEngine;

public class DisableLockingScreen : MonoBehaviour {

    void Start () {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
