/*
 * Fills the stand panel in one of two modes, chosen by standPanel. Build mode shows a new stand's
 * build time and price. Upgrade mode shows a built stand's accuracy and durability bars, with
 * previews of the next level, plus the upgrade time and price. Execute runs the fill and steers
 * the tutorial around the first stand. InformationInPanel wires the pay button and attaches a
 * PayButton, which it stores on the stand.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class BuildOrUpgradeStandPanel : MonoBehaviour
{
    /// <summary>
    /// selectedStand and standPanel must be set before ShowPanel, since the fill reads both.
    /// </summary>
    public void OpenBuildStandPanel(Stand stand)
    {
        selectedStand = stand;
        standPanel = StandPanel.Build;
        ShowPanel();
    }

    private void Execute(GameObject panelConfig)
    {
        if (standPanel == StandPanel.Build && selectedStand.IsFirstStand())
            Singleton<Tutorial>.Instance.DisableButton(Singleton<PanelManager>.Instance.GetCloseButton(Panel.BuildStand), true);

        // The final build time is computed before InformationInPanel, which prints
        // finalBuildingTimeInSeconds.
        if (standPanel == StandPanel.Build)
            selectedStand.SetFinalBuildingTimeInSeconds(); // for displayed in tutorial

        InformationInPanel(selectedStand, panelConfig);

        if (selectedStand.IsFirstStand())
        {
            Singleton<Tutorial>.Instance.TryToHide(TutorialStep.EnteringNick);
            Singleton<Tutorial>.Instance.UpdateButtons(true);
            StartCoroutine(Singleton<Tutorial>.Instance.TryToShowWithDelay(TutorialStep.BuildButton));
        }
    }

    private void InformationInPanel(Stand stand, GameObject panelConfig)
    {
        // A stand counts as maxed from one below maxLevel: with maxLevel 5, level 4 is the top.
        bool isMaxLevel = stand.level >= stand.maxLevel - 1;
        int currentLevel = standPanel == StandPanel.Build ? 0 : stand.level + 1;

        // The sprite shown is the next level's. Build mode shows index 0 and a level 2 stand shows
        // index 3. At the top level the index drops back by one, so level 4 of 5 shows index 4.
        panelConfig.transform.Find("Frame/Stand")
            .GetComponent<Image>().sprite = Resources.LoadAll<Sprite>($"Sprites/Stands/stand {stand.number}")[currentLevel - (isMaxLevel ? 1 : 0)];

        panelConfig.transform.Find("Content of description")
            .GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(stand.description);

        if (standPanel == StandPanel.Build)
        {
            panelConfig.transform.Find("Construction time")
                .GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Czas budowy") + " " + DisplayedLeftTime.WithSquareBrackets(stand.finalBuildingTimeInSeconds);

            int price = stand.buildingPrice;

            // The int price is widened to long only for DisplayedAmount.
            panelConfig.transform.Find("Construct button/Pay")
                .GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Wybuduj") + " " + DisplayedAmount.GetDisplayedAmount((long)price) + " " + Sprites.moneySprite;

            Button button = panelConfig.transform.Find("Construct button").GetComponent<Button>();

            button.onClick.AddListener(stand.CheckForFreeSpaceAndPay);
            // The new PayButton is stored on the stand and given the same price the label shows.
            stand.payButton = button.gameObject.AddComponent<PayButton>();
            stand.payButton.SetTypeAndPrice(PayButtonType.Money, price);
        }
        else
        {
            // Without a worker, only the stand's accuracy counts.
            int    workerPercent   = stand.worker == null ? 0 : stand.worker.characteristics.accuracy;
            int    standPercent    = stand.GetAccuracy();
            int    sumPercent      = workerPercent + standPercent;
            int    percentForSlide = 100; // never less than 100! if more then only multiply by this
            string main            = LocalizationManager.GetTextTranslation("Pracownik");
            string costNote        = LocalizationManager.GetTextTranslation("Stanowisko");

            panelConfig.transform.Find("Chance for the perfect part/Explanation/Worker percent")
                .GetComponent<TextMeshProUGUI>().text = main + " " + workerPercent + "%";

            panelConfig.transform.Find("Chance for the perfect part/Explanation/Stand percent")
                .GetComponent<TextMeshProUGUI>().text = costNote + " " + standPercent + "%";

            panelConfig.transform.Find("Chance for the perfect part/Explanation/Sum")
                .GetComponent<Text>().text = "= " + sumPercent + "%";

            // Percents become slider fractions. Stand 30 and worker 20 give 0.3 and 0.5, and an
            // upgrade adding 5 puts the handle at 0.55.
            panelConfig.transform.Find("Chance for the perfect part/Progressbar stand")
                .GetComponent<Slider>().value = (float)standPercent / percentForSlide;

            panelConfig.transform.Find("Chance for the perfect part/Progressbar stand and worker")
                .GetComponent<Slider>().value = (float)sumPercent / percentForSlide; // take stand and worker

            panelConfig.transform.Find("Chance for the perfect part/Handle")
                .GetComponent<Slider>().value = (float)(sumPercent + stand.accuracyAddedAfterUpgrade) / percentForSlide; // take stand and worker

            panelConfig.transform.Find("Chance for the perfect part/Added percent")
                .GetComponent<Text>().text = isMaxLevel ? string.Empty : "+" + stand.accuracyAddedAfterUpgrade + "%"; // take + addedAfterUpgrade

            // Durability fills relative to its maximum, so 30 of 60 gives 0.5. The handle below
            // previews the value after the upgrade and is hidden at the top level.
            panelConfig.transform.Find("Work station inspection/Progressbar")
                .GetComponent<Slider>().value = (float)stand.durablityMin / stand.durablityMinMaximumValue;

            panelConfig.transform.Find("Work station inspection/Progressbar/Fill Area/Fill/Span")
                .GetComponent<Text>().text = stand.durablityMin.ToString();

            Slider handle = panelConfig.transform.Find("Work station inspection/Handle")
                    .GetComponent<Slider>();

            if (!isMaxLevel)
            {
                handle.value = (float)(stand.durablityMin + stand.durabilityMinAddedAfterUpgrade) / stand.durablityMinMaximumValue;
            }
            else
            {
                handle.gameObject.SetActive(false);
            }

            panelConfig.transform.Find("Work station inspection/Added span")
                .GetComponent<Text>().text = isMaxLevel ? string.Empty : "+" + stand.durabilityMinAddedAfterUpgrade;

            // Below the top level, the text reads the translated upgrade-time label, then the
            // level label with level + 1 and its time. At the top level, only the level label and
            // level + 1 remain.
            panelConfig.transform.Find("Upgrade time")
                .GetComponent<TextMeshProUGUI>().text = (isMaxLevel ? string.Empty : LocalizationManager.GetTextTranslation("Czas modernizacji") + " ")
                                                        + LocalizationManager.GetTextTranslation("poziom") + " " + (stand.level + 1)
                                                        + (isMaxLevel ? string.Empty : ": " + DisplayedLeftTime.WithSquareBrackets(Singleton<UpgradeTimeAndPrice>.Instance.GetStandUpgradeTime(stand.level + 1)));

            // upgradingPrice for the level after the current one is written to the stand here,
            // before the label and the PayButton read it.
            stand.upgradingPrice = Singleton<UpgradeTimeAndPrice>.Instance.GetStandUpgradePrice(stand.level + 1);

            panelConfig.transform.Find("Upgrade button/Pay")
                .GetComponent<TextMeshProUGUI>().text = isMaxLevel ? LocalizationManager.GetTextTranslation("MAX") : LocalizationManager.GetTextTranslation("Ulepsz") + " " + DisplayedAmount.GetDisplayedAmount(stand.upgradingPrice) + " " + Sprites.moneySprite;

            Button button = panelConfig.transform.Find("Upgrade button").GetComponent<Button>();
            // At the top level the button gets no listener and no PayButton, and it is made
            // non-interactable.
            if (!isMaxLevel)
            {
                button.onClick.AddListener(stand.CheckForFreeSpaceAndPayUpgrade);
                stand.payButton = button.gameObject.AddComponent<PayButton>();
                stand.payButton.SetTypeAndPrice(PayButtonType.Money, stand.upgradingPrice);
            }
            else
            {
                button.interactable = false;
            }
        }
    }
}
