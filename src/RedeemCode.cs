/*
 * Runs a one-time promo code panel. ShowPanel opens it through PanelManager, then finds its child
 * widgets by name and wires their listeners. Confirm compares the typed text with the constant
 * code exactly, case included. A match grants the crystals, swaps the visible widgets, marks the
 * code data collected and saves it. Start must have run first, since it fetches that data.
 */
using System;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RedeemCode : Singleton<RedeemCode>
{
	[SerializeField] private TextMeshProUGUI enterCodeText;
	[SerializeField] private InputField codeInputField;
	[SerializeField] private Button confirmButton;
	[SerializeField] private TextMeshProUGUI receivedCrystalsText;
	private bool wrongCodeEntered;

	// Number of crystals for a promotional code
	private const int CrystalsForCode = 1000;

	// Promo code
	private const string PromoCode = "PGA2018";

	// Promotional code data
	private RedeemCodeData redeemCodeData;

	private void Start()
	{
		// Caches the player's code data; OnCodeIsCorrect changes this same object and then passes
		// it to SaveRedeemCode.
		redeemCodeData = Singleton<Player>.Instance.redeemCodeData;
	}

	private void OnCodeIsCorrect()
	{
		Player.AddCrystals (CrystalsForCode, AnalyticsEvents.SourceOfCrystalEarnings.RedeemCode);
		enterCodeText.gameObject.SetActive (false);
		receivedCrystalsText.gameObject.SetActive (true);
		// The translated text's "/1/" marker becomes a line break followed by the amount formatted
		// with spaces.
		receivedCrystalsText.text = LocalizationManager.GetTextTranslation("Otrzymałeś /1/ kryształów").Replace("/1/", "\n" + DisplayedAmount.GetDisplayedAmountWithSpaces(CrystalsForCode));
		codeInputField.gameObject.SetActive (false);
		confirmButton.gameObject.SetActive (false);
		Singleton<Sounds>.Instance.PlaySound (SoundName.CongratulationsAndAchievement);
		redeemCodeData.rewardWasCollected = true;
		Singleton<Player>.Instance.SaveRedeemCode (redeemCodeData);
		Singleton<BuyingCrystalsPanel>.Instance.OnCodeRewardCannotBeCollected ();
	}

	public void ShowPanel()
	{
		Singleton<PanelManager>.Instance.ShowPanel(base.gameObject, string.Empty, Background.SmallRectangular, Panel.RedeemCode, false, null, delegate (GameObject panel)
		{
			enterCodeText = panel.transform.Find("Enter code").GetComponent<TextMeshProUGUI>();
			codeInputField = panel.transform.Find("InputField").GetComponent<InputField>();
			codeInputField.onEndEdit.AddListener(delegate (string a)
			{
				// Once any wrong code has been entered, finishing an edit clears the error
				// message.
				if (wrongCodeEntered)
				{
					enterCodeText.text = string.Empty;
				}
			});
			confirmButton = panel.transform.Find("Confirm").GetComponent<Button>();
			confirmButton.onClick.AddListener(delegate ()
			{
				// Any mismatch, including an empty field or different letter case, takes the error
				// branch.
				if (codeInputField.text.Equals(PromoCode))
				{
					OnCodeIsCorrect();
				}
				else
				{
					wrongCodeEntered = true;
					enterCodeText.text = LocalizationManager.GetTextTranslation("Kod jest nieprawidłowy") + ".";
					enterCodeText.color = Color.red;
				}
			});
			receivedCrystalsText = panel.transform.Find("You have received crystals").GetComponent<TextMeshProUGUI>();
		}, null, null, null, null, false, false, false, true);
	}

	public bool CanRewardBeCollected()
	{
		return false;
	}
}
