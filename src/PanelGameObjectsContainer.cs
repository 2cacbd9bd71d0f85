/*
 * Bundles three GameObject references: a panel, its background, and what lies behind it.
 */
using UnityEngine;

public struct PanelGameObjectsContainer
{
    public GameObject backgroundBehindPanel;

    public GameObject panelBackground;

    public GameObject panel;
}
