/*
 * Builds TextMeshPro link markup and opens a tapped link's ID as a URL.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Opens the link of a TextMeshPro text that the player taps.
/// </summary>
public class OpenHyperlinks : MonoBehaviour, IPointerClickHandler
{
    public const string termsAndConditionsUrl = "https://backend.example/terms-and-conditions";
    public const string privacyPolicyUrl = "https://backend.example/privacy-policy";

    public static string GetLink(string url, string text)
    {
        // The URL becomes the link ID that OnPointerClick opens, and the text is underlined.
        return "<link=\"" + url + "\"><u>" + text + "</u></link>";
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        TMP_Text text = GetComponent<TMP_Text>();
        int linkIndex = TMP_TextUtilities.FindIntersectingLink(text, eventData.position, null);
        // FindIntersectingLink returns -1 when the tap hits no link.
        if (linkIndex != -1)
        {
            Application.OpenURL(text.textInfo.linkInfo[linkIndex].GetLinkID());
        }
    }
}
