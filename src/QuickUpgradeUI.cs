/*
 * Holds Inspector-assigned references for one quick-upgrade row: title, image, buy button and
 * text, progress slider and its description.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class QuickUpgradeUI : MonoBehaviour
{
    public TextMeshProUGUI title;
    public Image image;
    public TextMeshProUGUI buyText;
    public Button buy;
    public Slider progress;
    public GameObject progressRightEnd;
    public TextMeshProUGUI progressDescription;
}
