using UnityEngine;

public class TransformWorldPositionToRectTransformPosition : Singleton<TransformWorldPositionToRectTransformPosition>
{
    [HideInInspector]
    public float aspectDiffrence;

    private float A;
    private float B;
    private float AB;
    private float BB;
    private float AAB;
    private float BAB;
    private float ABB;
    private float BBB;

    void Start()
    {
        float _aspectRatio = (float)Screen.width / (float)Screen.height;

        float d = -6.7f;
        float D = -8.9f;
        float r = D - d;

        float psd = CameraSettings.maxScreenAspect - CameraSettings.minScreenAspect;

        aspectDiffrence = (_aspectRatio - CameraSettings.minScreenAspect) / psd;

        AB = d + aspectDiffrence * r;
        BB = Mathf.Abs(AB) * 2f;

        A = -5;
        B = Mathf.Abs(A) * 2;

        float c = -332;
        float C = -465;
        float r2 = C - c;

        AAB = c + aspectDiffrence * r2;
        BAB = Mathf.Abs(AAB) * 2f;

        ABB = -281;
        BBB = Mathf.Abs(ABB) * 2f;
    }

    private float GetX(Vector3 position)
    {
        return (position.x - AB) / BB;
    }

    private float GetY(Vector3 position)
    {
        return (position.y - A) / B;
    }

    public Vector3 GetRectTransformPosition(Vector3 position)
    {
        float x = AAB + (GetX(position) * BAB);
        float y = ABB + (GetY(position) * BBB);

        return new Vector3(x, y, 0);
    }
}
