/*
 * Holds one panel's type, its game objects and scroll view, callbacks to refresh or close it, and
 * a saved scroll position that starts at the top.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Container class for PanelGameObjectsContainer + ScrollRect
public class PanelContainer
{
    #region Fields

    public Panel type;
    public PanelGameObjectsContainer panelGameObjectsContainer;
    public ScrollRect scrollRect;
    public UnityAction<GameObject> refreshPanel;
    public UnityAction<GameObject> refreshInformationInPanel;
    public UnityAction onClosePanel;
    public float verticalNormalizedPosition = 1.0f;

    #endregion
}
