/*
 * Fills a worker-training panel for the worker handed to ShowPanel. PanelManager calls
 * InformationInPanel with the panel object, which finds child objects by path, writes portrait,
 * texts, stat bars and lock icons, and keeps references in fields. The other private helpers read
 * those fields, so they only work after InformationInPanel has run. While the worker trains,
 * coroutines refresh the time left, the progress bar and the crystal price for skipping every
 * updateTrainingFrequency seconds. Otherwise a Train button is offered. Button actions pass the
 * real work to the HumanResources and Ads singletons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using I2.Loc;

public class TrainingPanel : Singleton<TrainingPanel>
{
    /// <summary>
    /// Seconds between refreshes, used both by UpdateTrainingProgress and by the PayButton
    /// coroutine started in InformationInPanel.
    /// </summary>
    [HideInInspector]
    public float updateTrainingFrequency = 1f;
    /// <summary>
    /// Current skip price, recomputed from the remaining fraction of training and clamped to the
    /// range 1..crystalsForFastTrain.
    /// </summary>
    [HideInInspector]
    public int crystalsForSkip;

    /// <summary>
    /// Set by ShowPanel and read by every other instance method.
    /// </summary>
    Worker worker;

    /// <summary>
    /// These references are assigned by InformationInPanel from the panel hierarchy. The
    /// skip-related ones from watchAdButton down are filled only when the worker is training.
    /// </summary>
    GameObject trainingInProgress;
    GameObject trainingNotInProgress;
    GameObject wagesArrow;
    GameObject accuracyArrow;
    GameObject speedArrow;
    GameObject strengthArrow;
    TextMeshProUGUI trainingProgress;
    Slider trainingProgressBar;
    GameObject accuracyLockAtStart;
    GameObject accuracyLockAtHalf;
    GameObject speedLockAtStart;
    GameObject speedLockAtHalf;
    GameObject strengthLockAtStart;
    GameObject strengthLockAtHalf;
    Button watchAdButton;
    int crystalsForFastTrain;
    TextMeshProUGUI fastTrainCrystalsText;
    PayButton payButtonSpeedTrain;

    public void ShowPanel(Worker worker)
    {
        this.worker = worker;
        // The delegate given here closes the Training panel and calls ShowPanel again with the
        // stored worker, so the contents are built again from scratch. ReturnToPreviousPanel is
        // passed as a further callback.
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Szkolenie", Background.MediumToLarge, Panel.Training, true, Direction.Right, InformationInPanel, delegate
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Training);
            ShowPanel(this.worker);
        }, null, null, ReturnToPreviousPanel, false, false, false, true);
    }

    private void HideLocks()
    {
        HideLocksForCharacteristic(worker.characteristics.maxAccuracy, accuracyLockAtStart, accuracyLockAtHalf);
        HideLocksForCharacteristic(worker.characteristics.maxSpeed, speedLockAtStart, speedLockAtHalf);
        HideLocksForCharacteristic(worker.characteristics.maxStrength, strengthLockAtStart, strengthLockAtHalf);
    }

    /// <summary>
    /// The third argument selects which locks to hide. With maxTrainingCharacteristicsValue 10, a
    /// max of 0 hides only the half lock, 5 hides only the start lock, 10 hides both, and any other
    /// value leaves both as they are. The half point uses integer division, so 9 gives 4.
    /// </summary>
    private void HideLocksForCharacteristic(int characteristl, GameObject lockAtStart, GameObject lockAtHalf)
    {
        if (characteristl == 0){
            lockAtHalf.SetActive(false);
        }else if (characteristl == Singleton<HumanResources>.Instance.maxTrainingCharacteristicsValue / 2)
        {
            lockAtStart.SetActive(false);
        }else if (characteristl == Singleton<HumanResources>.Instance.maxTrainingCharacteristicsValue)
        {
            lockAtHalf.SetActive(false);
            lockAtStart.SetActive(false);
        }
    }

    /// <summary>
    /// ref lets one helper assign the three per-stat fields. Transform.Find returns null for a
    /// missing path, so reading .gameObject would then throw.
    /// </summary>
    private void SetFields(GameObject information, ref GameObject arrow, ref GameObject progressbarLockAtStart, ref GameObject progressbarLockAtHalf)
    {
        arrow = information.transform.Find("Arrow").gameObject;
        progressbarLockAtStart = information.transform.Find("Progressbar/Lock at start").gameObject;
        progressbarLockAtHalf = information.transform.Find("Progressbar/Lock at half").gameObject;
    }

    /// <summary>
    /// The End marker is hidden whenever the bar is not at its maximum. It is never switched back
    /// on here.
    /// </summary>
    private void UpdateProgressbar(GameObject information, int value)
    {
        Slider progressbar = information.transform.Find("Progressbar").GetComponent<Slider>();
        progressbar.value = value;
        if (progressbar.normalizedValue != 1f)
        {
            progressbar.transform.Find("End").gameObject.SetActive(false);
        }
    }


    private void InformationInPanel(GameObject panel)
    {
        panel.transform.Find("Image/Worker image").GetComponent<Image>().sprite = Singleton<HumanResources>.Instance.GetWorkerSprite(worker);
        GameObject workerInformation = panel.transform.Find("Worker information").gameObject;
        workerInformation.transform.Find("Name").GetComponent<Text>().text = worker.name;
        workerInformation.transform.Find("Available training").GetComponent<TextMeshProUGUI>().text = Singleton<HumanResources>.Instance.GetTrainingInformation(worker);
        workerInformation.transform.Find("Perk").GetComponent<TextMeshProUGUI>().text = Singleton<HumanResources>.Instance.GetPerkInformation(worker);
        workerInformation.transform.Find("Wages").GetComponent<TextMeshProUGUI>().text = Singleton<HumanResources>.Instance.GetWagesInformation(worker, false);
        // Stored for ShowArrows and HideArrows.
        wagesArrow = workerInformation.transform.Find("Arrow").gameObject;

        GameObject accuracyInformation = panel.transform.Find("Accuracy").gameObject;
        // Each stat's bar is set and its locks captured before HideLocks runs at the end.
        // HideLocks needs all three pairs of lock fields, so it must stay after the three
        // SetFields calls.
        UpdateProgressbar(accuracyInformation, worker.characteristics.accuracy);
        SetFields(accuracyInformation, ref accuracyArrow, ref accuracyLockAtStart, ref accuracyLockAtHalf);
        GameObject speedInformation = panel.transform.Find("Speed").gameObject;
        UpdateProgressbar(speedInformation, worker.characteristics.speed);
        SetFields(speedInformation, ref speedArrow, ref speedLockAtStart, ref speedLockAtHalf);
        GameObject strengthInformation = panel.transform.Find("Strength").gameObject;
        UpdateProgressbar(strengthInformation, worker.characteristics.strength);
        SetFields(strengthInformation, ref strengthArrow, ref strengthLockAtStart, ref strengthLockAtHalf);
        trainingInProgress = panel.transform.Find("Training in progress").gameObject;
        trainingProgress = trainingInProgress.transform.Find("Training progress").GetComponent<TextMeshProUGUI>();
        trainingProgressBar = panel.transform.Find("Training in progress/Training progressbar").GetComponent<Slider>();
        trainingNotInProgress = panel.transform.Find("Training not in progress").gameObject;

        HideLocks();

        if (worker.trains)
        {
            trainingInProgress.SetActive(true);
            trainingNotInProgress.SetActive(false);
            watchAdButton = trainingInProgress.transform.Find("Watch ad").GetComponent<Button>();
            watchAdButton.onClick.AddListener(delegate { TrainWorkerWithAdd(); });
            Button fastTrainCrystals = trainingInProgress.transform.Find("Currency").GetComponent<Button>();
            // The full skip price depends on how many trainings the worker has already completed.
            crystalsForFastTrain = Singleton<HumanResources>.Instance.GetSkipTrainingPriceInCrystals(worker.trainingInformation.amountOfTrainingCompleted);
            fastTrainCrystals.onClick.AddListener(delegate { FastTrainCrystals(); });
            fastTrainCrystalsText = fastTrainCrystals.transform.Find("Text").GetComponent<TextMeshProUGUI>();
            fastTrainCrystalsText.text = crystalsForFastTrain + " " + Sprites.crystalsSprite;
            payButtonSpeedTrain = fastTrainCrystals.gameObject.AddComponent<PayButton>();
            // Passing 0 shows the full price until the first coroutine tick. It needs
            // fastTrainCrystalsText and payButtonSpeedTrain, which are assigned just above.
            SetSkipCrystalsButtonText(0);
            StartCoroutine(payButtonSpeedTrain.UpdateSetInteractable(PayButtonType.Crystals, updateTrainingFrequency));
            ShowArrows();
            StartCoroutine(UpdateTrainingProgress());
        }
        else
        {
            HideArrows();
            // A worker who cannot train gets neither the in-progress nor the not-in-progress
            // block.
            if (!worker.CanTrain())
            {
                trainingNotInProgress.SetActive(false);
            }
            else
            {
                Button trainButton = trainingNotInProgress.transform.Find("Train").GetComponent<Button>();
                trainButton.onClick.AddListener(delegate { StartTraining(); });
                trainButton.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Szkól") + " " + DisplayedLeftTime.WithSquareBrackets(Singleton<HumanResources>.Instance.GetTrainingTime(worker.trainingInformation.amountOfTrainingCompleted));
                // The button is only clickable while the worker still has available trainings.
                trainButton.interactable = worker.availableTraining > 0 && worker.CanTrain();
            }
        }
    }

    IEnumerator UpdateTrainingProgress() {
        // worker.trains is checked again after each wait, so the loop stops on the first tick
        // after training ends.
        while (worker.trains)
        {
            float trainingTotalTime = (float)(worker.trainingInformation.endDate - worker.trainingInformation.startDate).TotalSeconds;

            float timeLeft = Singleton<HumanResources>.Instance.GetTrainingTimeLeft(worker);
            trainingProgress.text = Singleton<HumanResources>.Instance.GetTrainingText(timeLeft);
            // Fraction already done. With 600 s in total and 150 s left, it gives 0.75.
            float normalizedPart = (trainingTotalTime - timeLeft) / trainingTotalTime;
            SetSkipCrystalsButtonText(normalizedPart);
            trainingProgressBar.value = normalizedPart;
            yield return new WaitForSeconds(updateTrainingFrequency);
        }
    }

    private void SetSkipCrystalsButtonText(float normalizedPart)
    {
        // With crystalsForFastTrain 20: a fraction of 0 costs 20, 0.75 costs ceil(5) = 5, and 0.98
        // costs ceil(0.4) = 1. The clamp keeps the price at 1 or more, even when the fraction
        // reaches 1.
        crystalsForSkip = Convert.ToInt32(Mathf.Clamp(Mathf.CeilToInt((1f - normalizedPart) * crystalsForFastTrain), 1, crystalsForFastTrain));
        fastTrainCrystalsText.text = crystalsForSkip + " " + Sprites.crystalsSprite;
        payButtonSpeedTrain.price = Convert.ToUInt64(crystalsForSkip);
    }


    private void HideArrows()
    {
        wagesArrow.SetActive(false);
        accuracyArrow.SetActive(false);
        speedArrow.SetActive(false);
        strengthArrow.SetActive(false);
    }

    void StartTraining()
    {
        Singleton<HumanResources>.Instance.StartTraining(worker);
    }

    /// <summary>
    /// Static, because it only touches singletons. It refreshes the all-workers list and hides the
    /// training tutorial step.
    /// </summary>
    static void ReturnToPreviousPanel()
    {
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllWorkers);
        Singleton<Tutorial>.Instance.TryToHide(TutorialStep.TrainingOfWorker);
    }

    void TrainWorkerWithAdd()
    {
        // The skip happens only inside the callback that ShowAd is given, not right after this
        // call.
        Singleton<Ads>.Instance.ShowAd(delegate { SkipTrainingWatchAd(); }, true);
    }

    void SkipTrainingWatchAd()
    {
        Singleton<HumanResources>.Instance.SkipTrainingWatchAd(worker);
        // Records the ad view for analytics under the label for skipping training in the workers
        // tab.
        AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Zakładka pracownicy - Pomiń szkolenie");
    }

    void FastTrainCrystals()
    {
        Singleton<HumanResources>.Instance.SkipTrainingCrystals(worker);
    }

    private void ShowArrows()
    {
        // Each arrow shows whether the current training will raise that value, as stored in the
        // worker's training effects.
        wagesArrow.SetActive(worker.trainingInformation.trainingEffects.willWagesIncrease);
        accuracyArrow.SetActive(worker.trainingInformation.trainingEffects.willAccuracyIncrease);
        speedArrow.SetActive(worker.trainingInformation.trainingEffects.willSpeedIncrease);
        strengthArrow.SetActive(worker.trainingInformation.trainingEffects.willStrengthIncrease);
    }

}
