/*
 * Holds scene references for one era: its title text and its quick-upgrade entries.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class EraContainerUI: MonoBehaviour
{
    public TextMeshProUGUI era;
    public List<QuickUpgradeUI> upgrades;
}
