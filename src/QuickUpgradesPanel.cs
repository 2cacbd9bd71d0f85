/*
 * Builds and updates a panel of purchasable upgrades grouped into eras, each era shown as a
 * container cloned from one template. ShowPanel fills every container from QuickUpgrades data in
 * order and sorts the eras by the current era: earlier ones open, the current one visible but
 * locked, and later ones hidden in a queue. Each buy button buys a level, charges money and
 * redraws its own row. If the purchase moves the era forward, it unlocks the tracked container and
 * reveals the next hidden one. The fields era, lockedEraText and containersHiddenInEras carry this
 * state between clicks.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class QuickUpgradesPanel : Singleton<QuickUpgradesPanel>
{
    /// <summary>
    /// Era seen when the panel was built or after the last purchase; a click compares against it to
    /// detect that the era changed.
    /// </summary>
    private int era;

    /// <summary>
    /// Containers for eras after the current one, added in ascending era order, so index 0 is
    /// always the next one to reveal.
    /// </summary>
    private List<GameObject> containersHiddenInEras = new List<GameObject>();

    private QuickUpgradePanelUI uI;

    /// <summary>
    /// The single container showing the count of missing upgrades; its label is rewritten after
    /// each purchase.
    /// </summary>
    private GameObject lockedEraContainerGameObject;

    private TextMeshProUGUI lockedEraText;

    /// <summary>
    /// uI is assigned only inside ShowPanel's callback, so this needs the panel to have been shown
    /// first.
    /// </summary>
    public Transform GetSafeTransform()
    {
        return uI.safe.transform;
    }

    public void PulseSafe()
    {
        // Skipping while a tween runs keeps pulses from stacking; two yoyo loops scale to 1.2 and
        // back over one second.
        if (uI != null && !DOTween.IsTweening(uI.safe.transform, false))
        {
            uI.safe.transform.DOScale(1.2f, 0.5f).SetLoops(2, LoopType.Yoyo);
        }
    }

    public void UpdateSumOfUpgrades()
    {
        if (uI == null || uI.piggybankText == null)
        {
            return;
        }

        int crystalsReward = Singleton<QuickUpgrades>.Instance.GetCrystalsReward(false);
        // The piggybank opens only when there is at least one crystal to collect.
        uI.piggybank.interactable = crystalsReward > 0;
        uI.piggybankText.text = $"{crystalsReward} {Sprites.crystalsSprite}";
    }

    public void ShowPanel(bool forward)
    {
        Singleton<PanelManager>.Instance.ShowPanel(base.transform.gameObject, "Badania", Background.Large, Panel.QuickUpgrades, forward, Direction.Left, (GameObject panel) =>
        {
            era = Singleton<QuickUpgrades>.Instance.GetEra();
            uI = panel.GetComponent<QuickUpgradePanelUI>();
            StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.QuickUpgrades, uI.scrollRect, true, false));
            uI.piggybank.onClick.AddListener(Singleton<PiggyBankPanel>.Instance.ShowPanel);
            UpdateSumOfUpgrades();
            // Upgrade indices run on across containers, so each container takes the next block of
            // upgrades in order.
            int upgradeIndex = 0;
            containersHiddenInEras.Clear();
            // When era equals maxEra, no container is locked or hidden and every buy button stays
            // visible.
            bool isLastEraReached = era == QuickUpgrades.maxEra;
            for (int i = 0; i < QuickUpgrades.maxEra; i++)
            {
                // Example with maxEra 3 and era 1: container 0 is open, container 1 is locked and
                // tracked in green, and container 2 is hidden and queued.
                bool isNextEra = i == era && !isLastEraReached;
                bool isLockedEra = i >= era && !isLastEraReached;
                // Clones are placed beside the template, which is destroyed once every era is
                // built.
                GameObject eraContainerObject = Object.Instantiate(uI.eraContainerPrefab, uI.eraContainerPrefab.transform.parent);
                EraContainerUI eraContainer = eraContainerObject.GetComponent<EraContainerUI>();
                eraContainer.era.text = LocalizationManager.GetTextTranslation("Era") + " " + (i + 1);
                for (int j = 0; j < eraContainer.upgrades.Count; j++)
                {
                    QuickUpgradeData upgradeData = Singleton<QuickUpgrades>.Instance.GetUpgradeData(upgradeIndex);
                    QuickUpgradeUI quickUpgradeUI = eraContainer.upgrades[j];
                    SetDataInQuickUpgradeDataContainer(upgradeData, quickUpgradeUI);
                    upgradeIndex++;
                }
                UpdateButtonsInEraContainer(eraContainer, !isLockedEra);
                if (isNextEra)
                {
                    lockedEraContainerGameObject = eraContainerObject;
                    lockedEraText = eraContainer.era;
                    lockedEraText.color = SharedData.GREEN;
                    UpdateMissingUpgradesForNextEra();
                }
                else if (!isLastEraReached)
                {
                    if (i > era)
                    {
                        eraContainerObject.gameObject.SetActive(false);
                        containersHiddenInEras.Add(eraContainerObject);
                    }
                }
            }
            Object.Destroy(uI.eraContainerPrefab);
        }, null, null, null, delegate
        {
            // QuickUpgrades.KillAllAnims runs from the second callback given to PanelManager.
            Singleton<QuickUpgrades>.Instance.KillAllAnims();
        }, false, false, false, true);
    }

    private void SetDataInQuickUpgradeDataContainer(QuickUpgradeData upgradeData, QuickUpgradeUI quickUpgradeUI)
    {
        quickUpgradeUI.title.text = upgradeData.GetTitle();
        quickUpgradeUI.image.sprite = Singleton<QuickUpgrades>.Instance.upgradeSprites.First((UpgradeSprite s) => s.upgrade == upgradeData.type).sprite;
        if (upgradeData.CanBuyLevel())
        {
            long price = upgradeData.GetPrice();
            quickUpgradeUI.buyText.text = "UPGRADE " + DisplayedAmount.GetDisplayedAmount(price) + " " + Sprites.moneySprite;
            // Clearing listeners first stops a redraw after a purchase from adding a second
            // handler to the same button.
            quickUpgradeUI.buy.onClick.RemoveAllListeners();
            quickUpgradeUI.buy.onClick.AddListener(() =>
            {
                Singleton<QuickUpgrades>.Instance.BuyLevel(upgradeData);
                Singleton<PaymentAnimation>.Instance.Show(price, Sprites.moneySprite, true, 0f);
                Player.SubtractMoney(price);
                // Recursing redraws the row with the new level's price, or with the MAX state.
                SetDataInQuickUpgradeDataContainer(upgradeData, quickUpgradeUI);
                int newEra = Singleton<QuickUpgrades>.Instance.GetEra();
                if (era != newEra)
                {
                    era = newEra;
                    // Only a purchase that changes the era unlocks the tracked container; at
                    // maxEra no hidden container is left to reveal.
                    UpdateLockedEraContainer();
                    if (newEra != QuickUpgrades.maxEra)
                    {
                        ShowHiddenEraContainer();
                    }
                }
                UpdateMissingUpgradesForNextEra();
            });
            quickUpgradeUI.buy.GetComponent<PayButton>().SetTypeAndPrice(PayButtonType.Money, price);
        }
        else
        {
            quickUpgradeUI.buy.interactable = false;
            quickUpgradeUI.buyText.text = LocalizationManager.GetTextTranslation("MAX");
            // Removing PayButton leaves the maxed button as a plain disabled label.
            Object.Destroy(quickUpgradeUI.buy.GetComponent<PayButton>());
        }
        quickUpgradeUI.progress.value = upgradeData.GetProgress();
        quickUpgradeUI.progressRightEnd.SetActive(!upgradeData.CanBuyLevel());
        quickUpgradeUI.progressDescription.text = upgradeData.GetProgressDescription();
    }

    private void UpdateButtonsInEraContainer(EraContainerUI eraContainer, bool active)
    {
        for (int i = 0; i < eraContainer.upgrades.Count; i++)
        {
            eraContainer.upgrades[i].buy.gameObject.SetActive(active);
        }
    }

    private void UpdateLockedEraContainer()
    {
        if (lockedEraContainerGameObject == null)
        {
            return;
        }

        EraContainerUI eraContainer = lockedEraContainerGameObject.GetComponent<EraContainerUI>();
        eraContainer.era.color = SharedData.NAVY_BLUE;
        // The label takes the new era number: a container built at index 1 reads "Era 2", and
        // GetEra returns 2 once that era is reached.
        eraContainer.era.text = LocalizationManager.GetTextTranslation("Era") + " " + Singleton<QuickUpgrades>.Instance.GetEra();
        UpdateButtonsInEraContainer(eraContainer, true);
    }

    private void ShowHiddenEraContainer()
    {
        if (containersHiddenInEras.Count > 0)
        {
            // The revealed container becomes the tracked one, so later purchases update its label.
            lockedEraContainerGameObject = containersHiddenInEras[0].gameObject;
            lockedEraText = lockedEraContainerGameObject.GetComponent<EraContainerUI>().era;
            lockedEraText.color = SharedData.GREEN;
            containersHiddenInEras[0].gameObject.SetActive(true);
            containersHiddenInEras.RemoveAt(0);
        }
    }

    private void UpdateMissingUpgradesForNextEra()
    {
        // At maxEra the label set by UpdateLockedEraContainer stays, since no era remains to
        // unlock.
        if (Singleton<QuickUpgrades>.Instance.GetEra() == QuickUpgrades.maxEra)
        {
            return;
        }

        if (lockedEraText != null)
        {
            // The "/1/" placeholder in the translated text is replaced with the count of missing
            // upgrades.
            lockedEraText.text = LocalizationManager.GetTextTranslation("Kup jeszcze /1/ ulepszeń, aby odblokować kolejne").Replace("/1/", Singleton<QuickUpgrades>.Instance.missingUpgradesForNextEra.ToString());
        }
    }
}
