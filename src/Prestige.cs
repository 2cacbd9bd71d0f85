using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TMPro;
using I2.Loc;
using System;

/// <summary>
/// Handles everything regarding prestige conditions panel, offer panel, process of the conditions fulfilment. Animations and window until prestige is triggered.
/// </summary>
public class Prestige : MonoBehaviour 
{
	private bool canShow = true;
	private ulong moneyRequired;

	void Start()
	{
		moneyRequired = GetMoneyRequired();
		EventManager.AddListener("moneyAmountChanged", UpdateSheikhAndPanels);
		UpdateSheikhAndPanels();
	}

	#region State panel

	public void ShowStatePanel(bool isSoundPlayed)
	{
		if(!canShow)
		{
			return;
		}

		moneyRequired = GetMoneyRequired();
		Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Prestiż", Background.MediumWithDollars, Panel.PrestigeState, isSoundPlayed,  Direction.Right, delegate (GameObject instantiatedPanel) {
			InformationInStatePanel(instantiatedPanel);
		}, delegate (GameObject panel) {
			Singleton<PanelManager>.Instance.TryToClosePanel(Panel.PrestigeState);
			ShowStatePanel(false);
		}, null, null, null, false, false, false, isSoundPlayed);
	}

	void InformationInStatePanel(GameObject instantiatedPanel)
	{
		instantiatedPanel.transform.Find("Current prestige").GetComponent<TextMeshProUGUI>().text = I2.Loc.LocalizationManager.GetTextTranslation("Aktualny prestiż:") + " " + Singleton<Player>.Instance.GetPrestige().ToString();

		instantiatedPanel.transform.Find("Current bonus").GetComponent<TextMeshProUGUI>().text = I2.Loc.LocalizationManager.GetTextTranslation("Bonus do sprzedaży aut:") + " " + Singleton<Player>.Instance.percentOfIncreasePriceOfCars.ToString("0") + "%";

		instantiatedPanel.transform.Find("Progress").GetComponent<Slider>().value = (float)Singleton<Player>.Instance.earnedMoneyCurrentPrestige / (float)moneyRequired;
		instantiatedPanel.transform.Find("Progress/Text").GetComponent<Text>().text = DisplayedAmount.GetDisplayedAmount(Singleton<Player>.Instance.earnedMoneyCurrentPrestige) + " / " + DisplayedAmount.GetDisplayedAmount(moneyRequired);

		Button offerButton = instantiatedPanel.transform.Find("Browse the offer").GetComponent<Button>();
		offerButton.gameObject.SetActive(CanSellFactory());
		offerButton.onClick.RemoveAllListeners();
		offerButton.onClick.AddListener(() => 
		{
			Singleton<PanelManager>.Instance.TryToClosePanel(Panel.PrestigeState);
			ShowOfferPanel(true);
		});
	}

	#endregion

	#region Offer panel
	public void ShowOfferPanel(bool isSoundPlayed)
	{
		if(!canShow || !Singleton<Sheikh>.Instance.IsVisible())
		{
			return;
		}
		
		Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Oferta prestiżu", Background.Large, Panel.PrestigeOffer, isSoundPlayed, Direction.Right, delegate (GameObject instantiatedPanel) {
			InformationInOfferPanel(instantiatedPanel);
		}, delegate (GameObject panel) {
			Singleton<PanelManager>.Instance.TryToClosePanel(Panel.PrestigeOffer);
			ShowOfferPanel(false);
		}, null, null, null, false, false, false, isSoundPlayed);
		Singleton<Sounds>.Instance.PlaySound(SoundName.PrestigeOffer);
	}
	
	void InformationInOfferPanel(GameObject instantiatedPanel)
	{
		instantiatedPanel.transform.Find("Offer").GetComponent<TextMeshProUGUI>().text = GetOfferText();

		Button sellButton = instantiatedPanel.transform.Find("Sell").GetComponent<Button>();
		sellButton.onClick.RemoveAllListeners();
		sellButton.onClick.AddListener(SellFactoryPrestigeButtonClicked);

		Button closeButton = instantiatedPanel.transform.Find("Think over the offer").GetComponent<Button>();
		closeButton.onClick.RemoveAllListeners();
		closeButton.onClick.AddListener(delegate 
		{ 
			Singleton<PanelManager>.Instance.TryToClosePanel(Panel.PrestigeOffer);
		});
	}
	#endregion

	#region Text for istructions
	string GetOfferText()
	{
		string text = "<size=40>" + I2.Loc.LocalizationManager.GetTextTranslation("Witaj!") + "</size>\n";
		text += "<align=\"left\">" + I2.Loc.LocalizationManager.GetTextTranslation("Chciałbym kupić twoją firmę. W zamian mogę zaoferować") + "</align>";
		text = text.Replace("/1/", DisplayedAmount.GetDisplayedAmount(GetMoneyReward()) + " " + Sprites.moneySprite);
		text = text.Replace("/2/", GetPercentOfIncreasePriceOfCars(Singleton<Player>.Instance.GetPrestige() + 1).ToString("0") + "%");
		text = text.Replace("/3/", DisplayedAmount.GetDisplayedAmount(GetCrystalsReward()) + " " + Sprites.crystalsSprite);
		return text;
	}
	#endregion

    #region Ability to prestige, getting benefits and chosing time to sell factory
    /// <summary>
    /// The only action that could be done after clicking offer button: to sell factory
    /// </summary>
    void SellFactoryPrestigeButtonClicked()
    {
		Singleton<PanelManager>.Instance.TryToClosePanel(Panel.PrestigeOffer);
		canShow = false;
		StartCoroutine(SellFactory());
		Singleton<Sounds>.Instance.PlaySound(SoundName.PrestigeAccepted);
	}

	/// <summary>
	/// Sells the factory, rain of money is played, information from player profile is reset, gained bonuses are added and the scene is reloaded.
	/// </summary>
	IEnumerator SellFactory()
	{
		Singleton<RainOfMoneyAnimation>.Instance.Play(8.75f);

		yield return new WaitForSeconds(9f);//factory sale effect animation - time in seconds inside coroutine

		Singleton<Player>.Instance.OnPrestigeAdded(GetMoneyReward(), Convert.ToInt64(GetCrystalsReward()), GetPercentOfIncreasePriceOfCars(Singleton<Player>.Instance.GetPrestige() + 1));
		Player.AddPrestige();
		Loading.showPanelInStartFunction = false;
		Singleton<Player>.Instance.Load();
		UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Gets the money reward.
	/// </summary>
	/// <returns>The money reward.</returns>
	ulong GetMoneyReward()
	{
		return Convert.ToUInt64(110000 +  Singleton<Player>.Instance.GetPrestige() * 100000 + Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.PrestigeMoney, false, false));
	}

	/// <summary>
	/// Gets the crystals reward.
	/// </summary>
	/// <returns>The crystals reward.</returns>
	ulong GetCrystalsReward()
	{
		return Convert.ToUInt64(50 + Singleton<Player>.Instance.GetPrestige() * 25);
	}

	/// <summary>
	/// Gets the percent of increase price of cars from PrestigeLEvel.
	/// </summary>
	/// <returns>The percent of increase price of cars.</returns>
	/// <param name="prestigeLevel">Prestige level.</param>
	float GetPercentOfIncreasePriceOfCars(int prestigeLevel)
	{
		if(prestigeLevel <= 0)
		{
			return 0;
		}
		else if(prestigeLevel == 1)
		{
			return 50;
		}
		else
		{
			return GetPercentOfIncreasePriceOfCars(prestigeLevel - 1) * 1.5f;
		}
	}
	#endregion

	#region Money

	/// <summary>
	/// Gets the money required to sell the factory.
	/// </summary>
	/// <returns>The money required to sell the factory.</returns>
	ulong GetMoneyRequired()
	{
		ulong money = 3500000ul;
		int prestige = Singleton<Player>.Instance.GetPrestige();
		return prestige == 0 ? money : Convert.ToUInt64((double)money * Math.Pow(2.5d, (double)prestige));
	}
	#endregion

	/// <summary>
	/// Checks or requirements were met to sell factory - sheikh walked away, state panel is refreshed and offer panel is refreshed as well.
	/// </summary>
	void UpdateSheikhAndPanels()
	{
		if(CanSellFactory() && !Singleton<Sheikh>.Instance.IsVisible())
		{
			Singleton<Sheikh>.Instance.Walk();
		}

		Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.PrestigeState);
		Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.PrestigeOffer);
	}

	/// <summary>
	/// Checks if requirements for factory prestige and spending are fulfilled.
	/// </summary>
	/// <returns><c>true</c>, if requirements for factory prestige and spending are fulfilled, <c>false</c> otherwise.</returns>
	bool CanSellFactory()
	{
		return Singleton<Player>.Instance.earnedMoneyCurrentPrestige >= moneyRequired;
	}
}
