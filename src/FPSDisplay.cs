/*
 * Shows a smoothed frames-per-second reading in the Text component found on fpsPlaceholder at
 * start, and refreshes that label every tenth frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime;

    public GameObject fpsPlaceholder;
    string text;
    Text _text;
    float fps;
    bool deepProfilerActive = false;
    long fpsCounter = 0;
    double fpsTotal;

    // Use this for initialization
    void Start()
    {
        _text = fpsPlaceholder.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Exponential moving average that gives each new frame 10% weight; for example, a 0.020 s
        // average and a 0.030 s frame give 0.021 s.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
        fps = 1.0f / deltaTime;
        fpsCounter += 1;
        if (deepProfilerActive && deltaTime != 0)
        {
            fpsTotal += fps;
        }
        // The label text is rewritten only when the frame count is a multiple of ten.
        if (fpsCounter % 10 == 0)
        {
            if (deepProfilerActive)
            {
                text = string.Format("{0:0.0} fps", fpsTotal / fpsCounter);
            }
            else
            {
                text = string.Format("{0:0.0} fps", fps);
            }
            _text.text = text;
        }
    }
}
