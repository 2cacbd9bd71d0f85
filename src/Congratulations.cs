/*
 * Shows a congratulations panel through the PanelManager singleton, with a localized message
 * chosen by the congratulations type and an OK button that asks the manager to close it. The setup
 * callback fills the Information text and, for reward types, first runs the caller's
 * continueAction. A second callback passed to ShowPanel runs returnAction if one was given. The
 * sound plays as soon as the panel request returns.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using System;

public class Congratulations : Singleton<Congratulations>
{
    public void ShowPanel(CongratulationsType congratulationsType, UnityAction returnAction = null, UnityAction continueAction = null, bool startWithFade = false)
    {
        Singleton<PanelManager>.Instance.ShowPanel(
            gameObject,
            "Gratulacje!",
            Background.MediumOrange,
            Panel.Congratulations,
            true,
            Direction.Left,
            (panel_gameObject) => {
                // Types not listed in the switch fall to the default case and leave the text as
                // assigned here.
                String key = String.Empty;

                switch (congratulationsType)
                {
                    case CongratulationsType.WholeProductionLine:
                        key = I2.Loc.LocalizationManager.GetTextTranslation("Wybudowałeś całą linię produkcyjną!");
                        break;
                    case CongratulationsType.CompanyWasEstablished:
                        key = I2.Loc.LocalizationManager.GetTextTranslation("Gratuluje, właśnie założyłeś spółkę!");
                        break;
                    case CongratulationsType.ReceivedMoneyAndCrystals:
                        // Both reward cases call continueAction before building the text, so
                        // callers showing these types must supply one.
                        continueAction.Invoke();
                        // The translated string carries /1/ and /2/ placeholders, replaced with
                        // the fixed amounts 500000 and 500 formatted by DisplayedAmount plus their
                        // sprite tags.
                        key = I2.Loc.LocalizationManager.GetTextTranslation("Otrzymałeś /1/ oraz /2/")
                            .Replace("/1/", DisplayedAmount.GetDisplayedAmount(500000L) + " " + Sprites.moneySprite)
                            .Replace("/2/", DisplayedAmount.GetDisplayedAmount(500L) + " " + Sprites.crystalsSprite);
                        break;
                    case CongratulationsType.ReceivedCrystals:
                        continueAction.Invoke();
                        // The crystal amount comes from Notifications.freeCrystalsReward, cast to
                        // long for formatting, and no sprite tag is appended.
                        key = I2.Loc.LocalizationManager.GetTextTranslation("Otrzymałeś /1/ kryształów")
                            .Replace("/1/", DisplayedAmount.GetDisplayedAmount((long)Singleton<Notifications>.Instance.freeCrystalsReward));
                        break;
                    default:
                        break;
                }

                panel_gameObject.transform.Find("Information").GetComponent<TextMeshProUGUI>().text = key;

                panel_gameObject.transform.Find("OK button").GetComponent<Button>().onClick.AddListener(() => {
                    Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Congratulations);
                });
            },
            null,
            null,
            null,
            () => {
                // returnAction is optional, so the callback does nothing when it is null.
                if (returnAction != null)
                {
                    returnAction.Invoke();
                }
            },
            false,
            false,
            startWithFade,
            true);

        Singleton<Sounds>.Instance.PlaySound(SoundName.CongratulationsAndAchievement);
    }
}
