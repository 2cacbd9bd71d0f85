/*
 * Lets the player dismiss a worker, either by paying three times their wages or by watching an ad.
 * Both routes end in Dismiss, which closes the panel, removes the worker and refreshes the worker
 * list.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DismissPanel : Singleton<DismissPanel>
{
    const int DISMISS_PRICE_MULTIPLIER = 3;

    Worker worker;



    public void ShowPanel(Worker worker)
    {
        this.worker = worker;
        PanelManager.Instance.ShowPanel(this.gameObject, string.Empty, Background.Small, Panel.Dismiss, false, null, delegate (GameObject panel)
        {
            // The price is fixed when the panel is built. For example, wages of 40 give a price of
            // 120.
            int price = this.worker.Wages() * DISMISS_PRICE_MULTIPLIER;

            Button button = panel.transform.Find("Pay/Button").GetComponent<Button>();
            button.onClick.AddListener(() => Pay(price));
            button.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = price + " " + Sprites.moneySprite;

            PayButton payButton = button.gameObject.AddComponent<PayButton>();
            payButton.SetTypeAndPrice(PayButtonType.Money, price);

            Button button2 = panel.transform.Find("Advertisement/Button").GetComponent<Button>();
            button2.onClick.AddListener(Advertisement);
        }, null, null, null, null, false, false, false, true);
    }

    void Pay(int price)
    {
        Dismiss(price);
    }

    void Dismiss(int price = 0)
    {
        PanelManager.Instance.TryToClosePanel(Panel.Dismiss);
        HumanResources.Instance.DismissWorker(worker);
        PanelManager.Instance.TryToRefreshPanel(Panel.AllWorkers);

        // The ad route calls Dismiss with the default price of 0, so no money is subtracted.
        if (price > 0)
        {
            Player.SubtractMoney(price);
        }
    }

    void Advertisement()
    {
        // The dismissal and the analytics event run only inside the callback passed to ShowAd.
        Ads.Instance.ShowAd(() =>
        {
            Dismiss();
            AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Zakładka pracownicy - Zwolnij");
        }, true);
    }
}
