/*
 * Builds and refreshes a panel where each built stand's raw material can be bought or sold in a
 * chosen batch amount. ShowPanel hands PanelManager a first-draw callback (DrawInformation) and a
 * refresh callback (UpdateInformationInRawMaterialsContainers). Both callbacks run
 * UpdateStorehouseCapacityAndSelectedAmount and then InformationInSellRawMaterialContainer for
 * each built stand. The field numberOfSelectedMaterial holds the batch amount picked on the amount
 * buttons, and every price, capacity check and transaction here reads it. A buy click queues the
 * stand index in materialsWhichContainerMustBePulsing so the next redraw pulses that stand's
 * amount label once.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RawMaterials : Singleton<RawMaterials>
{
    /// <summary>
    /// Batch amount used for prices, capacity checks and transactions. It starts at 1 and is
    /// changed only by the amount buttons' listeners.
    /// </summary>
    int numberOfSelectedMaterial = 1;
    /// <summary>
    /// Stand indexes whose amount label should pulse on the next redraw. A buy click adds an entry,
    /// and the next draw of that container consumes it.
    /// </summary>
    List<int> materialsWhichContainerMustBePulsing = new List<int>();

    /// <summary>
    /// State captured by click listeners. Through Source, a lambda reads the live batch amount at
    /// click time. For the amount buttons, NumberOfTheSelectedMaterial holds the button's amount,
    /// not a stand index.
    /// </summary>
    class StandInformations
    {
        public int NumberOfTheSelectedMaterial;
        public int BuyPrice;
        public int SellPrice;
        public RawMaterials Source;
    }

    public void ShowPanel(bool gesturedToReveal, bool showedByTutorial = false)
    {
        PanelManager panelManager = Singleton<PanelManager>.Instance;
        // The callbacks passed in order are the first draw, the close action and the refresh.
        panelManager.ShowPanel(gameObject, "Surowce", Background.Large, Panel.RawMaterials, gesturedToReveal, Direction.Left, DrawInformation, (UnityEngine.GameObject anyObject) => { CloseRawMaretialsPanel(); }, UpdateInformationInRawMaterialsContainers, null, null, false, false, showedByTutorial, gesturedToReveal);

        Singleton<Tutorial>.Instance.TryToHide(TutorialStep.BuildingOfStand2);

        StartCoroutine(Singleton<Tutorial>.Instance.TryToShowWithDelay(TutorialStep.RawMaterials));
    }
    void CloseRawMaretialsPanel(UnityEngine.GameObject anyObject = null)
    {
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.RawMaterials);
        ShowPanel(gesturedToReveal: false, showedByTutorial: false);
    }
    void DrawInformation(UnityEngine.GameObject raw_materials_panel)
    {
        StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.RawMaterials, raw_materials_panel.transform.Find("Scroll rect").GetComponent<ScrollRect>(), shouldSetScrollRectPosition: true, isVerticalScrolling: false));

        UpdateStorehouseCapacityAndSelectedAmount(raw_materials_panel);

        bool someStandWasMissing = false;

        // The first unbuilt stand shows its "Can't buy or sell" view, and every container after it
        // is destroyed. For example, with 4 stands where only 0 and 1 are built, container 2 shows
        // the blocked view and container 3 is removed.
        for (int i = 0; i < ProductionController.Instance.numberOfStands; i++)
        {
            // Containers are taken by child position, so their order must match the order of the
            // stands.
            UnityEngine.GameObject raw_material_container = raw_materials_panel.transform.Find("Scroll rect/Mask/Content").GetChild(i).gameObject;

            if (someStandWasMissing)
            {
                GameObject.Destroy(raw_material_container);
            }
            else
            {
                if (ProductionController.Instance.stands[i].WasBuilt())
                {
                    UnityEngine.GameObject material_in_stand_container = raw_material_container.transform.Find("Can buy or sell raw material").gameObject;

                    InformationInSellRawMaterialContainer(material_in_stand_container, i);
                }
                else
                {
                    raw_material_container.transform.Find("Can't buy or sell raw material").gameObject.SetActive(true);

                    someStandWasMissing = true;
                }
            }
        }
    }

    void InformationInSellRawMaterialContainer(GameObject stand, int indexOfStand)
    {
        StandInformations info = new StandInformations();
        info.NumberOfTheSelectedMaterial = indexOfStand;
        info.Source = this;

        stand.SetActive(true);

        // rawMaterials is indexed by the zero-based stand index, while the Storehouse calls below
        // take index + 1, so stand 0 maps to material 1.
        RawMaterial current_raw_material = Singleton<Storehouse>.Instance.rawMaterials[info.NumberOfTheSelectedMaterial];

        UnityEngine.GameObject amount_stand = stand.transform.Find("Amount").gameObject;
        amount_stand.GetComponent<Text>().text = DisplayedAmount.GetDisplayedAmount((long)current_raw_material.quantity);

        if (materialsWhichContainerMustBePulsing.Contains(info.NumberOfTheSelectedMaterial))
        {
            materialsWhichContainerMustBePulsing.Remove(info.NumberOfTheSelectedMaterial);

            StartCoroutine(Singleton<PanelManager>.Instance.StartPulseNotLoopAnimation(amount_stand.GetComponent<Animator>()));
        }

        // The buy price for the current batch amount, computed without discount, is captured in
        // info, and the buy listener charges this captured price. A change of amount therefore
        // needs a redraw, which the amount buttons trigger.
        info.BuyPrice = Singleton<Storehouse>.Instance.GetPriceForBuyingMaterials(info.NumberOfTheSelectedMaterial + 1, numberOfSelectedMaterial, calculateDiscount: false);
        stand.transform.Find("Information/Buying price").GetComponent<TextMeshProUGUI>().text = DisplayedAmount.GetDisplayedAmount((long)info.BuyPrice) + Sprites.moneySprite;

        Button buy_button = stand.transform.Find("Buttons/Buy").GetComponent<Button>();
        // Listeners are cleared first because refreshes reuse the same button; otherwise each
        // refresh would stack another purchase handler.
        buy_button.onClick.RemoveAllListeners();
        buy_button.onClick.AddListener(() =>
        {
            Singleton<Storehouse>.Instance.AddRawMaterialsToStand(info.NumberOfTheSelectedMaterial + 1, info.Source.numberOfSelectedMaterial, info.BuyPrice);

            info.Source.materialsWhichContainerMustBePulsing.Add(info.NumberOfTheSelectedMaterial);

            Singleton<PanelManager>.Instance.TryToRefreshInformationInPanel(Panel.RawMaterials);
        });

        // The PayButton is added once and reused. When capacity is too small for the batch, the
        // button is disabled and its PayButton destroyed.
        if (Singleton<Storehouse>.Instance.ThereIsEnoughCapacity(numberOfSelectedMaterial))
        {
            PayButton pay_button = buy_button.gameObject.GetComponent<PayButton>();

            if (pay_button == null)
            {
                pay_button = buy_button.gameObject.AddComponent<PayButton>();
            }

            pay_button.SetTypeAndPrice(PayButtonType.Money, info.BuyPrice);
        }
        else
        {
            buy_button.interactable = false;
            Destroy(buy_button.GetComponent<PayButton>());
        }

        info.SellPrice = Singleton<Storehouse>.Instance.GetPriceForSelingMaterials(info.NumberOfTheSelectedMaterial + 1, numberOfSelectedMaterial);
        stand.transform.Find("Information/Selling price").GetComponent<TextMeshProUGUI>().text = DisplayedAmount.GetDisplayedAmount((long)info.SellPrice) + Sprites.moneySprite;

        Button sell_button = stand.transform.Find("Buttons/Sell").GetComponent<Button>();
        sell_button.onClick.RemoveAllListeners();
        sell_button.onClick.AddListener(() =>
        {
            Player.AddMoney(info.SellPrice);

            Singleton<Storehouse>.Instance.SubstractRawMaterialsFromStand(info.NumberOfTheSelectedMaterial + 1, info.Source.numberOfSelectedMaterial);
        });
        // Selling needs at least the batch amount in stock. With a quantity of 5 and a batch of
        // 10, the button is disabled.
        sell_button.interactable = info.Source.numberOfSelectedMaterial <= current_raw_material.quantity;
    }

    void UpdateInformationInRawMaterialsContainers(UnityEngine.GameObject panel_raw_materials)
    {
        UpdateStorehouseCapacityAndSelectedAmount(panel_raw_materials);

        for (int i = 0; i < ProductionController.Instance.numberOfStands; i++)
        {
            if (ProductionController.Instance.stands[i].WasBuilt())
            {
                // A refresh finds each container by the name "Raw material container N", where N =
                // index + 1, unlike the first draw, which uses child position. Unbuilt stands are
                // skipped, so they keep the view from the first draw.
                UnityEngine.GameObject raw_material_container = panel_raw_materials.transform.Find("Scroll rect/Mask/Content").Find("Raw material container " + (i + 1).ToString()).gameObject;
                UnityEngine.GameObject material_in_stand_container = raw_material_container.transform.Find("Can buy or sell raw material").gameObject;

                InformationInSellRawMaterialContainer(material_in_stand_container, i);
            }
        }
    }

    void UpdateStorehouseCapacityAndSelectedAmount(UnityEngine.GameObject panel_raw_materials)
    {
        panel_raw_materials.transform.Find("Storehouse capacity").GetComponent<TextMeshProUGUI>().text = Singleton<Storehouse>.Instance.GetStorehouseCapacity();

        UnityEngine.GameObject selected_amount_button_container = panel_raw_materials.transform.Find("Choose the amount").gameObject;

        foreach (Transform child in selected_amount_button_container.transform)
        {
            Button button = child.GetComponent<Button>();

            if (button != null)
            {
                StandInformations info = new StandInformations();
                // Each amount button's GameObject name must be an integer string, because
                // Convert.ToInt32 throws FormatException otherwise. Children without a Button are
                // skipped.
                info.NumberOfTheSelectedMaterial = Convert.ToInt32(button.gameObject.name);
                info.Source = this;

                // The button whose amount equals the current selection is disabled to mark it;
                // with selection 10, only the button named "10" is disabled.
                button.interactable = (info.NumberOfTheSelectedMaterial != info.Source.numberOfSelectedMaterial);

                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() =>
                {
                    info.Source.numberOfSelectedMaterial = info.NumberOfTheSelectedMaterial;

                    // Refreshing the panel recalculates prices and rebinds the buy and sell
                    // listeners for the new amount.
                    Singleton<PanelManager>.Instance.TryToRefreshInformationInPanel(Panel.RawMaterials);
                });
            }
        }
    }
}
