/*
 * Runs the bonuses screen. On Start it either shows a once-per-second countdown for the active
 * earnings bonus or reveals a pulsing button for it. Show passes callbacks to PanelManager that
 * set up the scroll area and the crystals button and then fill every bonus container from the
 * shared Bonuses list. Each fill sets the texts, starts countdowns, plays a one-shot pulse for
 * indices queued through AddBonusToAnimate, and rebuilds the buy button's listeners. Purchases and
 * finished countdowns ask PanelManager to refresh the Bonuses panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BonusesPanel : Singleton<BonusesPanel>
{
	[SerializeField]
	private GameObject bonusToEarningsContainer;
	[SerializeField]
	private GameObject bonusToEarningsButton;
	/// <summary>
	/// Created in Start. Queued indices are removed once their container has been filled and
	/// pulsed.
	/// </summary>
	private List<int> bonusesNumberToAnimate;
	/// <summary>
	/// Seconds between countdown text updates, used by both countdown coroutines.
	/// </summary>
	private float timer = 1f;

	private void Start()
	{
		bonusToEarningsButton.gameObject.SetActive(false);
		if (ShouldShowBonusToEarningsTimeLeft())
		{
			StartCoroutine(UpdateBonusToEarningsTimeLeft());
		}
		else
		{
			ShowBonusToEarningsButton();
		}
		bonusesNumberToAnimate = new List<int>();
	}

	private void SendBuyBonusEvent(string bonusName)
	{
		AnalyticsEvents.EventsManagerMethods.OnBonusWasBought(bonusName);
	}

	private void ShowBonusToEarningsButton()
	{
		bonusToEarningsButton.SetActive(true);
		// Showing the button again must not stack a second endless tween on the same transform.
		if (!DOTween.IsTweening(bonusToEarningsButton.transform, false))
		{
			// A loop count of -1 repeats forever, scaling back and forth between the current scale
			// and 0.65.
			bonusToEarningsButton.transform.DOScale(new Vector3(0.65f, 0.65f), 1f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
		}
	}

	public void AddBonusToAnimate(int bonusNumber)
	{
		bonusesNumberToAnimate.Add(bonusNumber);
	}

	public void OnBonusToEarningsAdWasShown()
	{
		bonusToEarningsButton.gameObject.SetActive(false);
	}

	private void InformationInPanel(GameObject panel)
	{
		// Runs as the panel's setup callback. The same panel object supplies the scroll rect, the
		// crystals button and the bonus containers.
		StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.Bonuses, panel.transform.Find("Mask").GetComponent<ScrollRect>(), true, false));
		var button = panel.transform.Find("Buy crystals button").gameObject.GetComponent<Button>();
		button.onClick.AddListener(delegate
		{
			Singleton<BuyingCrystalsPanel>.Instance.Show();
		});

		UpdateInformationInBonusesContainers(panel);
	}

	public void Show(bool shouldClosePrevious)
	{
		Singleton<PanelManager>.Instance.ShowPanel(
			gameObject,
			"Bonusy",
			Background.Menu,
			Panel.Bonuses,
			true,
			Direction.Right,
			InformationInPanel,
			null,
			UpdateInformationInBonusesContainers,
			null,
			delegate { Singleton<Tutorial>.Instance.TryToHide(TutorialStep.Bonuses); },
			false,
			false,
			false,
			true);

		StartCoroutine(Singleton<Tutorial>.Instance.TryToShowWithDelay(TutorialStep.Bonuses));
	}

	private void UpdateInformationInBonusesContainers(GameObject panel)
	{
		List<Bonus> bonuses = Singleton<Bonuses>.Instance.bonuses;
		GameObject bonusesContent = panel.transform.Find("Mask/Content").gameObject;
		// List index i addresses child i of Mask/Content, so the container order must match the
		// list order.
		for (int i = 0; i < bonuses.Count; i++)
		{
			string bonusTitle = bonuses[i].title;
			// Bonuses whose title contains this text are skipped, and their containers keep
			// whatever they already show.
			if (bonusTitle.Contains("fanów")) continue;
			GameObject bonusContainer = bonusesContent.transform.GetChild(i).gameObject;
			bonusContainer.transform.Find("Title").GetComponent<TextMeshProUGUI>().text =
				LocalizationManager.GetTextTranslation(bonuses[i].title);
			TextMeshProUGUI description = bonusContainer.transform.Find("Description").GetComponent<TextMeshProUGUI>();
			description.text = LocalizationManager.GetTextTranslation(bonuses[i].description);
			if (bonuses[i].type == BonusType.Money)
			{
				// The money price is recomputed from GetIncome on every fill. The "/1/"
				// placeholder is then replaced with the formatted amount, followed by the money
				// sprite.
				bonuses[i].moneyPrice = Singleton<Bonuses>.Instance.GetIncome((int) bonuses[i].feature);
				description.text = description.text.Replace("/1/",
														DisplayedAmount.GetDisplayedAmount(bonuses[i].moneyPrice))
										+
										Sprites.moneySprite;
			}

			var pulseEffect = bonusContainer.transform.Find("State/Text").GetComponent<Text>();
			// A new countdown coroutine starts on every fill while time remains.
			if (bonuses[i].ShouldDisplayRemainingTime())
			{
				StartCoroutine(UpdateBonusTimeLeft(bonuses[i], pulseEffect));
			}
			else if (bonuses[i].ShouldDisplayDescriptionOfAddedImprovement())
			{
				pulseEffect.text = bonuses[i].GetDescriptionOfAddedImprovement();
			}

			// The index is removed before the pulse starts, so the animation plays only once per
			// queued request.
			if (bonusesNumberToAnimate.Contains(i))
			{
				bonusesNumberToAnimate.Remove(i);
				StartCoroutine(Singleton<PanelManager>.Instance.StartPulseNotLoopAnimation(pulseEffect.GetComponent<Animator>()));
			}

			GameObject button = bonusContainer.transform.Find("Buy").gameObject;
			var bonusPrice = bonuses[i].GetPrice();
			// A zero price marks an ad-paid bonus, so the button shows the ad sprite instead of a
			// crystal price.
			var bonusIsFree = bonusPrice == 0;
			TextMeshProUGUI buttonText = button.transform.Find("Text").GetComponent<TextMeshProUGUI>();
			buttonText.text = bonusIsFree ? Sprites.advertisementSprite : DisplayedAmount.GetDisplayedAmount(bonusPrice) + " "
							+																Sprites.crystalsSprite;
			if (bonuses[i].MaxLevel())
			{
				buttonText.text = LocalizationManager.GetTextTranslation("MAX");
			}

			var buttonComponent = button.GetComponent<Button>();
			// Listeners from the previous fill are cleared so that repeated refreshes don't stack
			// purchases. The click sound listener is added back right after.
			buttonComponent.onClick.RemoveAllListeners();
			button.GetComponent<ButtonSound>().AddButtonOnClickListener();
			// The title is copied into a local variable so the analytics closures report this
			// bonus.
			var name = bonuses[i].title;
			if (Singleton<Bonuses>.Instance.CanBuy(bonuses[i]))
			{
				if (bonusIsFree)
					buttonComponent.onClick.AddListener(delegate
					{
						Singleton<Ads>.Instance.ShowAd(delegate
						{
							// After the ad, the bonus applied is the first one in the list with a
							// zero price.
							Singleton<Bonuses>.Instance.GetUnityActionForBuyButton(bonuses.First(bonus => bonus.GetPrice() == 0)).Invoke();
							Singleton<PanelManager>.Instance.TryToRefreshInformationInPanel(Panel.Bonuses);
							SendBuyBonusEvent(name);
							AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Zakładka bonusy - Bonus do zarobków");
						}, false);
					});
				else
				{
					var payButton = button.GetComponent<PayButton>();
					if (payButton == null)
					{
						payButton = button.AddComponent<PayButton>();
					}
					// Listeners run in the order they are added: subtract crystals, apply the
					// bonus, refresh the panel, then send analytics.
					payButton.SetTypeAndPrice(PayButtonType.Crystals, bonusPrice);
					buttonComponent.onClick.AddListener(delegate
					{
						Player.SubtractCrystals(bonusPrice);
					});
					buttonComponent.onClick.AddListener(Singleton<Bonuses>.Instance.GetUnityActionForBuyButton(bonuses[i]));
					buttonComponent.onClick.AddListener(delegate
					{
						Singleton<PanelManager>.Instance.TryToRefreshInformationInPanel(Panel.Bonuses);
					});
					buttonComponent.onClick.AddListener(delegate
					{
						SendBuyBonusEvent(name);
					});
				}
			}
			else
			{
				// An unbuyable free bonus also loses its AdButton component.
				buttonComponent.interactable = false;
				if (bonusIsFree)
					Destroy(buttonComponent.GetComponent<AdButton>());
			}
		}
	}

	public IEnumerator UpdateBonusToEarningsTimeLeft()
	{
		TextMeshProUGUI timeText =
			bonusToEarningsContainer.transform.Find("Text").GetComponent<TextMeshProUGUI>();
		float bonusToEarningsTime;
		// The finish time is re-read on every pass. For example, 90 seconds remaining updates the
		// text about 90 times before the loop ends.
		while (Singleton<Bonuses>.Instance.BonusToEarningsIsOn())
		{
			bonusToEarningsTime = (float) (Singleton<Bonuses>.Instance.timeWhenBonusToEarningsWillFinish - DateTime.UtcNow).TotalSeconds;
			timeText.text = DisplayedLeftTime.WithoutSquareBracketsAndWithoutZeros(bonusToEarningsTime);
			yield return new WaitForSeconds(timer);
		}
		// Once the bonus is off, the text is cleared and the button comes back without starting
		// its scale tween.
		timeText.text = string.Empty;
		bonusToEarningsButton.SetActive(true);
	}

	public bool ShouldShowBonusToEarningsTimeLeft()
	{
		return Singleton<Bonuses>.Instance.BonusToEarningsIsOn();
	}

	private IEnumerator UpdateBonusTimeLeft(Bonus bonus, Text timeText)
	{
		// Starting at 1 guarantees the loop runs at least once. It stops when the text object is
		// destroyed or the time goes negative.
		float duration = 1;
		while (timeText != null && duration >= 0)
		{
			duration = (float) (bonus.endDate - DateTime.UtcNow).TotalSeconds;
			timeText.text = DisplayedLeftTime.WithoutSquareBracketsAndWithoutZeros(duration);
			// Below one second the loop checks every frame. With 2.5 s left it waits 1 s, then
			// another 1 s, then polls per frame from 0.5 s until the remaining time is negative.
			if (duration >= 1)
			{
				yield return new WaitForSeconds(timer);
			}
			else
			{
				yield return null;
			}
		}

		if (timeText != null)
		{
			timeText.text = string.Empty;
		}
		Singleton<PanelManager>.Instance.TryToRefreshInformationInPanel(Panel.Bonuses);
	}
}
