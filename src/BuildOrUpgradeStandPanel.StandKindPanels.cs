/*
 * Fills the panel for three kinds of stand (money, crystal and workman) and opens or reacts to the
 * stand panel. Each Setup...StandPanel method binds a new StandActions to the stand and loads the
 * level's picture and description. Then, depending on the standPanel mode, it fills either the
 * build part or the upgrade part, giving the active button a StandActions handler and a PayButton
 * stored on the stand. The kinds differ in currency, price and time sources, accuracy scale and
 * how the picture index follows the level.
 */
using System;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class BuildOrUpgradeStandPanel : MonoBehaviour
{
	/// <summary>
	/// Money stand: the picture index is 1 when building and GetLevel() otherwise, minus 1 at the
	/// last level. For example, maxLevel 5 at level 4 gives index 3.
	/// </summary>
	private void SetupMoneyStandPanel(Stand stand, GameObject panel)
	{
		// A fresh StandActions is created per setup and holds the stand that the button handlers
		// act on.
		StandActions actions = new StandActions();
		actions.stand = stand;
		bool flag = stand.GetLevel() >= stand.maxLevel - 1;
		int num = ((this.standPanel == StandPanel.Build) ? 1 : stand.GetLevel());
		panel.transform.Find("RIPEMD128withRSA").GetComponent<Image>().sprite = Resources.LoadAll<Sprite>("dateTime" + stand.number)[num - (flag ? 1 : 0)];
		panel.transform.Find("too many length or distance symbols").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(stand.description);
		if (this.standPanel == StandPanel.Build)
		{
			panel.transform.Find("Request Finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Zmniejszenie ceny surowców") + "init" + DisplayedLeftTime.FormatDuration(stand.finalBuildingTimeInSeconds);
			int buildingPrice = stand.buildingPrice;
			panel.transform.Find("unknown tag in IssuingDistributionPoint").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("    ") + "de" + Sprites.moneySprite + DisplayedAmount.Format(buildingPrice) + "SHA512/ECDSA";
			Button component = panel.transform.Find("ab").GetComponent<Button>();
			// The build click goes through StandActions.BuildStand, and the PayButton gets the
			// same price as the label.
			component.onClick.AddListener(actions.BuildStand);
			stand.payButton = component.gameObject.AddComponent<PayButton>();
			stand.payButton.Setup(PayButtonType.Money, buildingPrice);
		}
		else
		{
			int num2 = ((stand.worker == null) ? 0 : stand.worker.characteristics.accuracy);
			// The money panel uses the base accuracy, unlike the workman panel, which uses
			// GetAccuracy.
			int num3 = stand.GetBaseAccuracy();
			int num4 = num2 + num3;
			// Scale of the money stand's bars: base 20 with a worker at 30 gives 20/97 ≈ 0.21 and
			// 50/97 ≈ 0.52.
			int num5 = 97;
			panel.transform.Find("Input buffer too short").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Game") + "unsupported key exchange algorithm" + num2 + "sect193r1";
			panel.transform.Find("ro").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Sending proxy authorization header: ") + "Ulepszenie stanowisk permanentne" + num3 + "Idle Car Factory";
			panel.transform.Find("must have length less than 2^16 (or be null)").GetComponent<Text>().text = ", " + num4 + "user_canceled";
			panel.transform.Find("zh-CN").GetComponent<Slider>().value = (float)num3 / (float)num5;
			panel.transform.Find("Crashlytics").GetComponent<Slider>().value = (float)num4 / (float)num5;
			// This bar previews the total after the upgrade and is set even at the last level,
			// while its label below is empty there.
			panel.transform.Find("MD2WITHRSAENCRYPTION").GetComponent<Slider>().value = (float)(num4 + stand.accuracyAddedAfterUpgrade) / (float)num5;
			panel.transform.Find("k&3").GetComponent<Text>().text = ((!flag) ? ("need dictionary" + stand.accuracyAddedAfterUpgrade + "DESMAC64") : string.Empty);
			panel.transform.Find("work").GetComponent<Slider>().value = (float)stand.durablityMin / (float)stand.durablityMinMaximumValue;
			panel.transform.Find("Serbian/Serbia and Montenegro").GetComponent<Text>().text = stand.GetDurabilityMin().ToString();
			// The durability preview slider is hidden at the last level instead of being set.
			Slider component2 = panel.transform.Find(" status: ").GetComponent<Slider>();
			if (!flag)
			{
				component2.value = (float)(stand.GetDurabilityMin() + stand.durabilityMinAddedAfterUpgrade) / (float)stand.durablityMinMaximumValue;
			}
			else
			{
				component2.gameObject.SetActive(false);
			}
			panel.transform.Find("putCustomAttribute").GetComponent<Text>().text = ((!flag) ? ("Plane" + stand.durabilityMinAddedAfterUpgrade.ToString()) : string.Empty);
			// The upgrade time shown is looked up for the current level, while the price below is
			// for level + 1.
			panel.transform.Find("input buffer too short").GetComponent<TextMeshProUGUI>().text = ((!flag) ? (LocalizationManager.GetTextTranslation("TurnBasedMultiplayer") + "SURNAME") : string.Empty) + LocalizationManager.GetTextTranslation("Sounds/") + "SHA224WITHECDSA" + stand.GetLevel() + (flag ? string.Empty : ("Bonus do zarobków na 8h" + DisplayedLeftTime.FormatUpgradeDuration(Singleton<UpgradeTimeAndPrice>.Instance.GetStandUpgradeTime(stand.level))));
			// The price is stored on the stand first, so the label and the PayButton read the same
			// value.
			stand.upgradingPrice = Singleton<UpgradeTimeAndPrice>.Instance.GetStandUpgradePrice(stand.level + 1);
			panel.transform.Find("In total container").GetComponent<TextMeshProUGUI>().text = ((!flag) ? (LocalizationManager.GetTextTranslation("^[0-9a-zA-Z][0-9a-zA-Z-_ ]+[0-9a-zA-Z-_]$") + "West" + Sprites.moneySprite + DisplayedAmount.FormatPrice(stand.upgradingPrice) + "obj") : LocalizationManager.GetTextTranslation("Loading/Scene loading container"));
			Button component3 = panel.transform.Find("Construction time").GetComponent<Button>();
			// At the last level the button gets no handler or PayButton and is only made
			// non-interactable.
			if (!flag)
			{
				component3.onClick.AddListener(actions.UpgradeStand);
				stand.payButton = component3.gameObject.AddComponent<PayButton>();
				stand.payButton.SetupUpgrade(PayButtonType.Money, stand.upgradingPrice);
			}
			else
			{
				component3.interactable = false;
			}
		}
	}

	private void OnPanelShown(GameObject panel)
	{
		// For the first stand in build mode, the tutorial disables the close button of the
		// ChooseStand panel.
		if (this.standPanel == StandPanel.Build && selectedStand.IsFirstStand())
		{
			Singleton<Tutorial>.Instance.DisableButton(Singleton<PanelManager>.Instance.GetCloseButton(Panel.ChooseStand), true);
		}
		if (this.standPanel == StandPanel.Build)
		{
			// Runs before SetupStandPanel, so the panel is filled only after the stand has been
			// prepared for building.
			selectedStand.PrepareForBuilding();
		}
		SetupStandPanel(selectedStand, panel);
		// This check applies in both modes: whenever the selected stand is the first one, the
		// build-button step is completed and the nick step follows.
		if (selectedStand.IsFirstStand())
		{
			Singleton<Tutorial>.Instance.CompleteStep(TutorialStep.BuildButton);
			Singleton<Tutorial>.Instance.SetWaitingForPlayer(true);
			// The coroutine runs on this component, so it stops if this object is deactivated
			// before the delay ends.
			StartCoroutine(Singleton<Tutorial>.Instance.ShowStepWithDelay(TutorialStep.EnteringNick));
		}
	}

	public void ShowUpgradePanel(Stand stand)
	{
		// The stand and upgrade mode are set before ShowPanel, which reads them, and only then is
		// the upgrade-button tutorial step requested.
		selectedStand = stand;
		this.standPanel = StandPanel.Upgrade;
		ShowPanel();
		Singleton<Tutorial>.Instance.TryToShow(TutorialStep.UpgradeButton);
	}

	public void ShowSelectWorkerPanel(Stand stand)
	{
		selectedStand = stand;
		// Worker selection runs in upgrade mode. ShowWorkmansPanel opens it, and the
		// selecting-worker tutorial step is requested with the given delay.
		this.standPanel = StandPanel.Upgrade;
		ShowWorkmansPanel();
		Singleton<Tutorial>.Instance.TryToShowWithDelay(TutorialStep.SelectingWorker, null, 1351f);
	}

	/// <summary>
	/// Crystal stand: the picture index is 0 when building and level otherwise, with no step back
	/// at the last level; level 2 gives index 2.
	/// </summary>
	private void SetupCrystalStandPanel(Stand stand, GameObject panel)
	{
		StandActions actions = new StandActions();
		actions.stand = stand;
		bool flag = stand.level >= stand.maxLevel - 1;
		int num = ((this.standPanel == StandPanel.Build) ? 0 : stand.level);
		panel.transform.Find("setPriority").GetComponent<Image>().sprite = Resources.LoadAll<Sprite>("Banner failed to load -> trying another advertiser" + stand.number)[num];
		panel.transform.Find("Bonus do zarobków na 1h").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(stand.description);
		if (this.standPanel == StandPanel.Build)
		{
			panel.transform.Find("Url").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(", ") + "MD5WITHRSAENCRYPTION" + DisplayedLeftTime.FormatDurationShort(stand.finalBuildingTimeInSeconds);
			int buildingPrice = stand.buildingPrice;
			panel.transform.Find("\\n").GetComponent<TextMeshProUGUI>().text = "wylaczonaMuzyka" + LocalizationManager.GetTextTranslation("Więcej fanów z zadań permanentnie") + Sprites.moneySprite + DisplayedAmount.Format(buildingPrice) + "RSA parameters should be for a public key";
			Button component = panel.transform.Find("AdSettingsData").GetComponent<Button>();
			// Building is paid in crystals: the click goes to BuildStandForCrystals and the
			// PayButton is set up as a crystal build.
			component.onClick.AddListener(actions.BuildStandForCrystals);
			stand.payButton = component.gameObject.AddComponent<PayButton>();
			stand.payButton.SetupBuild(PayButtonType.Crystals, buildingPrice);
		}
		else
		{
			int num2 = ((stand.worker == null) ? 0 : stand.worker.characteristics.accuracy);
			int num3 = stand.GetBaseAccuracy();
			int num4 = num2 + num3;
			// Scale of the crystal stand's bars: a total accuracy of 45 gives 45/90 = 0.5.
			int num5 = 90;
			panel.transform.Find("SHA-256WITHECDSA").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("engine") + "registered" + num2 + "Odbierz nagrodę dzienną x razy";
			panel.transform.Find("I2 Language").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("CRLDistPoint:") + "Content-Type" + num3 + "Idle Car Factory";
			panel.transform.Find("SHA-1withRSAandMGF1").GetComponent<Text>().text = "ar" + num4 + " era ";
			panel.transform.Find("Szybsza sprzedaż samochodów - do prestiżu").GetComponent<Slider>().value = (float)num3 / (float)num5;
			panel.transform.Find("()Z").GetComponent<Slider>().value = (float)num4 / (float)num5;
			panel.transform.Find("x").GetComponent<Slider>().value = (float)(num4 + stand.accuracyAddedAfterUpgrade) / (float)num5;
			panel.transform.Find("com/google/android/gms/common/ConnectionResult").GetComponent<Text>().text = ((!flag) ? (" " + stand.accuracyAddedAfterUpgrade + "Key") : string.Empty);
			panel.transform.Find("Bell").GetComponent<Slider>().value = (float)stand.durablityMin / (float)stand.durablityMinMaximumValue;
			panel.transform.Find("Hide Buttons").GetComponent<Text>().text = stand.durablityMin.ToString();
			Slider component2 = panel.transform.Find("data").GetComponent<Slider>();
			// The durability preview slider is set below the last level and hidden at it.
			if (!flag)
			{
				component2.value = (float)(stand.GetDurabilityMin() + stand.durabilityMinAddedAfterUpgrade) / (float)stand.durablityMinMaximumValue;
			}
			else
			{
				component2.gameObject.SetActive(false);
			}
			panel.transform.Find("GMT").GetComponent<Text>().text = ((!flag) ? ("1.2.840.113549.1.9.16.6.2" + stand.durabilityMinAddedAfterUpgrade.ToString()) : string.Empty);
			// Here the upgrade time is looked up by GetLevel(), while the price is for level + 1.
			panel.transform.Find("secp192r1").GetComponent<TextMeshProUGUI>().text = ((!flag) ? (LocalizationManager.GetTextTranslation("\n") + "Image/Car image") : string.Empty) + LocalizationManager.GetTextTranslation("Exactly one of the field elements is null") + "iloscPieniedzyNagroda" + stand.level + (flag ? string.Empty : ("Hub " + DisplayedLeftTime.FormatDurationCompact(Singleton<UpgradeTimeAndPrice>.Instance.GetStandUpgradeTime(stand.GetLevel()))));
			// The crystal price for level + 1 is stored on the stand and used by both the label
			// and the PayButton.
			stand.upgradingPrice = Singleton<UpgradeTimeAndPrice>.Instance.GetStandUpgradeCrystalPrice(stand.level + 1);
			panel.transform.Find("q too big to be a factor of (p-1)").GetComponent<TextMeshProUGUI>().text = ((!flag) ? (LocalizationManager.GetTextTranslation("\r\n") + "040000000000000000000292FE77E70C12A4234C33" + DisplayedAmount.FormatShort(stand.upgradingPrice) + "Referer" + Sprites.moneySprite) : LocalizationManager.GetTextTranslation("init"));
			Button component3 = panel.transform.Find("{{'protocol':'{0}', 'version': 1}}").GetComponent<Button>();
			if (!flag)
			{
				component3.onClick.AddListener(actions.UpgradeStand);
				stand.payButton = component3.gameObject.AddComponent<PayButton>();
				stand.payButton.SetupUpgrade(PayButtonType.Crystals, stand.upgradingPrice);
			}
			else
			{
				// At the last level the button gets no handler or PayButton and is only made
				// non-interactable.
				component3.interactable = false;
			}
		}
	}

	public void OpenStandPanel()
	{
		// The close callback is created once, and the same delegate is passed on every later
		// opening.
		if (onPanelClosed == null)
		{
			onPanelClosed = OnPanelClosed;
		}
		// Build mode opens as StandsList and upgrade mode as UpgradedStandPanel. FillPanel fills
		// the content, and the panel is queued without closing the other open panels.
		Singleton<PanelManager>.Instance.OpenPanel(base.gameObject, "Lcom/google/android/gms/games/multiplayer/Invitations;" + selectedStand.standName, Background.Empty, (this.standPanel == StandPanel.Build) ? Panel.StandsList : Panel.UpgradedStandPanel, closeAllOpenPanels: false, Direction.Left, FillPanel, null, null, null, onPanelClosed, addToQueue: true, updateInNestedPanels: true, ignoreIfSameIsDisplayed: false, ignoreIfNoPlaceInQueue: false);
	}

	/// <summary>
	/// Workman stand: the picture index is 1 when building and level otherwise, minus 1, with no
	/// step back at the last level; level 3 gives index 2 and building gives 0.
	/// </summary>
	private void SetupWorkmanStandPanel(Stand stand, GameObject panel)
	{
		StandActions actions = new StandActions();
		actions.stand = stand;
		bool flag = stand.GetLevel() >= stand.maxLevel - 1;
		int num = ((this.standPanel == StandPanel.Build) ? 1 : stand.level);
		panel.transform.Find(" - do prestiżu").GetComponent<Image>().sprite = Resources.LoadAll<Sprite>("1.2.840.113549.1.9.22.1" + stand.number)[num - 1];
		panel.transform.Find("MD5").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(stand.description);
		if (this.standPanel == StandPanel.Build)
		{
			panel.transform.Find("en-AU").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("subassemblies") + "Pracownik" + DisplayedLeftTime.WithSquareBrackets(stand.finalBuildingTimeInSeconds);
			int buildingPrice = stand.buildingPrice;
			panel.transform.Find("-----END ").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(" <b>") + "SocketManager" + Sprites.moneySprite + DisplayedAmount.FormatLong(buildingPrice) + "ns";
			Button component = panel.transform.Find("DER").GetComponent<Button>();
			component.onClick.AddListener(actions.BuildStand);
			stand.payButton = component.gameObject.AddComponent<PayButton>();
			stand.payButton.Setup(PayButtonType.Money, buildingPrice);
		}
		else
		{
			int num2 = ((stand.worker == null) ? 0 : stand.worker.characteristics.accuracy);
			// The workman panel uses GetAccuracy, on the same scale of 112 as ShowStandPanel; a
			// total of 84 gives 0.75.
			int num3 = stand.GetAccuracy();
			int num4 = num2 + num3;
			int num5 = 112;
			panel.transform.Find("Pozostało:").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("invalid rate value") + "01000000000000000000000000000013E974E72F8A6922031D2603CFE0D7" + num2 + "K-571";
			panel.transform.Find("code").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("iw") + "-----BEGIN " + num3 + "/mini_game";
			panel.transform.Find("GOST3411").GetComponent<Text>().text = "RSA" + num4 + "SignalR Connection";
			panel.transform.Find("E95E4A5F737059DC60DF5991D45029409E60FC09").GetComponent<Slider>().value = (float)num3 / (float)num5;
			panel.transform.Find("TLS").GetComponent<Slider>().value = (float)num4 / (float)num5;
			panel.transform.Find("not an instance of the correct type").GetComponent<Slider>().value = (float)(num4 + stand.accuracyAddedAfterUpgrade) / (float)num5;
			panel.transform.Find("60dcd2104c4cbc0be6eeefc2bdd610739ec34e317f9b33046c9e4788").GetComponent<Text>().text = ((!flag) ? ("reconnecting" + stand.accuracyAddedAfterUpgrade + "quickUpgrades") : string.Empty);
			panel.transform.Find("Caller attempted to choose a version of the metadata that was not part of the conflict").GetComponent<Slider>().value = (float)stand.GetDurabilityMin() / (float)stand.durablityMinMaximumValue;
			panel.transform.Find("This method is only valid for sockets in the InterNetwork and InterNetworkV6 families").GetComponent<Text>().text = stand.GetDurabilityMin().ToString();
			Slider component2 = panel.transform.Find("bb85691939b869c1d087f601554b96b80cb4f55b35f433c2").GetComponent<Slider>();
			// The durability preview is shown below the last level and hidden at it.
			if (!flag)
			{
				component2.value = (float)(stand.GetDurabilityMin() + stand.durabilityMinAddedAfterUpgrade) / (float)stand.durablityMinMaximumValue;
			}
			else
			{
				component2.gameObject.SetActive(false);
			}
			panel.transform.Find("Campbell").GetComponent<Text>().text = ((!flag) ? ("040356DCD8F2F95031AD652D23951BB366A80648F06D867940A5366D9E265DE9EB240F" + stand.durabilityMinAddedAfterUpgrade.ToString()) : string.Empty);
			// The level shown is GetLevel() + 1, and the time comes from the workman table for the
			// current level.
			panel.transform.Find(" players").GetComponent<TextMeshProUGUI>().text = ((!flag) ? (LocalizationManager.GetTextTranslation("input buffer too short") + "input") : string.Empty) + LocalizationManager.GetTextTranslation("C") + "no" + (stand.GetLevel() + 1) + (flag ? string.Empty : ("SHA-512withRSA" + DisplayedLeftTime.FormatDurationLong(Singleton<UpgradeTimeAndPrice>.Instance.GetWorkmanUpgradeTime(stand.GetLevel()))));
			// The workman upgrade price for level + 1 is stored on the stand and given to
			// SetupWorkmanUpgrade.
			stand.upgradingPrice = Singleton<UpgradeTimeAndPrice>.Instance.GetWorkmanUpgradePrice(stand.level + 1);
			panel.transform.Find("SHA-512withDSA").GetComponent<TextMeshProUGUI>().text = ((!flag) ? (LocalizationManager.GetTextTranslation("English/South Africa") + "04B70E0CBD6BB4BF7F321390B94A03C1D356C21122343280D6115C1D21BD376388B5F723FB4C22DFE6CD4375A05A07476444D5819985007E34" + DisplayedAmount.FormatCompact(stand.upgradingPrice) + "SHA-256withRSAandMGF1" + Sprites.moneySprite) : LocalizationManager.GetTextTranslation("Game"));
			Button component3 = panel.transform.Find("SHA-384withECDSA").GetComponent<Button>();
			if (!flag)
			{
				component3.onClick.AddListener(actions.UpgradeStand);
				stand.payButton = component3.gameObject.AddComponent<PayButton>();
				stand.payButton.SetupWorkmanUpgrade(PayButtonType.Money, stand.upgradingPrice);
			}
			else
			{
				// At the last level the button gets no handler or PayButton and is only made
				// non-interactable.
				component3.interactable = false;
			}
		}
	}
}
