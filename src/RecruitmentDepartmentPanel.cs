/*
 * Builds the recruitment panel for the selected stand and keeps it current. ShowPanel hands
 * PanelManager three callbacks: one runs SetUpPanel with the given list, one refills the worker
 * slots from the stand's current workers and plays the replace animation, and one hides the
 * tutorial step and shows AllWorkersPanel. SetUpPanel sets the title, wires the ad and crystal
 * replace buttons, starts the countdown coroutine and fills the slots. WorkerInformationInPanel
 * may run again on the same slots, so it rebuilds each hire button from scratch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RecruitmentDepartmentPanel : Singleton<RecruitmentDepartmentPanel>
{
    /// <summary>
    /// Assigned in SetUpPanel from the spawned panel's Animator, so PlayReplaceWorkersAnimation
    /// needs SetUpPanel to have run first.
    /// </summary>
    [HideInInspector] public Animator replaceWorkersAnimation;
    [HideInInspector] public int workers = 4;
    
    public void ShowPanel(List<Worker> workers)
    {
        PanelManager.Instance.ShowPanel(
            gameObject,
            "Dział zatrudnienia",
            Background.White,
            Panel.RecruitmentDepartment,
            false,
            null,
            spawnedPanel => SetUpPanel(workers, spawnedPanel),
            spawnedPanel =>
            {
                WorkerInformationInPanel(HumanResources.Instance.GetWorkersForStand(), spawnedPanel);
                StartCoroutine(PlayReplaceWorkersAnimation());
            },
            null,
            null,
            delegate
            {
                Tutorial.Instance.TryToHide(TutorialStep.SelectingWorker);
                AllWorkersPanel.Instance.ShowPanel(false);
            },
            false, false, false, true);
    }

    private void SetUpPanel(List<Worker> workers, GameObject spawnedPanel)
    {
        var standName = HumanResources.Instance.selectedStandName;
        // Every stand except "Konserwator" gets the "Stanowisko - " prefix before translation, so
        // stand "X" is looked up under the key "Stanowisko - X".
        spawnedPanel.transform.Find("Title").GetComponent<TextMeshProUGUI>().text =
            LocalizationManager.GetTextTranslation((standName != "Konserwator" ? "Stanowisko - " : string.Empty) + standName);

        replaceWorkersAnimation = spawnedPanel.GetComponent<Animator>();

        spawnedPanel.transform.Find("Replace workers advertisement").GetComponent<Button>().onClick.AddListener(delegate
        {
            // The replace and the analytics event run inside the ad callback, not when the button
            // is pressed.
            Ads.Instance.ShowAd(delegate
            {
                HumanResources.Instance.ReplaceWorkersAdvertisement();
                AnalyticsEvents.EventsManagerMethods.OnAdWasWatched(" Zakładka pracownicy - Odśwież pracowników dostępnych do zatrudnienia");
            }, true);
        });

        var replaceWorkersCurrency = spawnedPanel.transform.Find("Replace workers currency").GetComponent<Button>();
        replaceWorkersCurrency.onClick.AddListener(delegate
        {
            HumanResources.Instance.ReplaceWorkersCrystals();
        });

        // The crystal price goes both into the visible label and into the PayButton.
        var replacePayButton = replaceWorkersCurrency.gameObject.AddComponent<PayButton>();
        replacePayButton.transform.Find("Text").GetComponent<TextMeshProUGUI>().text =
            HumanResources.Instance.replaceWorkersPriceInCrystals + " " + Sprites.crystalsSprite;
        replacePayButton.SetTypeAndPrice(PayButtonType.Crystals, HumanResources.Instance.replaceWorkersPriceInCrystals);

        var refreshText = spawnedPanel.transform.Find("Employee list will be refreshed in").GetComponent<TextMeshProUGUI>();
        // The countdown runs until the text object is destroyed.
        StartCoroutine(UpdateNewWorkersInformation(refreshText));

        WorkerInformationInPanel(workers, spawnedPanel);
        Tutorial.Instance.TryToShow(TutorialStep.SelectingWorker, null, 0f);
    }

    private void WorkerInformationInPanel(List<Worker> workers, GameObject spawnedStand)
    {
        // Each child of "Workers" shows the list entry at its sibling index. With fewer list
        // entries than slots, indexing throws ArgumentOutOfRangeException.
        foreach (Transform worker in spawnedStand.transform.Find("Workers"))
        {
            var workerIndexInDatabase = worker.GetSiblingIndex();
            worker.Find("Image/Worker image").GetComponent<Image>().sprite =
                HumanResources.Instance.GetWorkerSprite(workers[workerIndexInDatabase]);
            
            var informationGameObject = worker.Find("Information").gameObject;
            informationGameObject.transform.Find("Worker name").GetComponent<Text>().text = workers[workerIndexInDatabase].name;
            informationGameObject.transform.Find("Available training").GetComponent<Text>().text =
                HumanResources.Instance.GetTrainingInformation(workers[workerIndexInDatabase]);

            informationGameObject.transform.Find("Perk").GetComponent<TextMeshProUGUI>().text =
                HumanResources.Instance.GetPerkInformation(workers[workerIndexInDatabase]);

            informationGameObject.transform.Find("Wages").GetComponent<TextMeshProUGUI>().text =
                HumanResources.Instance.GetWagesInformation(workers[workerIndexInDatabase], true);

            var employ = worker.Find("Employ").gameObject.GetComponent<Button>();
            // Slots are refilled by the refresh callback. Removing the old PayButton and listeners
            // stops one press from hiring twice or keeping a stale price.
            var previousPayButton = employ.GetComponent<PayButton>();
            if (previousPayButton != null)
                Destroy(previousPayButton);
            employ.onClick.RemoveAllListeners();
            // The closure captures the per-iteration workerIndexInDatabase, so each button hires
            // the worker of its own slot.
            employ.onClick.AddListener(delegate
            {
                HumanResources.Instance.EmployWorker(workers[workerIndexInDatabase]);
                PanelManager.Instance.TryToClosePanel(Panel.RecruitmentDepartment);
            });
            
            // Workers hired for crystals get the price in the label plus a PayButton. All others
            // get only the translated label.
            if (workers[workerIndexInDatabase].hiredByPayingCrystals)
            {
                employ.transform.Find("Text").GetComponent<TextMeshProUGUI>().text =
                    LocalizationManager.GetTextTranslation("Zatrudnij") + " " + HumanResources.Instance.hiringWorkerPriceInCrystals + " " + Sprites.crystalsSprite;
                var payButton = employ.gameObject.AddComponent<PayButton>();
                
                payButton.SetTypeAndPrice(PayButtonType.Crystals, HumanResources.Instance.hiringWorkerPriceInCrystals);
            }
            else
            {
                employ.transform.Find("Text").GetComponent<TextMeshProUGUI>().text =
                    LocalizationManager.GetTextTranslation("Zatrudnij");
            }
        }
    }

    /// <summary>
    /// Sets the bool to true for 0.5 seconds and then back to false, which pulses the animator
    /// parameter.
    /// </summary>
    public IEnumerator PlayReplaceWorkersAnimation()
    {
        var method = "Replace workers";
        
        replaceWorkersAnimation.SetBool(method, true);
        yield return new WaitForSeconds(0.5f);
        replaceWorkersAnimation.SetBool(method, false);
    }

    private IEnumerator UpdateNewWorkersInformation(TextMeshProUGUI displayedText)
    {
        // The seconds left are read once here and passed to ReplaceWorkers. They are not re-read
        // later.
        StartCoroutine(HumanResources.Instance.ReplaceWorkers(TimeLeftToRefreshListOfWorkers()));
        var text = LocalizationManager.GetTextTranslation("Lista pracowników zostanie odświeżona za:");

        // Unity's null check turns true once the label is destroyed, which ends the loop. The
        // label updates every updateUIFrequency seconds.
        while (displayedText != null)
        {
            displayedText.text = text + " " + DisplayedLeftTime.WithoutSquareBrackets(TimeLeftToRefreshListOfWorkers());
            yield return new WaitForSeconds(HumanResources.Instance.updateUIFrequency);
        }
    }

    private float TimeLeftToRefreshListOfWorkers()
    {
        // Goes negative once the stored time has passed. For example, a refresh time 90 seconds
        // from now yields 90f.
        return (float)(HumanResources.data.timeWhenNewWorkerOffersWillAppear - DateTime.UtcNow).TotalSeconds;
    }
}
