/*
 * Drives a stand's on-screen look from the state of its Stand component. It shows or hides the
 * buttons, graphics, lamp animation, repair button and quick buttons for each StandState. While
 * the stand is building or upgrading, it spawns a timer and a phased construction animation from
 * Resources. It refreshes the remaining time, the crystal skip price and the animation phase once
 * per secondsPerFrame. Start draws the state at once, then repeats it a frame later with quick
 * buttons refreshed and the level sprite loaded.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TMPro;
using AnalyticsEvents;
using I2.Loc;
using System.Collections.Generic;

[RequireComponent(typeof(Animator))]
public class StandAppearance : MonoBehaviour
{
    public SpriteRenderer buildingAppearance;

    public GameObject createStandButton;

    public GameObject upgradeButton;
    public GameObject workButton;

    public GameObject timer;

    public GameObject graphics;

    public GameObject repairButton;

    public StandAndStorehouseProgressbar progressbar;

    public Stand stand;

    public GameObject buildingAndUpgradingContainer;

    public QuickButtons quickButtons;

    public GameObject lamp;

    public List<GameObject> lampPositions;

    public WorkerAnimation workerAnimation;

    Text timerTime;

    [HideInInspector] public GameObject timerContainer;

    [HideInInspector] public GameObject buildingAndUpgradingAnimationContainer;

    /// <summary>
    /// Set only by InstantiateBuildingAndUpgradingAnimation; the UI coroutines wait until it is
    /// non-null before driving the phase.
    /// </summary>
    Animator buildingAndUpgradingAnimationAnimator;

    Animator animator;

    /// <summary>
    /// Interval between timer, price and phase refreshes; the coroutines first wait half of it, and
    /// the pay button polls its interactable state with it.
    /// </summary>
    float secondsPerFrame = 1f;

    TextMeshProUGUI timerSkipCrystalsButtonText;

    /// <summary>
    /// The skip price falls linearly with progress and is rounded up, then clamped to
    /// 1..skipCrystalsMaxPrice, so a nearly finished job still costs one crystal. Example: progress
    /// 0.25 and max 8 give ceil(0.75 * 8) = 6. Requires stand.payButton and
    /// timerSkipCrystalsButtonText, which InstantiateTimer sets.
    /// </summary>
    private void SetSkipCrystalsButtonText(float progress)
    {
        stand.payButton.price = Convert.ToUInt64(Mathf.Clamp(Mathf.CeilToInt((1f - progress) * stand.skipCrystalsMaxPrice), 1, stand.skipCrystalsMaxPrice));
        timerSkipCrystalsButtonText.text = LocalizationManager.GetTextTranslation("Pomiń") +
            " " + stand.payButton.price.ToString() + " " + Sprites.crystalsSprite;
    }

    public void InstantiateBuildingAndUpgradingAnimation()
    {
        // Destroys any previous instance so repeated calls leave only one animation under the
        // container.
        if (buildingAndUpgradingAnimationContainer != null)
            Destroy(buildingAndUpgradingAnimationContainer);
        buildingAndUpgradingAnimationContainer =
            Instantiate(Resources.Load("Animations/Building and upgrading stand animator"),
            buildingAndUpgradingContainer.transform) as GameObject;
        buildingAndUpgradingAnimationAnimator = buildingAndUpgradingAnimationContainer.
            GetComponent<Animator>();
    }

    /// <summary>
    /// Splits the total time into three equal parts and sends a 1-based phase to the animator.
    /// Example: 50 of 90 seconds gives floor(50 / 30) + 1 = 2. The UI loops call it only while
    /// current &lt; total, so it stays within 1..3 for positive times.
    /// </summary>
    public void UpdateBuildingAndUpgradingAnimation(float currentProgress, float totalProgress)
    {
        int pipesDivision = 3;
        int step = Mathf.FloorToInt(currentProgress / (totalProgress / pipesDivision)) + 1;
        buildingAndUpgradingAnimationAnimator.SetInteger("phase", step);
    }

    public void HideProgressbar()
    {
        progressbar.NormalSprites();
        progressbar.SetValue(0f);
        progressbar.gameObject.SetActive(false);
    }

    public void UpdateQuickButtons()
    {
        if (stand.state == StandState.NoMaterials)
            ShowQuickButtons();
        else
            HideQuickButtons();
    }

    void UpdateLamp()
    {
        // The lamp is visible only once the stand is operating, not while it is hidden, available,
        // building or upgrading.
        lamp.SetActive(!(stand.state == StandState.Available || stand.state == StandState.Hidden || stand.state == StandState.Building || stand.state == StandState.Upgrading));
        string greenPulse = "green pulse";
        string greenPulseFollowedByGreenYellowFlash = "green yellow flash";
        string redPulse = "red pulse";
        string redFlash = "red flash";
        // All four flags are cleared first so at most one lamp animation is active afterwards.
        animator.SetBool(greenPulse, false);
        animator.SetBool(greenPulseFollowedByGreenYellowFlash, false);
        animator.SetBool(redPulse, false);
        animator.SetBool(redFlash, false);

        // Order matters: Ready or Production always pulse green even if maintenance is due soon,
        // and the maintenance warning takes priority over the NoMaterials red pulse.
        if (stand.state == StandState.Production || stand.state == StandState.Ready)
            animator.SetBool(greenPulse, true);

        else if (stand.state == StandState.Broken)
            animator.SetBool(redFlash, true);

        else if (stand.StandWillSoonRequireMaintenance())
            animator.SetBool(greenPulseFollowedByGreenYellowFlash, true);

        else if (stand.state == StandState.NoMaterials)
            animator.SetBool(redPulse, true);
    }

    public IEnumerator UpdateBuildingUI()
    {
        InstantiateTimer();
        UpdateBuildingTimeLeft();

        yield return new WaitForSeconds(secondsPerFrame / 2f);

        // The animation object comes from VisualizeState, so the loop waits rather than sending a
        // phase to a null animator.
        while (buildingAndUpgradingAnimationAnimator == null)
        {
            yield return null;
        }

        while (stand.buildingTimePassed < stand.finalBuildingTimeInSeconds)
        {
            // A destroyed timer (for example through DestroyTimerContainer) ends this coroutine
            // early.
            if (timerContainer == null)
            {
                yield break;
            }
            UpdateBuildingTimeLeft();
            SetSkipCrystalsButtonText(stand.buildingTimePassed / stand.finalBuildingTimeInSeconds);
            UpdateBuildingAndUpgradingAnimation(stand.buildingTimePassed, stand.finalBuildingTimeInSeconds);
            yield return new WaitForSeconds(secondsPerFrame);
        }
    }

    public void UpdateBuildingTimeLeft()
    {
        float timeLeftInSeconds = stand.finalBuildingTimeInSeconds - stand.buildingTimePassed;
        if (timerTime != null)
            timerTime.text = DisplayedLeftTime.WithoutSquareBrackets(timeLeftInSeconds);
    }

    void SkipUpgradeTime()
    {
        stand.SkipUpgradeTime();
    }

    void ReduceBuildingTime()
    {
        Ads.Instance.ShowAd(() =>
        {
            stand.ReduceUpgradeTime();
            EventsManagerMethods.OnAdWasWatched("Budowanie/rozbudowa stanowiska - skróć");
        }, true);
    }

    /// <summary>
    /// Builds the timer UI under `timer` and finds its children by fixed paths, so renaming them in
    /// the prefab breaks these lookups.
    /// </summary>
    void InstantiateTimer()
    {
        timerContainer =
            Instantiate(Resources.Load("Build or upgrade timer"),
            timer.transform) as GameObject;

        TextMeshProUGUI info = timerContainer.transform.Find("Frame/In progress").GetComponent<TextMeshProUGUI>();

        if (stand.buildingInProgress == true)
        {
            info.text = LocalizationManager.GetTextTranslation("Trwa budowa:");
        }
        else if (stand.upgradingInProgress == true)
        {
            info.text = LocalizationManager.GetTextTranslation("Trwa modernizacja:");
        }

        timerTime = timerContainer.transform.Find("Frame/Time").GetComponent<Text>();

        Button skipCurrencyButton = timerContainer.transform.Find("Skip currency button").GetComponent<Button>();
        skipCurrencyButton.onClick.AddListener(SkipUpgradeTime);

        timerSkipCrystalsButtonText = skipCurrencyButton.transform.Find("Skip").GetComponent<TextMeshProUGUI>();
        // Building always caps the skip at 3 crystals; upgrading uses the price for the next
        // level. The cap must be set before SetSkipCrystalsButtonText reads it.
        stand.skipCrystalsMaxPrice = stand.buildingInProgress ? 3 : UpgradeTimeAndPrice.Instance.AmountOfCrystalsToSkipUpgradeOfStand(stand.level + 1);
        // A new PayButton is added to each freshly spawned timer, and the stand keeps it for price
        // updates.
        stand.payButton = skipCurrencyButton.gameObject.AddComponent<PayButton>();
        SetSkipCrystalsButtonText(0f);
        StartCoroutine(stand.payButton.UpdateSetInteractable(PayButtonType.Crystals, secondsPerFrame));

        Button eraseAdButtonB = timerContainer.transform.Find("Reduce by 45% button").GetComponent<Button>();
        eraseAdButtonB.onClick.AddListener(ReduceBuildingTime);
    }



    public IEnumerator UpdateUpgradingUI()
    {
        InstantiateTimer();
        UpdateUpgradingTimeLeft();
        yield return new WaitForSeconds(secondsPerFrame / 2f);

        while (buildingAndUpgradingAnimationAnimator == null)
        {
            yield return null;
        }

        // Same flow as UpdateBuildingUI, but it reads the upgrade timing fields.
        while (stand.upgradingTimePassed < stand.upgradingTimeInSeconds)
        {
            if (timerContainer == null)
            {
                yield break;
            }
            UpdateUpgradingTimeLeft();
            SetSkipCrystalsButtonText(stand.upgradingTimePassed / stand.upgradingTimeInSeconds);
            UpdateBuildingAndUpgradingAnimation(stand.upgradingTimePassed, stand.upgradingTimeInSeconds);
            yield return new WaitForSeconds(secondsPerFrame);
        }
    }

    public void UpdateUpgradingTimeLeft()
    {
        float timeLeftInSeconds = stand.upgradingTimeInSeconds - stand.upgradingTimePassed;
        if (timerTime != null)
            timerTime.text = DisplayedLeftTime.WithoutSquareBrackets(timeLeftInSeconds);
    }

    public IEnumerator DestroyTimerContainer()
    {
        if (timerContainer == null)
        {
            yield return null;
        }
        Destroy(timerContainer);
    }

    void ReadyProductionOrNoMaterialsState()
    {
        createStandButton.SetActive(false);
        upgradeButton.SetActive(true);
        workButton.SetActive(true);
        graphics.SetActive(true);
    }

    public void SetRepairButtonActive()
    {
        // The repair button appears before the stand breaks, while maintenance will soon be
        // required. The repair tutorial is attempted only when ProductionController allows
        // tutorials.
        bool willBecomeBroken = stand.StandWillSoonRequireMaintenance();
        repairButton.SetActive(willBecomeBroken);
        if (willBecomeBroken == true && ProductionController.Instance.canShowTutorial)
        {
            Tutorial.Instance.TryToShow(TutorialStep.RepairOfStand, null, 0f);
        }
    }

    void SetLampPosition()
    {
        int division = 5;
        // Every five levels the lamp moves to the next anchor. Example: level 3 gives 4 / 5 = 0,
        // and level 4 gives 5 / 5 = 1. lampPositions needs an entry for the highest index reached.
        lamp.transform.position = lampPositions[(stand.level + 1) / division].transform.position;
    }

    /// <summary>
    /// Raises the flag for 0.1 s so the animator sees a short pulse and the flag is cleared again.
    /// </summary>
    public IEnumerator PlayPerfectSubassemblyAnimation()
    {
        string param = "perfect subassembly";
        animator.SetBool(param, true);
        yield return new WaitForSeconds(0.1f);
        animator.SetBool(param, false);
    }

    public void ShowProgressbar()
    {
        progressbar.gameObject.SetActive(true);
    }

    public void HideQuickButtons()
    {
        quickButtons.Hide();
    }

    public void ShowQuickButtons()
    {
        quickButtons.Show();
    }

    public void UpdateAppearance()
    {
        // Sprites are loaded from the sheet named after the stand number and indexed by level; no
        // sprite change is made at maxLevel or above.
        if (stand.level < stand.maxLevel)
        {
            buildingAppearance.sprite = Resources.LoadAll<Sprite>("Sprites/Stands/stand " +
            stand.number.ToString())[stand.level];
        }

        SetLampPosition();
    }

    void Start()
    {
        animator = GetComponent<Animator>();
        StartCoroutine(VisualizeStateAndUpdateAppearanceInNextFrame());
    }

    /// <summary>
    /// Hidden, Building and Upgrading hide the same objects, and the last two also respawn the
    /// construction animation. Ready, Production and NoMaterials share one layout. States not
    /// listed, such as Broken, keep the current objects but still update the lamp, quick buttons
    /// and repair button.
    /// </summary>
    public void VisualizeState(bool refreshQuickButtons = true)
    {
        switch (stand.state)
        {
            case StandState.Hidden:
                HiddenOrBuildingState();
                break;
            case StandState.Available:
                createStandButton.SetActive(true);
                upgradeButton.SetActive(false);
                workButton.SetActive(false);
                graphics.SetActive(false);
                break;
            case StandState.Building:
                HiddenOrBuildingState();
                InstantiateBuildingAndUpgradingAnimation();
                break;
            case StandState.Upgrading:
                HiddenOrBuildingState();
                InstantiateBuildingAndUpgradingAnimation();
                break;
            case StandState.Ready:
                ReadyProductionOrNoMaterialsState();
                break;
            case StandState.Production:
                ReadyProductionOrNoMaterialsState();
                break;
            case StandState.NoMaterials:
                ReadyProductionOrNoMaterialsState();
                break;
        }
        // Callers pass false to keep the quick buttons as they are.
        if (refreshQuickButtons == true)
        {
            UpdateQuickButtons();
        }
        UpdateLamp();
        SetRepairButtonActive();
    }

    private void HiddenOrBuildingState()
    {
        createStandButton.SetActive(false);
        upgradeButton.SetActive(false);
        workButton.SetActive(false);
        graphics.SetActive(false);
    }

    /// <summary>
    /// The first pass runs without touching the quick buttons. One frame later the full pass and
    /// the sprite and lamp positioning follow.
    /// </summary>
    IEnumerator VisualizeStateAndUpdateAppearanceInNextFrame()
    {
        VisualizeState(false);
        yield return null;
        VisualizeState(true);
        UpdateAppearance();
    }
}
