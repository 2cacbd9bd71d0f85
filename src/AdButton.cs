using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps a "watch ad" button interactable only while an ad can be shown.
/// </summary>
public class AdButton : MonoBehaviour
{
    private Button button;

    private void Start()
    {
        button = GetComponent<Button>();
        SetInteractable();
        EventManager.AddListener("adAvailabilityChanged", SetInteractable);
    }

    private void OnDestroy()
    {
        EventManager.RemoveListener("adAvailabilityChanged", SetInteractable);
    }

    private void SetInteractable()
    {
        button.interactable = Singleton<Ads>.Instance.IsAdAvailable();
    }
}
