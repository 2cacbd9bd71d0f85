/*
 * Builds two panels over Production's model: the list of all cars and the upgrades of one selected
 * car. ShowAllCarsPanel gives PanelManager a setup callback and an information callback. Setup
 * clones one row per car from a template and keeps the rows in a list indexed by car id. It then
 * fills them once and starts a coroutine that rewrites development countdowns every second while
 * the panel stays visible. ShowUpgradesOfCarPanel first stores the car in Production.selectedCar,
 * which the upgrade callbacks read back. Buying an upgrade subtracts money, raises the level and
 * asks both panels to refresh.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The car list (develop a model, choose the model produced) and the upgrades of one car, over Production's model.
/// </summary>
public class ProductionPanel : Singleton<ProductionPanel>
{
    /// <summary>
    /// Turns the hour counts in Production.timeOfDevelopment into seconds.
    /// </summary>
    private const float secondsInHour = 3600f;
    /// <summary>
    /// Scales priceOfDevelopment entries into money units; for example, an entry of 2.5 becomes
    /// 2,500,000 before the quick-upgrade factor is applied.
    /// </summary>
    private const float moneyMultiplier = 1000000f;

    /// <summary>
    /// Rows are looked up with rows[car.id], so each car's id must equal its position in
    /// Production.cars at the time setup ran.
    /// </summary>
    private readonly List<GameObject> rows = new List<GameObject>();

    public void ShowAllCarsPanel(bool animate)
    {
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Produkcja", Background.Large, Panel.AllCars, animate, Direction.Right,
            SetUpAllCarsPanel, InformationInAllCarsPanel, null, null,
            delegate { Singleton<Tutorial>.Instance.TryToHide(TutorialStep.Production); }, false, false, false, true);
        // Asks for the Production tutorial step once the panel has been requested; the delegate
        // passed above hides that same step.
        Singleton<Tutorial>.Instance.TryToShow(TutorialStep.Production);
    }

    private void SetUpAllCarsPanel(GameObject panel)
    {
        StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.AllCars, panel.transform.Find("Scroll rect").GetComponent<ScrollRect>(), true, true));
        // The template row is destroyed after cloning, so this lookup only works while the panel
        // still holds its original template.
        GameObject template = panel.transform.Find("Scroll rect/Mask/Content/Car container").gameObject;
        // Drops rows left from an earlier build so that indexing starts again at 0 for the new
        // clones.
        rows.Clear();
        foreach (CarInformation car in Singleton<Production>.Instance.cars)
        {
            GameObject row = Instantiate(template, template.transform.parent);
            row.name = car.carType.ToString();
            // Each clone gets its PayButton here; the information pass sets its currency and price
            // every time it runs.
            row.transform.Find("Develop").gameObject.AddComponent<PayButton>();
            rows.Add(row);
        }
        // Removes the template so it does not show as an extra, empty row beside the clones.
        Destroy(template);
        InformationInAllCarsPanel(panel);
        StartCoroutine(UpdateDevelopmentTimes());
    }

    private void InformationInAllCarsPanel(GameObject panel)
    {
        Production production = Singleton<Production>.Instance;
        foreach (CarInformation car in production.cars)
        {
            // Refreshes carStatus first, because every visibility and text decision below reads
            // it.
            production.SetCarStatus(car);
            GameObject row = rows[car.id];
            bool isProduced = car == production.currentlyManufacturedCar;
            row.transform.Find("Image").GetComponent<Image>().sprite = production.GetCarSprite(car.id);
            row.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(production.GetHumanizedCarType(car));
            // Shows the car's selling range, for example "1.2M - 1.8M" followed by the money
            // sprite.
            row.transform.Find("Price").GetComponent<TextMeshProUGUI>().text =
                DisplayedAmount.GetDisplayedAmount(car.MinPrice()) + " - " + DisplayedAmount.GetDisplayedAmount(car.MaxPrice()) + " " + Sprites.moneySprite;
            row.transform.Find("Currently produced").gameObject.SetActive(isProduced);
            row.transform.Find("Status").GetComponent<TextMeshProUGUI>().text = GetStatus(car);

            Button develop = row.transform.Find("Develop").GetComponent<Button>();
            // The Develop button is shown only while the car can be developed; the activeSelf
            // check then reads the flag that was just set.
            develop.gameObject.SetActive(car.carStatus == CarStatus.CanBeDeveloped);
            if (develop.gameObject.activeSelf)
            {
                // Price and duration are computed once and captured by the click delegate, so a
                // click starts development with the same values the button shows.
                long price = GetPriceOfDevelopment(car);
                float seconds = GetTimeOfDevelopment(car);
                develop.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Zbadaj") + " " +
                    DisplayedLeftTime.WithSquareBrackets(seconds) + " " + DisplayedAmount.GetDisplayedAmount(price) + " " + Sprites.moneySprite;
                develop.GetComponent<PayButton>().SetTypeAndPrice(PayButtonType.Money, price);
                // The information pass runs again on the same rows, so old listeners are removed
                // first; otherwise one click would fire once for every earlier pass.
                develop.onClick.RemoveAllListeners();
                develop.onClick.AddListener(delegate { production.StartDevelopment(car.id, seconds, price); });
            }

            Button produce = row.transform.Find("Produce").GetComponent<Button>();
            // Produce is offered only for a developed car that is not already the one being
            // manufactured.
            produce.gameObject.SetActive(car.carStatus == CarStatus.Developed && !isProduced);
            produce.onClick.RemoveAllListeners();
            produce.onClick.AddListener(delegate { production.SetCurrentlyManufacturedCar(car); });

            Button upgrade = row.transform.Find("Upgrade").GetComponent<Button>();
            // Upgrade is shown for every developed car, including the one currently produced.
            upgrade.gameObject.SetActive(car.carStatus == CarStatus.Developed);
            upgrade.onClick.RemoveAllListeners();
            upgrade.onClick.AddListener(delegate { ShowUpgradesOfCarPanel(car); });
        }
    }

    private string GetStatus(CarInformation car)
    {
        Production production = Singleton<Production>.Instance;
        if (car.carStatus == CarStatus.TooLowPrestige)
        {
            // Looks up prestigeRequired by car id, the same index the rows use.
            return LocalizationManager.GetTextTranslation("Wymagany prestiż:") + " " + production.prestigeRequired[car.id];
        }
        if (car.carStatus == CarStatus.DevelopmentInProgress)
        {
            // Remaining time is endOfDevelopment minus the player's current UTC time; clamping at
            // 0 keeps a finished but not yet refreshed development from showing a negative
            // countdown.
            float secondsLeft = (float)(production.endOfDevelopment[car.id] - Player.DateTimeUtcNow()).TotalSeconds;
            return LocalizationManager.GetTextTranslation("Badanie zakończy się za:") + " " + DisplayedLeftTime.WithoutSquareBrackets(Mathf.Max(0f, secondsLeft));
        }
        // Any other status shows no text.
        return string.Empty;
    }

    private IEnumerator UpdateDevelopmentTimes()
    {
        Production production = Singleton<Production>.Instance;
        // Ends as soon as the AllCars panel is hidden; it only rewrites status text, so buttons
        // change only when the information pass runs again.
        while (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.AllCars))
        {
            foreach (CarInformation car in production.cars)
            {
                // Unity objects that were destroyed compare equal to null, so rows that have been
                // torn down are skipped.
                if (car.carStatus == CarStatus.DevelopmentInProgress && rows[car.id] != null)
                {
                    rows[car.id].transform.Find("Status").GetComponent<TextMeshProUGUI>().text = GetStatus(car);
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Production.timeOfDevelopment is in hours.
    /// </summary>
    private float GetTimeOfDevelopment(CarInformation car)
    {
        // Hours times 3600 times the quick-upgrade factor; for example, 2 h with a factor of 0.9
        // gives 2 × 3600 × 0.9 = 6480 s.
        return Singleton<Production>.Instance.timeOfDevelopment[car.id] * secondsInHour *
               Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.CarDevelopmentTime);
    }

    private long GetPriceOfDevelopment(CarInformation car)
    {
        // Convert.ToInt64 rounds to the nearest whole number; for example, 1.5 × 1,000,000 × 0.8
        // gives 1,200,000.
        return System.Convert.ToInt64(Singleton<Production>.Instance.priceOfDevelopment[car.id] * moneyMultiplier *
                                      Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.CarDevelopmentPrice));
    }

    public void ShowUpgradesOfCarPanel(CarInformation car)
    {
        // Must be set before ShowPanel, because the upgrade callbacks read selectedCar rather than
        // taking the car as a parameter.
        Singleton<Production>.Instance.selectedCar = car;
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, Singleton<Production>.Instance.GetHumanizedCarType(car), Background.MediumToLarge,
            Panel.UpgradesOfCar, true, Direction.Right, SetUpUpgradesOfCarPanel, InformationInUpgradesOfCarPanel, null, null, null, false, false, false, true);
    }

    private void SetUpUpgradesOfCarPanel(GameObject panel)
    {
        // These three child names must match the containers that InformationInUpgradesOfCarPanel
        // looks up.
        foreach (string upgrade in new[] { "Car value", "Project development", "Construction time" })
        {
            panel.transform.Find(upgrade + "/Upgrade").gameObject.AddComponent<PayButton>();
        }
        InformationInUpgradesOfCarPanel(panel);
    }

    private void InformationInUpgradesOfCarPanel(GameObject panel)
    {
        Production production = Singleton<Production>.Instance;
        CarInformation car = production.selectedCar;
        // Each call passes the car's current level for one upgrade and the Production method that
        // raises that same level.
        UpgradeInformation(panel.transform.Find("Car value"), "Maksymalna cena auta wyższa o /1/%", car.carValueLevel, production.AddCarValueLevel);
        UpgradeInformation(panel.transform.Find("Project development"), "Minimalna cena auta wyższa o /1/%", car.projectDevelopmentLevel, production.AddProjectDevelopmentLevel);
        UpgradeInformation(panel.transform.Find("Construction time"), "Czas budowy auta krótszy o /1/%", car.carConstructionTimeLevel, production.AddCarConstructionTimeLevel);
    }

    private void UpgradeInformation(Transform upgradeContainer, string description, int level, UnityEngine.Events.UnityAction addLevel)
    {
        Production production = Singleton<Production>.Instance;
        // At maxUpgradeOfCarLevel the button is hidden and the method returns before any price
        // text or listener is set.
        bool canBeUpgraded = level < production.maxUpgradeOfCarLevel;
        // The price is for the next level (level + 1); when the car is at max it is computed but
        // not used.
        long price = production.GetPriceOfUpgrade(production.selectedCar, level + 1);
        // Shows progress as current level over max, for example "3/10".
        upgradeContainer.Find("Level").GetComponent<TextMeshProUGUI>().text = level + "/" + production.maxUpgradeOfCarLevel;
        upgradeContainer.Find("Description").GetComponent<TextMeshProUGUI>().text =
            LocalizationManager.GetTextTranslation(description).Replace("/1/", (level * production.upgradeOfCarPercentForLevel).ToString());

        Button upgrade = upgradeContainer.Find("Upgrade").GetComponent<Button>();
        upgrade.gameObject.SetActive(canBeUpgraded);
        if (!canBeUpgraded)
        {
            return;
        }
        upgrade.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = DisplayedAmount.GetDisplayedAmount(price) + " " + Sprites.moneySprite;
        upgrade.GetComponent<PayButton>().SetTypeAndPrice(PayButtonType.Money, price);
        upgrade.onClick.RemoveAllListeners();
        // The delegate captures the price from this pass, so a click charges what the button
        // displayed at the last refresh.
        upgrade.onClick.AddListener(delegate
        {
            // Money is subtracted before the level is raised; both panels are then refreshed so
            // they show the new level, price and status.
            Player.SubtractMoney(price);
            addLevel();
            Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.UpgradesOfCar);
            Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllCars);
        });
    }
}
