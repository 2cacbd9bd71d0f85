/*
 * Drives a parking lot's on-screen look: it swaps in the graphics prefab that matches the lot's
 * level, shows the car count against capacity, and runs the upgrade UI. OnStartUpgrading hides the
 * normal graphics and starts a coroutine that builds a timer and refreshes it about once per
 * second. OnFinishUpgrading removes the timer and animation and restores the normal view. The skip
 * price and the pay button are written onto the shared Parking object, so Parking and this class
 * read the same values.
 */
using System;
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using AnalyticsEvents;

public class ParkingAppearance : MonoBehaviour
{
	public GameObject upgradeButton;
	public GameObject graphicsContainer;
	public Parking parking;
	public GameObject timer;
	public GameObject parkingIsFull;
	public TextMeshProUGUI numberOfCarsAndParkingCapacity;
	public ParkingProgressbar parkingProgressbar;
	public GameObject upgradingContainer;
	public GameObject carsContainer;
	[HideInInspector]
	public GameObject timerContainer;
	[HideInInspector]
	public int appearanceLevel;
	[HideInInspector]
	public bool updateAppearance = true;

	private float updateInterval = 1f;
	private Text timeLeftText;
	private TextMeshProUGUI skipButtonText;

	private void Start()
	{
		StartCoroutine(UpdateAppearanceInNextFrame());
	}

	/// <summary>
	/// Waits one frame before the first appearance update.
	/// </summary>
	private IEnumerator UpdateAppearanceInNextFrame()
	{
		yield return null;
		UpdateAppearance();
	}

	public void OnStartUpgrading()
	{
		StartCoroutine(UpdateUpgradingUI());
		numberOfCarsAndParkingCapacity.gameObject.SetActive(false);
		graphicsContainer.SetActive(false);
		carsContainer.SetActive(false);
		Instantiate(Resources.Load("Animations/Upgrading parking"), upgradingContainer.transform);

		// The progress bar is hidden only while a car is being sold, and OnFinishUpgrading shows
		// it again under the same check.
		if (Singleton<CarSeller>.Instance.isCurrentlySellingCar)
		{
			parkingProgressbar.gameObject.SetActive(false);
		}
	}

    public void OnFinishUpgrading()
    {
        Destroy(timerContainer); 
        UpdateParkingIsFullLabel(); 
        UpdateNumberOfCarsAndParkingCapacity();
        numberOfCarsAndParkingCapacity.gameObject.SetActive(true);
        graphicsContainer.SetActive(true);
        carsContainer.SetActive(true);
        UpdateAppearance();
        if (Singleton<CarSeller>.Instance.isCurrentlySellingCar)
        {
            parkingProgressbar.gameObject.SetActive(true);
        }

        // Removes the upgrade animation that OnStartUpgrading added as the container's child.
        if (upgradingContainer.transform.childCount > 0) 
            Destroy(upgradingContainer.transform.GetChild(0).gameObject);
    }

    public void UpdateParkingIsFullLabel()
    {
        parkingIsFull.SetActive(!parking.HasFreeParkingSpots());
    }

    public void UpdateNumberOfCarsAndParkingCapacity()
    {
        numberOfCarsAndParkingCapacity.text = parking.parkingCars.Count + "/" + parking.NumberOfParkingSpots();
    }

    public void UpdateUpgradingTimeLeft()
    { 
        float timeLeft = parking.upgradingTimeInSeconds - parking.upgradingTimePassed;
        // Stays null until InstantiateTimer finds the text, so an early call only computes the
        // value.
        if (timeLeftText != null) 
            timeLeftText.text = DisplayedLeftTime.WithoutSquareBrackets(timeLeft);
    }

	public void UpdateAppearance()
	{
		if (updateAppearance)
		{
			int newAppearanceLevel = GetParkingAppearanceLevel(parking.level + 1);
            if (appearanceLevel != newAppearanceLevel)
			{
				appearanceLevel = newAppearanceLevel;
                // An old prefab is destroyed only when exactly one child is present.
                if (graphicsContainer.transform.childCount == 1) 
                    Destroy(graphicsContainer.transform.GetChild(0).gameObject);
                Instantiate((GameObject)Resources.Load("Sprites/Parking/Containers/" + appearanceLevel.ToString()), graphicsContainer.transform);
            }
            upgradeButton.SetActive(true);
        }
	}

