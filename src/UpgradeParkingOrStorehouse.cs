using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UpgradeParkingOrStorehouse : MonoBehaviour
{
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

	public void ShowPanel()
	{
		PanelManager instance = Singleton<PanelManager>.Instance;
		GameObject parent = base.gameObject;
		string text = (this.upgradeBuildingType == UpgradeBuildingType.Parking) ? "Parking" : "Magazyn";
		int name = 4;
		Panel panel = (this.upgradeBuildingType == UpgradeBuildingType.Parking) ? Panel.UpgradeParking : Panel.UpgradeStorehouse;
		bool addCloseButton = true;
		Direction? allowedDirectionsToCenter = new Direction?(Direction.Left);
		UnityAction<GameObject> onShown = new UnityAction<GameObject>(this.OnPanelShown);
		instance.ShowPanel(parent, text, (Background)name, panel, addCloseButton, allowedDirectionsToCenter, onShown, null, null, null, delegate()
		{
			Singleton<Tutorial>.Instance.TryToHide(TutorialStep.UpgradeButton);
		}, false, false, false, true);
	}

	private void OnPanelShown(GameObject panel)
	{
		this.InformationInPanel(panel);
		Singleton<Tutorial>.Instance.TryToShow(TutorialStep.UpgradeButton, null, 0f);
	}

	private void InformationInPanel(GameObject panel)
	{
		if (this.upgradeBuildingType == UpgradeBuildingType.Parking)
		{
			bool flag = Singleton<Parking>.Instance.level >= Singleton<Parking>.Instance.maxLevel - 1;
			panel.transform.Find("Frame/Stand").GetComponent<Image>().sprite = Resources.LoadAll<Sprite>("Sprites/Parking/Thumbnails of parkings")[Singleton<Parking>.Instance.appearance.GetParkingAppearanceLevel(Singleton<Parking>.Instance.level + 2) - 2 - (flag ? 1 : 0)];
			panel.transform.Find("Content of description").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Są tu parkowane wszystkie wyprodukowane pojazdy, które zjechały z twojej linii produkcyjnej.");
			int num2 = (!flag) ? this.GetMaxCapacityInProgressbar(false) : Singleton<Parking>.Instance.parkingSpotsNumber;
			int num3 = (!flag) ? this.GetMaxCapacityInProgressbar(true) : 0;
			int num4 = Singleton<Parking>.Instance.parkingSpotsNumber - num3;
			int num5 = num2 - num3;
			panel.transform.Find("Progressbar").GetComponent<Slider>().value = (float)num4 / (float)num5;
			Slider component = panel.transform.Find("Handle").GetComponent<Slider>();
			if (!flag)
			{
				component.value = (float)(num4 + Singleton<Parking>.Instance.spotsAddedAfterEachUpgrade) / (float)num5;
			}
			else
			{
				component.gameObject.SetActive(false);
			}
			panel.transform.Find("Progressbar/Fill Area/Fill/Current parking capacity").GetComponent<Text>().text = Singleton<Parking>.Instance.parkingSpotsNumber.ToString();
			panel.transform.Find("Added parking capacity").GetComponent<Text>().text = ((!flag) ? ("+" + Singleton<Parking>.Instance.spotsAddedAfterEachUpgrade.ToString()) : string.Empty);
			TMP_Text component2 = panel.transform.Find("Upgrade time").GetComponent<TextMeshProUGUI>();
			component2.text = ((!flag) ? (LocalizationManager.GetTextTranslation("Czas modernizacji") + " ") : string.Empty) + LocalizationManager.GetTextTranslation("poziom") + " " + (Singleton<Parking>.Instance.level + 1).ToString() + ((!flag) ? (": " + DisplayedLeftTime.WithSquareBrackets(Singleton<UpgradeTimeAndPrice>.Instance.GetParkingAndStorehouseUpgradeTime(Singleton<Parking>.Instance.level + 1, UpgradeBuildingType.Parking))) : string.Empty);
			Singleton<Parking>.Instance.upgradingPrice = Singleton<UpgradeTimeAndPrice>.Instance.GetParkingAndStorehouseUpgradePrice(Singleton<Parking>.Instance.level + 1);
			TMP_Text component3 = panel.transform.Find("Upgrade button/Pay").GetComponent<TextMeshProUGUI>();
			string text2;
			if (!flag)
			{
				text2 = LocalizationManager.GetTextTranslation("Ulepsz") + " " + DisplayedAmount.GetDisplayedAmount(Singleton<Parking>.Instance.upgradingPrice) + " " + Sprites.moneySprite;
			}
			else
			{
				text2 = LocalizationManager.GetTermTranslation("MAX", true, 0, true, false, null, null);
			}
			component3.text = text2;
			Button component4 = panel.transform.Find("Upgrade button").GetComponent<Button>();
			if (!flag)
			{
				component4.onClick.AddListener(delegate()
				{
					Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradeParking);
					Singleton<Parking>.Instance.StartUpgrading();
				});
				PayButton payButton = component4.gameObject.AddComponent<PayButton>();
				payButton.SetTypeAndPrice(PayButtonType.Money, Singleton<Parking>.Instance.upgradingPrice);
			}
			else
			{
				component4.interactable = false;
			}
			return;
		}
		bool flag2 = Singleton<Storehouse>.Instance.level >= Singleton<Storehouse>.Instance.maxLevel - 1;
		panel.transform.Find("Frame/Stand").GetComponent<Image>().sprite = Singleton<Storehouse>.Instance.appearance.GetStorehouseSprite(Singleton<Storehouse>.Instance.level + 1 - (flag2 ? 1 : 0));
		panel.transform.Find("Content of description").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Składowane są tu wszystkie surowce, które będą potrzebne do produkcji podzespołów pojazdu.");
		int num6 = (!flag2) ? this.GetMaxCapacityInProgressbar(false) : Singleton<Storehouse>.Instance.capacity;
		int num7 = (!flag2) ? this.GetMaxCapacityInProgressbar(true) : 0;
		int num8 = Singleton<Storehouse>.Instance.capacity - num7;
		int num9 = num6 - num7;
		panel.transform.Find("Progressbar").GetComponent<Slider>().value = (float)num8 / (float)num9;
		int addedCapacity = Singleton<Storehouse>.Instance.GetAddedCapacity(Singleton<Storehouse>.Instance.level);
		Slider component5 = panel.transform.Find("Handle").GetComponent<Slider>();
		if (!flag2)
		{
			component5.value = (float)(num8 + addedCapacity) / (float)num9;
		}
		else
		{
			component5.gameObject.SetActive(false);
		}
		panel.transform.Find("Progressbar/Fill Area/Fill/Current storehouse capacity").GetComponent<Text>().text = Singleton<Storehouse>.Instance.GetCapacity().ToString();
		panel.transform.Find("Added storehouse capacity").GetComponent<Text>().text = ((!flag2) ? ("+" + addedCapacity.ToString()) : string.Empty);
		TMP_Text component6 = panel.transform.Find("Upgrade time").GetComponent<TextMeshProUGUI>();
		component6.text = ((!flag2) ? (LocalizationManager.GetTextTranslation("Czas modernizacji") + " ") : string.Empty) + LocalizationManager.GetTextTranslation("poziom") + " " + (Singleton<Storehouse>.Instance.level + 1).ToString() + ((!flag2) ? (": " + DisplayedLeftTime.WithSquareBrackets(Singleton<UpgradeTimeAndPrice>.Instance.GetParkingAndStorehouseUpgradeTime(Singleton<Storehouse>.Instance.level + 1, UpgradeBuildingType.Storehouse))) : string.Empty);
		Singleton<Storehouse>.Instance.upgradingPrice = Singleton<UpgradeTimeAndPrice>.Instance.GetParkingAndStorehouseUpgradePrice(Singleton<Storehouse>.Instance.level + 1);
		TMP_Text component7 = panel.transform.Find("Upgrade button/Pay").GetComponent<TextMeshProUGUI>();
		string text4;
		if (!flag2)
		{
			text4 = LocalizationManager.GetTextTranslation("Ulepsz") + " " + DisplayedAmount.GetDisplayedAmount(Singleton<Storehouse>.Instance.upgradingPrice) + " " + Sprites.moneySprite;
		}
		else
		{
			text4 = LocalizationManager.GetTextTranslation("MAX");
		}
		component7.text = text4;
		Button component8 = panel.transform.Find("Upgrade button").GetComponent<Button>();
		if (!flag2)
		{
			component8.onClick.AddListener(delegate()
			{
				Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradeStorehouse);
				Singleton<Storehouse>.Instance.StartUpgrading();
			});
			PayButton payButton2 = component8.gameObject.AddComponent<PayButton>();
			payButton2.SetTypeAndPrice(PayButtonType.Money, Singleton<Storehouse>.Instance.upgradingPrice);
		}
		else
		{
			component8.interactable = false;
		}
	}

	private int GetMaxCapacityInProgressbar(bool previousLevel)
	{
		int num = 0;
		if (this.upgradeBuildingType == UpgradeBuildingType.Storehouse)
		{
			while (Singleton<Storehouse>.Instance.capacity >= Singleton<Storehouse>.Instance.maxCapacitiesOnEraChange[num])
			{
				num++;
			}
			return Singleton<Storehouse>.Instance.maxCapacitiesOnEraChange[num - (previousLevel ? 1 : 0)];
		}
		while (Singleton<Parking>.Instance.parkingSpotsNumber >= Singleton<Parking>.Instance.maxCapacitiesOnEraChange[num])
		{
			num++;
		}
		return Singleton<Parking>.Instance.maxCapacitiesOnEraChange[num - (previousLevel ? 1 : 0)];
	}

	public UpgradeParkingOrStorehouse()
	{
	}

	private UpgradeBuildingType upgradeBuildingType;
}
