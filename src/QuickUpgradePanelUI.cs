/*
 * Holds the scene references for the quick-upgrade panel: a piggybank button and its text, an era
 * container prefab, a scroll rect and a safe object.
 */
using DG.Tweening;
using I2.Loc;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class QuickUpgradePanelUI : MonoBehaviour
{
	public Button piggybank;
	public TextMeshProUGUI piggybankText;
	
	
	public GameObject eraContainerPrefab;
	public ScrollRect scrollRect;
	public GameObject safe;
    
}
