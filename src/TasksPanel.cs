/*
 * Builds the tasks tab from the Tasks singleton. Show first hands an expired wait over to Tasks,
 * then opens one of three panels by state, each filled by its own set-up callback. Every panel is
 * opened through PanelManager with a callback that closes it and calls Show(false), so the tab is
 * rebuilt for whatever state Tasks then holds. The select panel clones one row per offer, the
 * selected panel shows progress, and the waiting panel offers a crystal skip. The last two refresh
 * a countdown once a second.
 */
using System.Collections;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the tasks panel that fits Tasks.state: offers to choose from, the task in progress, or the wait for new offers.
/// </summary>
public class TasksPanel : Singleton<TasksPanel>
{
    private Animator replaceTasksAnimation;

    public void Show(bool animate)
    {
        Tasks tasks = Singleton<Tasks>.Instance;
        // The wait counts as over once the stored time is not later than the player's UTC clock.
        // This runs before the state checks below, so they see whatever state NewTasksAreAvailable
        // leaves.
        if (tasks.state == TasksState.WaitingForNewTask && tasks.timeWhenNewTasksWillBeAvailable <= Player.DateTimeUtcNow())
        {
            tasks.NewTasksAreAvailable(false);
        }

        if (tasks.state == TasksState.NotSelected)
        {
            ShowPanel(Panel.SelectTask, animate, SetUpSelectTaskPanel);
        }
        else if (tasks.state == TasksState.Selected)
        {
            ShowPanel(Panel.TaskSelected, animate, SetUpTaskSelectedPanel);
        }
        else
        {
            // Any other state, which leaves only WaitingForNewTask, opens the waiting panel.
            ShowPanel(Panel.WaitingForNewTask, animate, SetUpWaitingForNewTaskPanel);
        }
    }

