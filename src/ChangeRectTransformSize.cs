/*
 * Multiplies this RectTransform's width by the CameraSettings.GetAspectAbsoluteRange factor, one
 * frame after start, keeping the height unchanged.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class ChangeRectTransformSize : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(TryToChangeWidth());
    }

    IEnumerator TryToChangeWidth()
    {
        // Defers the resize by one frame before sizeDelta is read.
        yield return null;
        var rect = GetComponent<RectTransform>();
        var width = rect.sizeDelta.x * CameraSettings.GetAspectAbsoluteRange();
        rect.sizeDelta = new Vector2(width, rect.sizeDelta.y);
    }
}
