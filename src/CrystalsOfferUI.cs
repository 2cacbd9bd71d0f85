/*
 * Serializable pair of a TextMeshPro label and a Button, so Unity can assign both in the
 * Inspector.
 */
using UnityEngine.UI;
using TMPro;
using System;

[Serializable]
public struct CrystalsOfferUI
{
    public TextMeshProUGUI amountOfCrystals;

    public Button buy;
}