    private void ShowPanel(Panel panel, bool animate, UnityEngine.Events.UnityAction<GameObject> setUp)
    {
        // The delegate passed after setUp closes this panel and reopens the tab without animation
        // through Show.
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Zadania", Background.Large, panel, animate, Direction.Left, setUp, delegate
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(panel);
            Show(false);
        }, null, null, null, false, false, false, true);
    }

    private void SetUpSelectTaskPanel(GameObject panel)
    {
        Tasks tasks = Singleton<Tasks>.Instance;
        tasks.OnInstantiateSelectTaskPanel();
        // Kept for PlayReplaceTasksAnimation, so that coroutine needs a select panel to have been
        // built first.
        replaceTasksAnimation = panel.GetComponent<Animator>();

        // The first row is a template: one copy is made per offer under the same parent, then the
        // template is destroyed. An empty offer list therefore leaves no rows.
        GameObject template = panel.transform.Find("Tasks/Task container").gameObject;
        foreach (Task task in tasks.tasksToSelectFrom)
        {
            GameObject container = Instantiate(template, template.transform.parent);
            TaskInformation(container, task);
            container.transform.Find("Time").GetComponent<TextMeshProUGUI>().text =
                LocalizationManager.GetTextTranslation("Czas:") + " " + DisplayedLeftTime.WithoutSquareBracketsAndWithoutZeros(task.time);
            // Each listener captures its own task, because foreach gives a fresh variable on each
            // pass.
            container.transform.Find("Accept").GetComponent<Button>().onClick.AddListener(delegate { tasks.AcceptTask(task); });
        }
        Destroy(template);

        panel.transform.Find("Change tasks").GetComponent<Button>().onClick.AddListener(delegate
        {
            // Tasks are changed only inside the ad's callback, and the analytics event is logged
            // after the change.
            Singleton<Ads>.Instance.ShowAd(delegate
            {
                tasks.ChangeTasks();
                AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Zakładka zadania - Zmień zadania");
            }, true);
        });
    }

    private void SetUpTaskSelectedPanel(GameObject panel)
    {
        Tasks tasks = Singleton<Tasks>.Instance;
        Task task = tasks.selectedTask;
        TaskInformation(panel, task);
        Slider progress = panel.transform.Find("Progress").GetComponent<Slider>();
        // The fraction of cars built: 3 built of 10 gives 0.3. The float cast keeps this from
        // becoming integer division, which would give 0.
        progress.value = (float)tasks.numberOfCarsBuilt / task.numberOfCarsToBuild;
        progress.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = tasks.numberOfCarsBuilt + "/" + task.numberOfCarsToBuild;
        // The countdown asks Tasks for the time left anew on each tick.
        StartCoroutine(UpdateTimeLeft(panel.transform.Find("Time left").GetComponent<TextMeshProUGUI>(), "Pozostały czas:",
            () => (float)tasks.GetTaskTimeLeft(false)));
    }

    private void SetUpWaitingForNewTaskPanel(GameObject panel)
    {
        Tasks tasks = Singleton<Tasks>.Instance;
        Button skip = panel.transform.Find("Skip").GetComponent<Button>();
        skip.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = tasks.priceInCrystalsToSkipWaiting + " " + Sprites.crystalsSprite;
        // The button text and the PayButton use the same crystal price.
        skip.gameObject.AddComponent<PayButton>().SetTypeAndPrice(PayButtonType.Crystals, tasks.priceInCrystalsToSkipWaiting);
        skip.onClick.AddListener(delegate
        {
            // New tasks come only when SubtractCrystals reports success.
            if (Player.SubtractCrystals(tasks.priceInCrystalsToSkipWaiting))
            {
                tasks.NewTasksAreAvailable(true);
            }
        });
        // Seconds until the new offers. Once the date has passed this goes negative, and
        // UpdateTimeLeft shows it as 0.
        StartCoroutine(UpdateTimeLeft(panel.transform.Find("Time left").GetComponent<TextMeshProUGUI>(), "Nowe zadania pojawią się za:",
            () => (float)(tasks.timeWhenNewTasksWillBeAvailable - Player.DateTimeUtcNow()).TotalSeconds));
    }

    private void TaskInformation(GameObject container, Task task)
    {
        container.transform.Find("Image").GetComponent<Image>().sprite = Singleton<Production>.Instance.GetCarSprite(task.carId);
        container.transform.Find("Car").GetComponent<TextMeshProUGUI>().text =
            LocalizationManager.GetTextTranslation("Wyprodukuj") + " " + task.numberOfCarsToBuild + " x " + LocalizationManager.GetTextTranslation(task.carName);
        // Money always appears in the reward, and crystals are added only when above zero. For
        // example, 500 money and 0 crystals shows only the money part.
        string reward = DisplayedAmount.GetDisplayedAmount(task.priceMoney) + " " + Sprites.moneySprite;
        if (task.priceCrystals > 0)
        {
            reward += " " + task.priceCrystals + " " + Sprites.crystalsSprite;
        }
        container.transform.Find("Reward").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Nagroda:") + " " + reward;
    }

    private IEnumerator UpdateTimeLeft(TextMeshProUGUI text, string label, System.Func<float> timeLeft)
    {
        // The label is translated once, not on every tick.
        label = LocalizationManager.GetTextTranslation(label);
        // Unity makes a destroyed component compare equal to null, so the loop and the coroutine
        // end once the text is destroyed.
        while (text != null)
        {
            text.text = label + " " + DisplayedLeftTime.WithoutSquareBrackets(Mathf.Max(0f, timeLeft()));
            yield return new WaitForSeconds(1f);
        }
    }

    public IEnumerator PlayReplaceTasksAnimation()
    {
        const string parameter = "Replace tasks";
        // Sets the bool for half a second and then clears it, giving the animator a short pulse.
        replaceTasksAnimation.SetBool(parameter, true);
        yield return new WaitForSeconds(0.5f);
        replaceTasksAnimation.SetBool(parameter, false);
    }
}
