/*
 * Maps a world-space point onto UI rect coordinates by linear interpolation between two boxes
 * centered on zero. Start sizes both boxes' widths from the screen aspect, and
 * GetRectTransformPosition needs Start to have run first.
 */
using UnityEngine;

public class TransformWorldPositionToRectTransformPosition : Singleton<TransformWorldPositionToRectTransformPosition>
{
    [HideInInspector]
    public float aspectDiffrence;

    private float worldMinY;
    private float worldHeight;
    private float worldMinX;
    private float worldWidth;
    private float rectMinX;
    private float rectWidth;
    private float rectMinY;
    private float rectHeight;

    void Start()
    {
        float _aspectRatio = (float)Screen.width / (float)Screen.height;

        float d = -6.7f;
        float D = -8.9f;
        float r = D - d;

        float psd = CameraSettings.maxScreenAspect - CameraSettings.minScreenAspect;

        // This is 0 at the minimum aspect and 1 at the maximum; it is not clamped, so other
        // aspects extrapolate.
        aspectDiffrence = (_aspectRatio - CameraSettings.minScreenAspect) / psd;

        // At aspectDiffrence 0.5, worldMinX is -7.8 and worldWidth is 15.6.
        worldMinX = d + aspectDiffrence * r;
        worldWidth = Mathf.Abs(worldMinX) * 2f;

        worldMinY = -5;
        worldHeight = Mathf.Abs(worldMinY) * 2;

        float c = -332;
        float C = -465;
        float r2 = C - c;

        rectMinX = c + aspectDiffrence * r2;
        rectWidth = Mathf.Abs(rectMinX) * 2f;

        rectMinY = -281;
        rectHeight = Mathf.Abs(rectMinY) * 2f;
    }

    private float GetX(Vector3 position)
    {
        return (position.x - worldMinX) / worldWidth;
    }

    private float GetY(Vector3 position)
    {
        return (position.y - worldMinY) / worldHeight;
    }

    public Vector3 GetRectTransformPosition(Vector3 position)
    {
        // A world x of 0 gives a fraction of 0.5, so it lands at rect x 0 at any aspect.
        float x = rectMinX + (GetX(position) * rectWidth);
        float y = rectMinY + (GetY(position) * rectHeight);

        return new Vector3(x, y, 0);
    }
}
