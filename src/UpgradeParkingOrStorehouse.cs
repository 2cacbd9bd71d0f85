/*
 * Builds and fills one shared upgrade panel for either the parking lot or the storehouse, picked
 * by the upgradeBuildingType field. The two public entry points set that field and then call
 * ShowPanel, which asks PanelManager to open the panel with OnPanelShown as its callback.
 * OnPanelShown fills the panel through InformationInPanel and then tries to show the
 * upgrade-button tutorial step. InformationInPanel reads the building singleton's level, capacity
 * and price data, draws a progress bar scaled by GetMaxCapacityInProgressbar, and sets up the
 * upgrade button, which is disabled at max level.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UpgradeParkingOrStorehouse : MonoBehaviour
{
	/// <summary>
	/// Sets the building type before ShowPanel, because the shown callback and the capacity lookup
	/// both branch on this field when they run.
	/// </summary>
	public void ShowUpgradeParkingPanel()
	{
		this.upgradeBuildingType = UpgradeBuildingType.Parking;
		this.ShowPanel();
	}

	public void ShowUpgradeStorehousePanel()
	{
		this.upgradeBuildingType = UpgradeBuildingType.Storehouse;
		this.ShowPanel();
	}

	/// <summary>
	/// Calling ShowPanel directly reuses whatever building type was set last. The title key and the
	/// Panel enum value both follow that type, and the delegate passed near the end of the argument
	/// list hides the UpgradeButton tutorial step.
	/// </summary>
	public void ShowPanel()
	{
		Singleton<PanelManager>.Instance.ShowPanel(base.gameObject, (this.upgradeBuildingType == UpgradeBuildingType.Parking) ? "Parking" : "Magazyn", Background.LargeWithLines, (this.upgradeBuildingType == UpgradeBuildingType.Parking) ? Panel.UpgradeParking : Panel.UpgradeStorehouse, true, Direction.Left, this.OnPanelShown, null, null, null, delegate()
		{
			Singleton<Tutorial>.Instance.TryToHide(TutorialStep.UpgradeButton);
		}, false, false, false, true);
	}

	private void OnPanelShown(GameObject panel)
	{
		this.InformationInPanel(panel);
		Singleton<Tutorial>.Instance.TryToShow(TutorialStep.UpgradeButton, null, 0f);
	}

	/// <summary>
	/// Fills every labelled child of the panel. The parking branch returns early, so the code after
	/// it handles only the storehouse.
	/// </summary>
	private void InformationInPanel(GameObject panel)
	{
		if (this.upgradeBuildingType == UpgradeBuildingType.Parking)
		{
			// Max level is reached once level is at least maxLevel - 1, so level looks zero-based;
			// the level shown to the player below is level + 1.
			bool isParkingAtMaxLevel = Singleton<Parking>.Instance.level >= Singleton<Parking>.Instance.maxLevel - 1;
			// Loads the parking thumbnail sheet from Resources and indexes it with the appearance
			// level for level + 2, minus 2. At max level the index drops by one more so it stays
			// on the last thumbnail.
			panel.transform.Find("Frame/Stand").GetComponent<Image>().sprite = Resources.LoadAll<Sprite>("Sprites/Parking/Thumbnails of parkings")[Singleton<Parking>.Instance.appearance.GetParkingAppearanceLevel(Singleton<Parking>.Instance.level + 2) - 2 - (isParkingAtMaxLevel ? 1 : 0)];
			panel.transform.Find("Content of description").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Są tu parkowane wszystkie wyprodukowane pojazdy, które zjechały z twojej linii produkcyjnej.");
			// Below max level, the bar spans from the previous era threshold to the current one.
			// At max level it spans from 0 to the current spot count, so the bar fills completely.
			int maxSpots = (!isParkingAtMaxLevel) ? this.GetMaxCapacityInProgressbar(false) : Singleton<Parking>.Instance.parkingSpotsNumber;
			int previousMaxSpots = (!isParkingAtMaxLevel) ? this.GetMaxCapacityInProgressbar(true) : 0;
			int spotsAbovePreviousMax = Singleton<Parking>.Instance.parkingSpotsNumber - previousMaxSpots;
			int spotsRange = maxSpots - previousMaxSpots;
			// Example with thresholds {100, 250} and 120 spots: (120 - 100) / (250 - 100) gives
			// about 0.13.
			panel.transform.Find("Progressbar").GetComponent<Slider>().value = (float)spotsAbovePreviousMax / (float)spotsRange;
			Slider parkingHandle = panel.transform.Find("Handle").GetComponent<Slider>();
			if (!isParkingAtMaxLevel)
			{
				// The handle marks where the bar would stand after one upgrade. Continuing the
				// example with 30 added spots, it sits at 50 / 150, about 0.33.
				parkingHandle.value = (float)(spotsAbovePreviousMax + Singleton<Parking>.Instance.spotsAddedAfterEachUpgrade) / (float)spotsRange;
			}
			else
			{
				parkingHandle.gameObject.SetActive(false);
			}
			panel.transform.Find("Progressbar/Fill Area/Fill/Current parking capacity").GetComponent<Text>().text = Singleton<Parking>.Instance.parkingSpotsNumber.ToString();
			panel.transform.Find("Added parking capacity").GetComponent<Text>().text = ((!isParkingAtMaxLevel) ? ("+" + Singleton<Parking>.Instance.spotsAddedAfterEachUpgrade.ToString()) : string.Empty);
			TMP_Text parkingUpgradeTimeText = panel.transform.Find("Upgrade time").GetComponent<TextMeshProUGUI>();
			// Below max level this reads as the upgrade-time label, then "level N: [time]", with
			// the time for level + 1. At max level only the level part is shown.
			parkingUpgradeTimeText.text = ((!isParkingAtMaxLevel) ? (LocalizationManager.GetTextTranslation("Czas modernizacji") + " ") : string.Empty) + LocalizationManager.GetTextTranslation("poziom") + " " + (Singleton<Parking>.Instance.level + 1).ToString() + ((!isParkingAtMaxLevel) ? (": " + DisplayedLeftTime.WithSquareBrackets(Singleton<UpgradeTimeAndPrice>.Instance.GetParkingAndStorehouseUpgradeTime(Singleton<Parking>.Instance.level + 1, UpgradeBuildingType.Parking))) : string.Empty);
			// The price for the next level is written back to the parking singleton and also
			// handed to the PayButton below.
			Singleton<Parking>.Instance.upgradingPrice = Singleton<UpgradeTimeAndPrice>.Instance.GetParkingAndStorehouseUpgradePrice(Singleton<Parking>.Instance.level + 1);
			TMP_Text parkingPayText = panel.transform.Find("Upgrade button/Pay").GetComponent<TextMeshProUGUI>();
			string parkingPayLabel;
			if (!isParkingAtMaxLevel)
			{
				parkingPayLabel = LocalizationManager.GetTextTranslation("Ulepsz") + " " + DisplayedAmount.GetDisplayedAmount(Singleton<Parking>.Instance.upgradingPrice) + " " + Sprites.moneySprite;
			}
			else
			{
				parkingPayLabel = LocalizationManager.GetTermTranslation("MAX", true, 0, true, false, null, null);
			}
			parkingPayText.text = parkingPayLabel;
			Button parkingUpgradeButton = panel.transform.Find("Upgrade button").GetComponent<Button>();
			if (!isParkingAtMaxLevel)
			{
				// Each click closes the parking upgrade panel before starting the upgrade.
				parkingUpgradeButton.onClick.AddListener(delegate()
				{
					Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradeParking);
					Singleton<Parking>.Instance.StartUpgrading();
				});
				PayButton payButton = parkingUpgradeButton.gameObject.AddComponent<PayButton>();
				payButton.SetTypeAndPrice(PayButtonType.Money, Singleton<Parking>.Instance.upgradingPrice);
			}
			else
			{
				// At max level no listener or PayButton is added, and the button only shows the
				// MAX label.
				parkingUpgradeButton.interactable = false;
			}
			return;
		}
		bool isStorehouseAtMaxLevel = Singleton<Storehouse>.Instance.level >= Singleton<Storehouse>.Instance.maxLevel - 1;
		// Shows the storehouse sprite for the next level. At max level it shows the sprite for the
		// current level instead.
		panel.transform.Find("Frame/Stand").GetComponent<Image>().sprite = Singleton<Storehouse>.Instance.appearance.GetStorehouseSprite(Singleton<Storehouse>.Instance.level + 1 - (isStorehouseAtMaxLevel ? 1 : 0));
		panel.transform.Find("Content of description").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Składowane są tu wszystkie surowce, które będą potrzebne do produkcji podzespołów pojazdu.");
		int maxCapacity = (!isStorehouseAtMaxLevel) ? this.GetMaxCapacityInProgressbar(false) : Singleton<Storehouse>.Instance.capacity;
		int previousMaxCapacity = (!isStorehouseAtMaxLevel) ? this.GetMaxCapacityInProgressbar(true) : 0;
		int capacityAbovePreviousMax = Singleton<Storehouse>.Instance.capacity - previousMaxCapacity;
		int capacityRange = maxCapacity - previousMaxCapacity;
		panel.transform.Find("Progressbar").GetComponent<Slider>().value = (float)capacityAbovePreviousMax / (float)capacityRange;
		// The storehouse's added capacity comes from GetAddedCapacity for the current level, while
		// parking uses a fixed spotsAddedAfterEachUpgrade.
		int addedCapacity = Singleton<Storehouse>.Instance.GetAddedCapacity(Singleton<Storehouse>.Instance.level);
		Slider storehouseHandle = panel.transform.Find("Handle").GetComponent<Slider>();
		if (!isStorehouseAtMaxLevel)
		{
			storehouseHandle.value = (float)(capacityAbovePreviousMax + addedCapacity) / (float)capacityRange;
		}
		else
		{
			storehouseHandle.gameObject.SetActive(false);
		}
		// The capacity label uses GetCapacity(), while the bar fractions above use the capacity
		// field.
		panel.transform.Find("Progressbar/Fill Area/Fill/Current storehouse capacity").GetComponent<Text>().text = Singleton<Storehouse>.Instance.GetCapacity().ToString();
		panel.transform.Find("Added storehouse capacity").GetComponent<Text>().text = ((!isStorehouseAtMaxLevel) ? ("+" + addedCapacity.ToString()) : string.Empty);
		TMP_Text storehouseUpgradeTimeText = panel.transform.Find("Upgrade time").GetComponent<TextMeshProUGUI>();
		storehouseUpgradeTimeText.text = ((!isStorehouseAtMaxLevel) ? (LocalizationManager.GetTextTranslation("Czas modernizacji") + " ") : string.Empty) + LocalizationManager.GetTextTranslation("poziom") + " " + (Singleton<Storehouse>.Instance.level + 1).ToString() + ((!isStorehouseAtMaxLevel) ? (": " + DisplayedLeftTime.WithSquareBrackets(Singleton<UpgradeTimeAndPrice>.Instance.GetParkingAndStorehouseUpgradeTime(Singleton<Storehouse>.Instance.level + 1, UpgradeBuildingType.Storehouse))) : string.Empty);
		Singleton<Storehouse>.Instance.upgradingPrice = Singleton<UpgradeTimeAndPrice>.Instance.GetParkingAndStorehouseUpgradePrice(Singleton<Storehouse>.Instance.level + 1);
		TMP_Text storehousePayText = panel.transform.Find("Upgrade button/Pay").GetComponent<TextMeshProUGUI>();
		string storehousePayLabel;
		if (!isStorehouseAtMaxLevel)
		{
			storehousePayLabel = LocalizationManager.GetTextTranslation("Ulepsz") + " " + DisplayedAmount.GetDisplayedAmount(Singleton<Storehouse>.Instance.upgradingPrice) + " " + Sprites.moneySprite;
		}
		else
		{
			storehousePayLabel = LocalizationManager.GetTextTranslation("MAX");
		}
		storehousePayText.text = storehousePayLabel;
		Button storehouseUpgradeButton = panel.transform.Find("Upgrade button").GetComponent<Button>();
		if (!isStorehouseAtMaxLevel)
		{
			// Closes the storehouse upgrade panel, then starts the storehouse upgrade.
			storehouseUpgradeButton.onClick.AddListener(delegate()
			{
				Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradeStorehouse);
				Singleton<Storehouse>.Instance.StartUpgrading();
			});
			PayButton payButton = storehouseUpgradeButton.gameObject.AddComponent<PayButton>();
			payButton.SetTypeAndPrice(PayButtonType.Money, Singleton<Storehouse>.Instance.upgradingPrice);
		}
		else
		{
			storehouseUpgradeButton.interactable = false;
		}
	}

	/// <summary>
	/// Walks the era threshold array of the selected building until it finds the first entry
	/// greater than the current amount. It returns that entry, or the entry one step earlier when
	/// previousLevel is true. With thresholds {100, 250, 500} and an amount of 120, the index stops
	/// at 1, so it returns 250, or 100 for the previous level. An amount equal to a threshold moves
	/// on to the next entry.
	/// </summary>
	private int GetMaxCapacityInProgressbar(bool previousLevel)
	{
		int eraIndex = 0;
		if (this.upgradeBuildingType == UpgradeBuildingType.Storehouse)
		{
			while (Singleton<Storehouse>.Instance.capacity >= Singleton<Storehouse>.Instance.maxCapacitiesOnEraChange[eraIndex])
			{
				eraIndex++;
			}
			return Singleton<Storehouse>.Instance.maxCapacitiesOnEraChange[eraIndex - (previousLevel ? 1 : 0)];
		}
		while (Singleton<Parking>.Instance.parkingSpotsNumber >= Singleton<Parking>.Instance.maxCapacitiesOnEraChange[eraIndex])
		{
			eraIndex++;
		}
		return Singleton<Parking>.Instance.maxCapacitiesOnEraChange[eraIndex - (previousLevel ? 1 : 0)];
	}

	public UpgradeParkingOrStorehouse()
	{
	}

	/// <summary>
	/// Chooses whether the panel, its callbacks and GetMaxCapacityInProgressbar work with Parking
	/// or Storehouse data.
	/// </summary>
	private UpgradeBuildingType upgradeBuildingType;
}
