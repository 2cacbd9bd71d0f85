/*
 * Static helpers that read the mouse position from Unity input and map a world point to screen
 * pixels through Camera.main.
 */
using UnityEngine;

public static class PositionsConverter
{
    public static Vector3 GetMousePosition()
    {
        return Input.mousePosition;
    }

    public static Vector3 ConvertCurrentWorldPositionToScreenPosition(Vector3 worldPosition)
    {
        return Camera.main.WorldToScreenPoint(worldPosition);
    }
}
