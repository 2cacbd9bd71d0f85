/*
 * Lists who works where. On every fill, the old rows are destroyed and a fresh clone of a hidden
 * template row is made for each built stand, plus one for the maintenance post. A row shows the
 * worker matched by stand name, with train and dismiss buttons. If no worker matches, it shows an
 * employ button that stores the stand in HumanResources and opens recruitment.
 */
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row for each built stand and one for the maintenance worker: the employed worker, or a button to employ one.
/// </summary>
public class AllWorkersPanel : Singleton<AllWorkersPanel>
{
    /// <summary>
    /// Hidden row found inside the scroll content. It is only cloned, never shown itself.
    /// </summary>
    private GameObject template;
    /// <summary>
    /// Clones made by the last fill, kept so the next fill can destroy them before adding new ones.
    /// </summary>
    private readonly List<GameObject> rows = new List<GameObject>();

    public void ShowPanel(bool animate)
    {
        // SetUpPanel and InformationInPanel are handed to PanelManager as callbacks. SetUpPanel
        // also calls InformationInPanel itself.
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Pracownicy", Background.Large, Panel.AllWorkers, animate, Direction.Left,
            SetUpPanel, InformationInPanel, null, null, null, false, false, false, true);
    }

    private void SetUpPanel(GameObject panel)
    {
        StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.AllWorkers, panel.transform.Find("Scroll rect").GetComponent<ScrollRect>(), true, true));
        panel.transform.Find("Explanation of perks").GetComponent<Button>().onClick.AddListener(Singleton<ExplanationOfPerksPanel>.Instance.ShowPanel);
        template = panel.transform.Find("Scroll rect/Mask/Content/Worker container").gameObject;
        // Hiding the template keeps it out of the list, while its clones, activated in AddRow,
        // appear beside it.
        template.SetActive(false);
        InformationInPanel(panel);
    }

    private void InformationInPanel(GameObject panel)
    {
        // Without this clearing, every refresh would add another copy of each row.
        foreach (GameObject row in rows)
        {
            Destroy(row);
        }
        rows.Clear();

        foreach (Stand stand in Singleton<ProductionController>.Instance.stands.Where(s => s.WasBuilt()))
        {
            AddRow(stand.standName, LocalizationManager.GetTextTranslation("Stanowisko - ") + LocalizationManager.GetTextTranslation(stand.standName));
        }
        // The maintenance row always comes last, after the built stands in the order
        // ProductionController lists them.
        AddRow(HumanResources.MaintenancePersonStandName, LocalizationManager.GetTextTranslation(HumanResources.MaintenancePersonStandName));

        // The training tutorial is offered when any employed worker still has training available
        // and is not training now.
        if (HumanResources.data.employedWorkers.Any(w => w.availableTraining > 0 && !w.trains))
        {
            Singleton<Tutorial>.Instance.TryToShow(TutorialStep.TrainingOfWorker);
        }
    }

    private void AddRow(string standName, string title)
    {
        GameObject row = Instantiate(template, template.transform.parent);
        row.name = standName;
        row.SetActive(true);
        rows.Add(row);
        row.transform.Find("Stand name").GetComponent<TextMeshProUGUI>().text = title;

        // Only the first worker whose standName matches is shown. No match means the stand is
        // vacant.
        Worker worker = HumanResources.data.employedWorkers.FirstOrDefault(w => w.workInformation.standName == standName);
        GameObject employed = row.transform.Find("Employed").gameObject;
        Button employ = row.transform.Find("Employ").GetComponent<Button>();
        employed.SetActive(worker != null);
        employ.gameObject.SetActive(worker == null);

        if (worker == null)
        {
            // The lambda captures this row's standName, so each employ button selects its own
            // stand. The name is stored before GetWorkersForStand is called.
            employ.onClick.AddListener(delegate
            {
                Singleton<HumanResources>.Instance.selectedStandName = standName;
                Singleton<PanelManager>.Instance.TryToClosePanel(Panel.AllWorkers);
                Singleton<RecruitmentDepartmentPanel>.Instance.ShowPanel(Singleton<HumanResources>.Instance.GetWorkersForStand());
            });
            return;
        }

        HumanResources humanResources = Singleton<HumanResources>.Instance;
        employed.transform.Find("Image/Worker image").GetComponent<Image>().sprite = humanResources.GetWorkerSprite(worker);
        employed.transform.Find("Worker name").GetComponent<TextMeshProUGUI>().text = worker.name;
        employed.transform.Find("Perk").GetComponent<TextMeshProUGUI>().text = humanResources.GetPerkInformation(worker);
        employed.transform.Find("Available training").GetComponent<TextMeshProUGUI>().text = humanResources.GetTrainingInformation(worker);
        employed.transform.Find("Wages").GetComponent<TextMeshProUGUI>().text = humanResources.GetWagesInformation(worker, false);
        // Listeners are added to a fresh clone, so each row's train and dismiss buttons act on
        // that row's worker.
        Button train = employed.transform.Find("Train").GetComponent<Button>();
        train.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(worker.trains ? "W trakcie szkolenia" : "Szkolenie");
        train.onClick.AddListener(delegate { Singleton<TrainingPanel>.Instance.ShowPanel(worker); });
        employed.transform.Find("Dismiss").GetComponent<Button>().onClick.AddListener(delegate { Singleton<DismissPanel>.Instance.ShowPanel(worker); });
    }
}
