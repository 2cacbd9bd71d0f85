/*
 * Offers to buy some of the player's parked cars. ShowPanel picks the cars and their total price
 * through Parking, then opens the merchant panel through PanelManager and wires its buttons. Yes
 * closes the panel and pays the player before each car is marked and sold, while No only closes
 * it. Closing hides the Merchant and clears isVisible.
 */
using DG.Tweening;
using I2.Loc;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class MerchantPanel : Singleton<MerchantPanel>
{
    [HideInInspector] public bool isVisible;

    /// <summary>
    /// Set together with priceOfCars in ShowPanel, then read by GetOfferText and AcceptOffer for
    /// the offer on screen.
    /// </summary>
    List<ParkingCar> cars;
    private long priceOfCars;
    public void ShowPanel()
    {
        // The float Range overload yields a value from 0.1 to 0.5, both ends included.
        cars = Singleton<Parking>.Instance.GetRandomParkingCars(UnityEngine.Random.Range(0.1f, 0.5f));
        priceOfCars = Singleton<Parking>.Instance.GetPriceOfCars(cars);

        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Oferta", Background.LargeMovedToLeft, Panel.Merchant, true, Direction.Left, delegate(GameObject panel)
        {
            panel.transform.Find("Offer").GetComponent<TextMeshProUGUI>().text = GetOfferText();
            panel.transform.Find("Yes").GetComponent<Button>().onClick.AddListener(delegate
            {
                Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Merchant);
                AcceptOffer();
            });
            panel.transform.Find("No").GetComponent<Button>().onClick.AddListener(delegate
            {
                Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Merchant);
            });
        }, null, null, null, OnClosePanel, false, false, false, true);

        isVisible = true;
    }

    private string GetOfferText()
    {
        string text = LocalizationManager.GetTextTranslation("Widzę, że na twoim parkingu zalega trochę samochodów. Jeśli potrzebujesz łatwej gotówki, to mogę kupić od ciebie /1/ ");
        // The /1/ placeholder becomes the car count and the /2/ placeholder becomes the formatted
        // total price.
        text = text.Replace("/1/", cars.Count.ToString());
        text = text.Replace("/2/", DisplayedAmount.GetDisplayedAmount(priceOfCars));

        return text;
    }

    private void AcceptOffer()
    {
        Player.AddMoney(priceOfCars, 0f);
        Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(priceOfCars,
            PositionsConverter.GetMousePosition(), CurrencyAnimType.Money, CanvasType.AboveUI);

        foreach (ParkingCar car in cars)
        {
            // The flag is set before SellCar receives the car.
            car.soldToMerchant = true;

            Singleton<CarSeller>.Instance.SellCar(car);
        }
    }

    private void OnClosePanel()
    {
        Singleton<Merchant>.Instance.Hide();
        isVisible = false;
    }
}
