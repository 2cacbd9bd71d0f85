/*
 * Coroutines that apply a saved or reset vertical scroll position to a panel's ScrollRect, and
 * that re-run a panel's refresh callback after a delay. Each one looks up the panel's entry in
 * panelContainers with First, so the panel must have been shown at least once or First throws.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class PanelManager : Singleton<PanelManager>
{
    public IEnumerator SetPanelScrollPosition(Panel panel, UnityEngine.UI.ScrollRect scrollRect, bool waitFrame, bool resetPosition)
    {
        PanelContainer panelContainer = panelContainers.First(pc => pc.type == panel);
        panelContainer.scrollRect = scrollRect;
        // Yielding null defers the position write to the next frame.
        if (waitFrame)
        {
            yield return null;
        }
        if (resetPosition)
        {
            panelContainer.verticalNormalizedPosition = 1f;
        }
        scrollRect.verticalNormalizedPosition = panelContainer.verticalNormalizedPosition;
    }

    public IEnumerator SetPanelScrollBaseValue(float verticalNormalizedPosition,UnityEngine.UI.ScrollRect scrollRect)
    {
        yield return null;
        scrollRect.verticalNormalizedPosition = verticalNormalizedPosition;
    }

    public IEnumerator ForceRefreshPanel(float delay, Panel panel)
    {
        // WaitForSeconds uses scaled time, and visibility is checked only after the wait, so a
        // panel closed during the delay is not refreshed.
        yield return new WaitForSeconds(delay);
        if (IsPanelVisible(panel))
        {
            PanelContainer panelContainer = panelContainers.First(pc => pc.type == panel);

            if (panelContainer.refreshPanel != null)
            {
                panelContainer.refreshPanel(panelContainer.panelGameObjectsContainer.panel);
            }
        }
    }
}
