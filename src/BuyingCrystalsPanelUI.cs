/*
 * Unity component exposing three Inspector-assigned UI references; it contains no logic.
 */
using TMPro;
using UnityEngine;

public class BuyingCrystalsPanelUI : MonoBehaviour
{
    public GameObject freeTextContainer;
    public CrystalsOfferUI adOffer;
    public TextMeshProUGUI adOfferWaitTime;
}
