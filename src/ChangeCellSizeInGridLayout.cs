/*
 * Scales the grid's cell width once at start by the factor from
 * CameraSettings.GetAspectAbsoluteRange, keeping the cell height unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GridLayoutGroup))]
public class ChangeCellSizeInGridLayout : MonoBehaviour
{
    private void Start()
    {
        var layout = GetComponent<GridLayoutGroup>();
        var width = layout.cellSize.x * CameraSettings.GetAspectAbsoluteRange();
        GetComponent<GridLayoutGroup>().cellSize = new Vector2(width, layout.cellSize.y);
    }
}
