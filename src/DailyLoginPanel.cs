/*
 * Drives the daily login reward panel. On start, and whenever Refresh runs, it updates the
 * DailyLogin reward table, then either refreshes the open panel or opens it if a reward can be
 * collected. Opening passes DailyLoginBuilder to PanelManager, which binds each reward slot, sets
 * up the collect button and starts a countdown coroutine. Closing goes through PanelManager and
 * then calls Show again with debug false.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using TMPro;

public class DailyLoginPanel : Singleton<DailyLoginPanel>
{
	public Animator menuPulseAnimator;

	private TextMeshProUGUI collectionTime;
	private Animator buttonAnimator;
	private Coroutine updateAppearanceCoroutine;
	
	/// <summary>
	/// Seconds between countdown text updates in UpdateAppearance.
	/// </summary>
	private float debugSecondsBetweenRefreshAppearance = 1f;
	private string animationPulsatingName = "Pulse";

	private void Start()
	{
		// A zero delay means the first check happens after a single yield rather than inside
		// Start.
		StartCoroutine(Refresh(0));
	}

	public void Show(bool debug, bool refreshPanel = false)
	{
		// The table is updated before the panel is shown so the builder reads current reward data.
		Singleton<DailyLogin>.Instance.UpdateDataInRewardsTable();
		Singleton<PanelManager>.Instance.ShowPanel
		(
																	gameObject,
																	"Codzienne logowanie",
																	Background.MediumNavyBlue,
																	Panel.DailyLogin,
																	debug,
																	Direction.Right,
																	DailyLoginBuilder,
																	DailyLoginCloseTouched,
																	null,
																	null,
																	null,
																	false,
																	true,
																	refreshPanel,
																	debug
		);
		StartOrStopMenuPulseAnimation(false);
	}

	private void DailyLoginBuilder(GameObject panel)
	{
		// Reward i is matched to the i-th child of "Rewards", so the child order must follow the
		// array order, and there must be at least as many children as rewards.
		DailyLoginReward[] dailyLoginSpots = Singleton<DailyLogin>.Instance.rewards;
		for (var i = 0; i < dailyLoginSpots.Length; i++)
		{
			dailyLoginSpots[i].frame = panel.transform.Find("Rewards").GetChild(i).Find("Frame").gameObject;
			dailyLoginSpots[i].tick = panel.transform.Find("Rewards").GetChild(i).Find("Collected").gameObject;
			if (dailyLoginSpots[i].IsRewardMoney())
			{
				// Only money rewards get their amount text set here; other rewards keep whatever
				// text the panel already has.
				panel.transform.Find("Rewards").GetChild(i).Find("Reward").GetComponent<Text>().text =
					DisplayedAmount.GetDisplayedAmount(dailyLoginSpots[i].Money());
			}
			dailyLoginSpots[i].UpdateAppearance();
		}

		collectionTime = panel.transform.Find("Time to collection").GetComponent<TextMeshProUGUI>();
		Button button = panel.transform.Find("Collect").GetComponent<Button>();
		var activate = Singleton<DailyLogin>.Instance.CanRewardBeCollected();
		button.interactable = activate;
		button.onClick.AddListener(Singleton<DailyLogin>.Instance.CollectReward);
		buttonAnimator = button.GetComponent<Animator>();
		StartOrStopCollectButtonPulseAnimation(activate);
		Singleton<DailyLogin>.Instance.UpdateNearestTimeAfterPlayerCanAcceptReward(true);
		// Stopping the previous loop keeps a single coroutine writing the countdown text.
		if (updateAppearanceCoroutine != null)
			StopCoroutine(updateAppearanceCoroutine);
		updateAppearanceCoroutine = StartCoroutine(UpdateAppearance());
	}

	private void DailyLoginCloseTouched(GameObject panel)
	{
		Singleton<PanelManager>.Instance.TryToClosePanel(Panel.DailyLogin);
		Show(false);
	}

	private System.Collections.IEnumerator UpdateAppearance()
	{
		// The loop stops once the text object compares equal to null, which includes a destroyed
		// Unity object.
		while (collectionTime != null)
		{
			// The time left is the next collection time minus the current UTC time. For example,
			// 90 seconds left passes 90f to the formatter, and a time already past gives a
			// negative value.
			collectionTime.text = 
				LocalizationManager.GetTextTranslation("Czas do odbioru:") 
				+ " " +  
				DisplayedLeftTime.WithoutSquareBracketsAndWithoutZeros
				(
					(float)
					(
						Singleton<DailyLogin>.Instance.nearestTimeWhenPlayerCanCollectReward 
						- 
						Player.DateTimeUtcNow()
					).TotalSeconds
				);
			yield return new WaitForSeconds(debugSecondsBetweenRefreshAppearance);
		}
	}

	private void StartOrStopCollectButtonPulseAnimation(bool start)
	{
		buttonAnimator.SetBool(animationPulsatingName, start);
	}

	private void StartOrStopMenuPulseAnimation(bool start)
	{
		menuPulseAnimator.SetBool(animationPulsatingName, start);
	}

	public System.Collections.IEnumerator Refresh(float debugForceRefreshIntervalInSeconds)
	{
		yield return new WaitForSeconds(debugForceRefreshIntervalInSeconds);

		Singleton<DailyLogin>.Instance.UpdateDataInRewardsTable();

		// A visible panel is only refreshed. A hidden one is opened only when a reward is ready,
		// with both debug and refreshPanel set to true.
		if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.DailyLogin))
			Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.DailyLogin);
		else if (Singleton<DailyLogin>.Instance.CanRewardBeCollected() && !Singleton<PanelManager>.Instance.IsPanelVisible(Panel.DailyLogin))
			Show(true, true);
	}
}
