/*
 * Shows the piggy bank purchase panel with its crystal reward; when a purchase completes, it
 * grants the crystals, plays the earning animation, closes the panel, refreshes the upgrades total
 * and reports the purchase to analytics.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class PiggyBankPanel : Singleton<PiggyBankPanel>
{
    public void ShowPanel()
    {
        PanelManager.Instance.ShowPanel(gameObject, string.Empty, Background.SmallMoreRectangular, Panel.PiggyBank, true, Direction.Right, (GameObject panel) =>
        {
            PiggyBankPanelUI UI = panel.GetComponent<PiggyBankPanelUI>();
            int crystals = QuickUpgrades.Instance.GetCrystalsReward(false);
            UI.amountOfCrystals.text = crystals + " " + Sprites.crystalsSprite;           
            // The buy button stays disabled until the crystal-buying panel reports that it is
            // initialized.
            UI.buy.GetComponent<Button>().interactable = BuyingCrystalsPanel.Instance.IsInitialized();
            UI.buy.onPurchaseComplete.AddListener(GetPiggyBankCrystals);
        }, null, null, null, null, false, false, false, true);
    }
    private void GetPiggyBankCrystals(Product product)
    {
        // The granted amount comes from the reward call with true, while the displayed text used
        // false; this one value feeds the grant, the animation and the analytics event.
        int rw = QuickUpgrades.Instance.GetCrystalsReward(true);
        Player.AddCrystals(rw, AnalyticsEvents.SourceOfCrystalEarnings.Bought);
        EarningsAnimatorManager.Instance.PlayCurrencyEarnAnimation(rw, PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.AboveUI);
        PanelManager.Instance.TryToClosePanel(Panel.PiggyBank);
        QuickUpgradesPanel.Instance.UpdateSumOfUpgrades();
        AnalyticsEvents.EventsManagerMethods.OnPiggyBankCrystalsWereBought(rw);
    }
}
