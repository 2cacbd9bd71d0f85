/*
 * Offers three quick purchases of raw materials for one stand: the exact shortfall, five times the
 * subassembly requirement, and three times that. Each refresh hides the panel once the stand is
 * supplied; otherwise it relabels each button, rebinds its click and prices it through the
 * Storehouse singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickButtons : MonoBehaviour
{
	public Button buttonLow;

	public Button buttonMedium;

	public Button buttonHigh;

	public Text buttonLowText;

	public Text buttonMediumText;

	public Text buttonHighText;

	public Stand stand;

	public void Hide()
	{
		base.gameObject.SetActive(value: false);
	}

	public void Show()
	{
		base.gameObject.SetActive(value: true);
		UpdateButtons(canUpdateWithCurrency: true);
	}

	public void UpdateButtons(bool canUpdateWithCurrency)
	{
		if (base.gameObject.activeInHierarchy)
		{
			int materialsOnStand = Singleton<Storehouse>.Instance.GetMaterialsOnStand(stand.number);
			// Shortfall: a requirement of 10 with 4 on the stand gives 6; zero or less hides the
			// panel.
			int num = stand.materialsRequiredToBuildSubassembly - materialsOnStand;
			if (num <= 0)
			{
				Hide();
				return;
			}
			int amount = stand.materialsRequiredToBuildSubassembly * 5;
			int amount2 = amount * 3;
			UpdateButton(num, buttonLow, buttonLowText, canUpdateWithCurrency);
			UpdateButton(amount, buttonMedium, buttonMediumText, canUpdateWithCurrency);
			UpdateButton(amount2, buttonHigh, buttonHighText, canUpdateWithCurrency);
		}
	}

	private void UpdateButton(int amount, Button button, Text buttonText, bool canUpdateWithCurrency)
	{
		buttonText.text = amount.ToString();
		// Clearing first keeps repeated refreshes from stacking purchase listeners on one button.
		button.onClick.RemoveAllListeners();
		if (Singleton<Storehouse>.Instance.ThereIsEnoughCapacity(amount))
		{
			int price = Singleton<Storehouse>.Instance.GetPriceForBuyingMaterials(stand.number, amount, false);
			if (canUpdateWithCurrency)
			{
				// The PayButton component is reused if present, or added on first use.
				PayButton payButton = button.gameObject.GetComponent<PayButton>();
				if (payButton == null)
				{
					payButton = button.gameObject.AddComponent<PayButton>();
				}
				payButton.SetTypeAndPrice(PayButtonType.Money, price);
			}
			button.onClick.AddListener(delegate
			{
				// Each click starts the Storehouse update of this static gate, then adds materials
				// at the price captured during the refresh.
				if (Storehouse.canAddMaterialsWithQuickButton)
				{
					Singleton<Storehouse>.Instance.StartUpdateCanAddMaterialsWitQuickButton();
					Singleton<Storehouse>.Instance.AddRawMaterialsToStand(stand.number, amount, price);
					Singleton<Tutorial>.Instance.TryToHide(TutorialStep.BuildingOfStand1);
				}
			});
		}
		else
		{
			button.interactable = false;
		}
	}
}
