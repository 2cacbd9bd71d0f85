using UnityEngine;

public class FPSInit : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }
}
