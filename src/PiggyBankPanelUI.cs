/*
 * Holds references to a panel's crystal amount label and in-app purchase button.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class PiggyBankPanelUI : MonoBehaviour
{
    public TextMeshProUGUI amountOfCrystals;

    public IAPButton buy;
}
