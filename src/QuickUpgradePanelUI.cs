using ObteVio.EasyPeasyFramework.CellSystem;
using ObteVio.EasyPeasyFramework.CloudSystem;
using ObteVio.EasyPeasyFramework.CloudSystem.Services;
using ObteVio.EasyPeasyFramework.Conditions;
using ObteVio.EasyPeasyFramework.DimensionSystem;
using ObteVio.EasyPeasyFramework.Events;
using ObteVio.EasyPeasyFramework.InapaAdsSystem.Data;
using ObteVio.EasyPeasyFramework.SaveSystem;
using ObteVio.EasyPeasyFramework.Service;
using ObteVio.EasyPeasyFramework.Services;
using ObteVio.EasyPeasyFramework.Services.Feedbacks;
using ObteVio.EasyPeasyFramework.Services.ObjectsPool;
using ObteVio.EasyPeasyFramework.Services.TutorialSystem;
using ObteVio.EasyPeasyFramework.SignalSystem;
using ObteVio.EasyPeasyFramework.Utils;
using ObteVio.EasyPeasyFramework.Voting;
using DG.Tweening;
using I2.Loc;
using Lofelt.NiceVibrations;
using Newtonsoft.Json.Linq;
using Slothsoft.UnityExtensions;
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