    /// <summary>
    /// Levels below 5 map to themselves, and later levels advance once every two levels. For
    /// example, level 8 gives 5 + 3/2 = 6 with integer division, and level 9 also gives 6.
    /// </summary>
    public int GetParkingAppearanceLevel(int level)
    {
        int firstLevels = 5;
        if (level < firstLevels)
        {
            return level;
        }
        return firstLevels + (level - firstLevels) / 2;
    }

	private IEnumerator UpdateUpgradingUI()
	{
		upgradeButton.SetActive(false);
		// Must run first, because the later text and price updates use the timer's text fields and
		// the pay button.
		InstantiateTimer();
		UpdateUpgradingTimeLeft();
		// The first tick comes after half an interval, and later ticks come every full interval
		// until the elapsed time reaches the total.
		yield return new WaitForSeconds(updateInterval / 2f);
		while (parking.upgradingTimePassed < parking.upgradingTimeInSeconds)
		{
			UpdateUpgradingTimeLeft();
			SetSkipCrystalsButtonText(parking.upgradingTimePassed / parking.upgradingTimeInSeconds);
			yield return new WaitForSeconds(updateInterval);
		}
	}

	private void InstantiateTimer()
	{
		timerContainer = (GameObject)Instantiate(Resources.Load("Build or upgrade timer"), timer.transform);
		TextMeshProUGUI inProgressText = timerContainer.transform.Find("Frame/In progress").GetComponent<TextMeshProUGUI>();
		// The argument is a localization key, not displayed text.
		inProgressText.text = LocalizationManager.GetTextTranslation("Trwa modernizacja:");
		timeLeftText = timerContainer.transform.Find("Frame/Time").GetComponent<Text>();
		Button skipButton = timerContainer.transform.Find("Skip currency button").GetComponent<Button>();
		skipButton.onClick.AddListener(OnSkipButtonClicked);
		skipButtonText = skipButton.transform.Find("Skip").GetComponent<TextMeshProUGUI>();
		parking.skipCrystalsMaxPrice = Singleton<UpgradeTimeAndPrice>.Instance.AmountOfCrystalsToSkipUpgradeOfParkingOrStorehouse(parking.level);
		parking.payButton = skipButton.gameObject.AddComponent<PayButton>();
		SetSkipCrystalsButtonText(0f);
		StartCoroutine(parking.payButton.UpdateSetInteractable(PayButtonType.Crystals, updateInterval));
		timerContainer.transform.Find("Reduce by 45% button").GetComponent<Button>().onClick.AddListener(OnReduceTimeButtonClicked);
	}

    private void SetSkipCrystalsButtonText(float progress)
    {
        // The price falls in step with progress and is kept between 1 and the max. For example,
        // with a max of 10 and progress 0.25, ceil(7.5) = 8. Near the end, the ceiling would reach
        // 0, but the clamp holds the price at 1.
        parking.payButton.price = Convert.ToUInt64(Mathf.Clamp(Mathf.CeilToInt((1f - progress) * parking.skipCrystalsMaxPrice), 1, parking.skipCrystalsMaxPrice));
        skipButtonText.text = LocalizationManager.GetTextTranslation("Pomiń") + " " + parking.payButton.price.ToString() + " " + Sprites.crystalsSprite;
    }

    private void OnSkipButtonClicked()
    {
        parking.SkipUpgradeTime();
    }

    private void OnReduceTimeButtonClicked()
    {
        // The reduction runs only through the callback after the ad is watched.
        Singleton<Ads>.Instance.ShowAd(OnAdWatched, true);
    }

    private void OnAdWatched()
    {
        parking.ReduceUpgradeTime();
        EventsManagerMethods.OnAdWasWatched("Budowanie/rozbudowa parkingu - skróć");
    }

    public void SetProgressbarValue(float value)
    {
        parkingProgressbar.SetValue(value);
    }

    public void HideProgressbar()
    {
        // The bar is reset to 0 before it is hidden, so it does not show a stale value when it
        // appears again.
        parkingProgressbar.SetValue(0f);
        parkingProgressbar.gameObject.SetActive(false);
    }

    public void ShowProgressbar()
    {
        parkingProgressbar.gameObject.SetActive(true);
    }
}
