/*
 * Drives how a storehouse looks and its upgrade UI. OnStartUpgrading hides the building sprite,
 * plays an upgrade animation and starts a coroutine that builds a timer panel and refreshes the
 * remaining time and skip price about once a second. OnFinishUpgrading removes the panel and
 * animation and redraws the building. UpdateAppearance picks the sprite for the current level and
 * moves it to a level-based anchor. Skip price and pay button are written back onto the shared
 * storehouse object.
 */
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StorehouseAppearance : MonoBehaviour
{
    public Storehouse storehouse;
    public GameObject upgradeButton;
    public SpriteRenderer graphicsContainer;
    public GameObject upgradingContainer;
    public GameObject timer;
    public StandAndStorehouseProgressbar storehouseProgressbar;
    public List<GameObject> positions;
    [HideInInspector]
    public GameObject timerContainer;
    private Text timeLeftText;
    private TextMeshProUGUI skipNowPriceText;
    /// <summary>
    /// Seconds between timer refreshes, also passed to the pay button's interactable check.
    /// </summary>
    private float interactableCheckDelay = 1f;

    public void OnStartUpgrading()
    {
        // The coroutine runs up to its first yield right away, so the timer panel and text
        // references exist before this method returns.
        StartCoroutine(UpdateUpgradingUI());
        graphicsContainer.gameObject.SetActive(false);

        Instantiate(Resources.Load("Animations/Upgrading storehouse"), upgradingContainer.transform);
    }

    public void OnFinishUpgrading()
    {
        Destroy(timerContainer);
        graphicsContainer.gameObject.SetActive(true);
        UpdateAppearance();
        upgradeButton.SetActive(true);
        // Only the first child is removed, which is the animation instantiated by
        // OnStartUpgrading.
        if (upgradingContainer.transform.childCount > 0)
        {
            Destroy(upgradingContainer.transform.GetChild(0).gameObject);
        }
    }

    public void CreateNewSubassemblyStarted()
    {
        upgradeButton.SetActive(false);
        storehouseProgressbar.gameObject.SetActive(true);
    }

    public void CreateNewSubassemblyFinished()
    {
        storehouseProgressbar.SetValue(0f);
        storehouseProgressbar.gameObject.SetActive(false);
        upgradeButton.SetActive(true);
    }


    IEnumerator UpdateUpgradingUI()
    {
        upgradeButton.SetActive(false);

        InstantiateTimer();
        UpdateUpgradingTimeLeft();

        // Half a delay first, so the first loop refresh falls between the pay button's
        // interactable checks.
        yield return new WaitForSeconds(interactableCheckDelay / 2f);

        // Ends once passed time reaches the total; it does not call OnFinishUpgrading itself.
        while (storehouse.upgradingTimePassed < storehouse.upgradingTimeInSeconds)
        {
            UpdateUpgradingTimeLeft();
            SetSkipCrystalsButtonText(storehouse.upgradingTimePassed / storehouse.upgradingTimeInSeconds);

            yield return new WaitForSeconds(interactableCheckDelay);
        }
    }


    public void UpdateUpgradingTimeLeft()
    {
        float upgradingTimeLeft = storehouse.upgradingTimeInSeconds - storehouse.upgradingTimePassed;

        // timeLeftText is set only by InstantiateTimer, so this is a no-op before an upgrade timer
        // exists.
        if (timeLeftText != null)
        {
            timeLeftText.text = DisplayedLeftTime.WithoutSquareBrackets(upgradingTimeLeft);
        }
    }


    public void UpdateAppearance()
    {
        graphicsContainer.sprite = GetStorehouseSprite(storehouse.level);
        SetPosition();
    }


    void InstantiateTimer()
    {
        timerContainer = Instantiate(Resources.Load("Build or upgrade timer"), timer.transform) as GameObject;
        TextMeshProUGUI buildingNewSubassemblyText = timerContainer.transform.Find("Frame/In progress").GetComponent<TextMeshProUGUI>();
        buildingNewSubassemblyText.text = LocalizationManager.GetTextTranslation("Trwa modernizacja:");
        timeLeftText = timerContainer.transform.Find("Frame/Time").GetComponent<Text>();
        Button skipButton = timerContainer.transform.Find("Skip currency button").GetComponent<Button>();
        skipButton.onClick.AddListener(() => { storehouse.SkipUpgradeTime(); });
        skipNowPriceText = skipButton.transform.Find("Skip").GetComponent<TextMeshProUGUI>();

        // The full skip price is computed once here; SetSkipCrystalsButtonText scales it down as
        // time passes.
        storehouse.skipCrystalsMaxPrice = Singleton<UpgradeTimeAndPrice>.Instance.AmountOfCrystalsToSkipUpgradeOfParkingOrStorehouse(storehouse.level + 2);
        // Must be set before SetSkipCrystalsButtonText, which writes this button's price.
        storehouse.payButton = skipButton.gameObject.AddComponent<PayButton>();
        SetSkipCrystalsButtonText(0);
        StartCoroutine(storehouse.payButton.UpdateSetInteractable(PayButtonType.Crystals, interactableCheckDelay));

        Button releaseReduceButton = timerContainer.transform.Find("Reduce by 45% button").GetComponent<Button>();
        // The time reduction and analytics event run only in the ad's callback.
        releaseReduceButton.onClick.AddListener(() => Singleton<Ads>.Instance.ShowAd(() =>
        {
            storehouse.ReduceUpgradeTime();
            AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Budowanie/rozbudowa magazynu - skróć");
        }, true));
    }


    void SetSkipCrystalsButtonText(float timeProgress)
    {
        // Price shrinks linearly with progress, rounded up and never below 1. Example: progress
        // 0.25 with a max of 8 gives ceil(0.75 * 8) = 6.
        storehouse.payButton.price = Convert.ToUInt64(Mathf.Clamp(Mathf.CeilToInt((1.0f - timeProgress) * storehouse.skipCrystalsMaxPrice), 1, storehouse.skipCrystalsMaxPrice));

        skipNowPriceText.text = LocalizationManager.GetTextTranslation("Pomiń") + " " + storehouse.payButton.price.ToString() + " " + Sprites.crystalsSprite;
    }


    public Sprite GetStorehouseSprite(int level)
    {
        // Levels map onto four sprite sheets of 21, 15 and 12 sprites, with the rest in the
        // fourth. Example: level 25 is not below 21 but below 36, so it uses sheet 2, index 4.
        // Level 50 uses sheet 4, index 2.
        int levelRange_1 = 21;
        int levelRange_2 = 15;
        int levelRange_3 = 12;

        int indexInSprites;
        int spritesCollectionNumber;

        if (level < levelRange_1)
        {
            indexInSprites = level;
            spritesCollectionNumber = 1;
        }

        else if (level < levelRange_1 + levelRange_2)
        {
            indexInSprites = level - levelRange_1;
            spritesCollectionNumber = 2;
        }

        else if (level < levelRange_1 + levelRange_2 + levelRange_3)
        {
            indexInSprites = level - levelRange_1 - levelRange_2;
            spritesCollectionNumber = 3;
        }

        else
        {
            indexInSprites = level - levelRange_1 - levelRange_2 - levelRange_3;
            spritesCollectionNumber = 4;
        }

        // The index must be within the loaded sheet; levels past what sheet 4 holds would overrun
        // it.
        return Resources.LoadAll<Sprite>("Sprites/Storehouse/Storehouse " + spritesCollectionNumber.ToString())[indexInSprites];
    }

    void SetPosition()
    {
        // Position names must parse as integers. The first entry in list order whose number is at
        // least the level wins. If none match, the sprite keeps its current position.
        foreach (GameObject position in positions)
        {
            if (storehouse.level <= Convert.ToInt32(position.name))
            {
                graphicsContainer.gameObject.transform.position = position.transform.position;
                break;
            }
        }
    }
}
