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
    private int era;

    private List<GameObject> containersHiddenInEras = new List<GameObject>();

    private QuickUpgradePanelUI uI;

    private GameObject lockedEraContainerGameObject;

    private TextMeshProUGUI lockedEraText;

    public Transform GetSafeTransform()
    {
        return uI.safe.transform;
    }

    public void PulseSafe()
    {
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
        uI.piggybank.interactable = crystalsReward > 0;
        uI.piggybankText.text = $"{crystalsReward} {Sprites.crystalsSprite}";
    }

    public void ShowPanel(bool forward)
    {
        Singleton<PanelManager>.Instance.ShowPanel(((Component)base.transform).gameObject, "Badania", Background.Large, Panel.QuickUpgrades, forward, Direction.Left, (GameObject g) =>
        {
            era = Singleton<QuickUpgrades>.Instance.GetEra();
            uI = g.GetComponent<QuickUpgradePanelUI>();
            StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.QuickUpgrades, uI.scrollRect, true, false));
            ((UnityEvent)uI.piggybank.onClick).AddListener(Singleton<PiggyBankPanel>.Instance.ShowPanel);
            UpdateSumOfUpgrades();
            int num = 0;
            containersHiddenInEras.Clear();
            bool flag = era == 6;
            for (int i = 0; i < 6; i++)
            {
                bool flag2 = i == era && !flag;
                bool flag3 = i >= era && !flag;
                GameObject gameObject = Object.Instantiate(uI.eraContainerPrefab, uI.eraContainerPrefab.transform.parent);
                EraContainerUI component = gameObject.GetComponent<EraContainerUI>();
                ((TMP_Text)component.era).text = LocalizationManager.GetTextTranslation("Era") + " " + (i + 1);
                for (int j = 0; j < component.upgrades.Count; j++)
                {
                    QuickUpgradeData upgradeData = Singleton<QuickUpgrades>.Instance.GetUpgradeData(num);
                    QuickUpgradeUI quickUpgradeUI = component.upgrades[j];
                    SetDataInQuickUpgradeDataContainer(upgradeData, quickUpgradeUI);
                    num++;
                }
                UpdateButtonsInEraContainer(component, !flag3);
                if (flag2)
                {
                    lockedEraContainerGameObject = gameObject;
                    lockedEraText = component.era;
                    ((Graphic)lockedEraText).color = SharedData.GREEN;
                    UpdateMissingUpgradesForNextEra();
                }
                else if (!flag)
                {
                    bool num2 = i > era;
                    if (num2)
                    {
                        gameObject.gameObject.SetActive(false);
                        containersHiddenInEras.Add(gameObject);
                    }
                }
            }
            Object.Destroy(uI.eraContainerPrefab);
        }, null, null, null, delegate
        {
            Singleton<QuickUpgrades>.Instance.KillAllAnims();
        }, false, false, false, true);
    }

    private void SetDataInQuickUpgradeDataContainer(QuickUpgradeData upgradeData, QuickUpgradeUI quickUpgradeUI)
    {
        ((TMP_Text)quickUpgradeUI.title).text = upgradeData.GetTitle();
        quickUpgradeUI.image.sprite = Singleton<QuickUpgrades>.Instance.upgradeSprites.First((UpgradeSprite s) => s.upgrade == upgradeData.type).sprite;
        if (upgradeData.CanBuyLevel())
        {
            long price = upgradeData.GetPrice();
            ((TMP_Text)quickUpgradeUI.buyText).text = "UPGRADE " + DisplayedAmount.GetDisplayedAmount(price) + " " + Sprites.moneySprite;
            quickUpgradeUI.buy.onClick.RemoveAllListeners();
            quickUpgradeUI.buy.onClick.AddListener(() =>
            {
                Singleton<QuickUpgrades>.Instance.BuyLevel(upgradeData);
                Singleton<PaymentAnimation>.Instance.Show(price, Sprites.moneySprite, true, 0f);
                Player.SubtractMoney(price);
                SetDataInQuickUpgradeDataContainer(upgradeData, quickUpgradeUI);
                int newEra = Singleton<QuickUpgrades>.Instance.GetEra();
                if (era != newEra)
                {
                    era = newEra;
                    UpdateLockedEraContainer();
                    if (newEra != 6)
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
            ((TMP_Text)quickUpgradeUI.buyText).text = LocalizationManager.GetTextTranslation("MAX");
            Object.Destroy(quickUpgradeUI.buy.GetComponent<PayButton>());
        }
        quickUpgradeUI.progress.value = upgradeData.GetProgress();
        quickUpgradeUI.progressRightEnd.SetActive(!upgradeData.CanBuyLevel());
        ((TMP_Text)quickUpgradeUI.progressDescription).text = upgradeData.GetProgressDescription();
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

        EraContainerUI component = lockedEraContainerGameObject.GetComponent<EraContainerUI>();
        ((Graphic)component.era).color = SharedData.NAVY_BLUE;
        ((TMP_Text)component.era).text = LocalizationManager.GetTextTranslation("Era") + " " + Singleton<QuickUpgrades>.Instance.GetEra();
        UpdateButtonsInEraContainer(component, true);
    }

    private void ShowHiddenEraContainer()
    {
        if (containersHiddenInEras.Count > 0)
        {
            lockedEraContainerGameObject = containersHiddenInEras[0].gameObject;
            lockedEraText = lockedEraContainerGameObject.GetComponent<EraContainerUI>().era;
            ((Graphic)lockedEraText).color = SharedData.GREEN;
            containersHiddenInEras[0].gameObject.SetActive(true);
            containersHiddenInEras.RemoveAt(0);
        }
    }

    private void UpdateMissingUpgradesForNextEra()
    {
        if (Singleton<QuickUpgrades>.Instance.GetEra() == 6)
        {
            return;
        }

        if (lockedEraText != null)
        {
            ((TMP_Text)lockedEraText).text = LocalizationManager.GetTextTranslation("Kup jeszcze /1/ ulepszeń, aby odblokować kolejne").Replace("/1/", Singleton<QuickUpgrades>.Instance.missingUpgradesForNextEra.ToString());
        }
    }
}
