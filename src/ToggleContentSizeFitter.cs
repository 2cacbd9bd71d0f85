/*
 * At startup, switches the content size fitter on only when the grid's cells, stacked by count,
 * reach the parent's height.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GridLayoutGroup))]
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(ContentSizeFitter))]
public class ToggleContentSizeFitter : MonoBehaviour {
    void Start() {
        // Example: five children with cell height 40 give 200, at least a parent 180 high, so the
        // fitter is enabled; this check runs once.
        GetComponent<ContentSizeFitter>().enabled = GetComponent<GridLayoutGroup>().cellSize.y * transform.childCount >= Mathf.Abs(transform.parent.GetComponent<RectTransform>().rect.height);
    }
}
