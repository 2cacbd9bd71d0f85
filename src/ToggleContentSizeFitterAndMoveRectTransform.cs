/*
 * Once layout has run, adds up the children's heights plus spacing and compares the sum with the
 * parent's height. If the children fill the parent, or the flag is set, the size fitter is
 * enabled; otherwise this rect is pinned to the parent's top-center.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(VerticalLayoutGroup))]
[RequireComponent (typeof(RectTransform))]
[RequireComponent (typeof(ContentSizeFitter))]
public class ToggleContentSizeFitterAndMoveRectTransform : MonoBehaviour
{
    public bool contentSizeFitterEnabled = false;

    void Start()
    {
        StartCoroutine(ToggleAndMove());
    }

    IEnumerator ToggleAndMove()
    {
        // Waiting until end of frame lets layout settle child sizes before they are measured.
        yield return new WaitForEndOfFrame();
        
        bool isPageFull = IsPageFull();

        GetComponent<ContentSizeFitter>().enabled = isPageFull || contentSizeFitterEnabled;

        if(!isPageFull)
        {
            MoveRectTransformToTop(GetComponent<RectTransform>());
        }
    }

    bool IsPageFull()
    {
        float spacing = GetComponent<VerticalLayoutGroup>().spacing;
        float height = 0;
        foreach(Transform child in transform)
        {
            height += child.GetComponent<RectTransform>().sizeDelta.y; //if this fails the children of this component might not have size's Y defined (= 0)
            // Spacing is added after the last child too, so two 100-high children with spacing 10
            // total 220.
            height += spacing;
        }
        return transform.parent.GetComponent<RectTransform>().rect.height <= height;
    }

    void MoveRectTransformToTop(RectTransform rt)
    {
        // Anchors and pivot set to (0.5, 1) keep this rect at the parent's top-center.
        Vector2 v = new Vector2(0.5f, 1);
        rt.anchorMin = v;
        rt.anchorMax = v;
        rt.pivot = v;
    }
}
