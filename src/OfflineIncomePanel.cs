/*
 * Shows the offline-income panel: it formats the time spent offline into six digit slots and spins
 * each slot and the three three-digit amounts with random digits, then settles each on its real
 * value and unlocks the take buttons. ShowPanel passes InitializePanel to the PanelManager.
 * InitializePanel must run before SetIncomeAndWorkerWages, because that method indexes the dot and
 * suffix lists that SetAmounts fills, and OnNoIncome uses the buttons that UpdateButtons looks up.
 * Amount slots and their final characters meet in digitsToAnimate, keyed by hierarchy path, and
 * emptying it unlocks the buttons. Zero income stops all spinning, hides the take buttons and
 * shows the close buttons.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel displayed when player offline income is available.
/// </summary>
public class OfflineIncomePanel : Singleton<OfflineIncomePanel>
{
    /// <summary>
    /// The inner "Container" child of the panel, set in SetOfflineTime; SetAmounts and
    /// UpdateButtons search under it, so SetOfflineTime has to run first, as InitializePanel orders
    /// it.
    /// </summary>
    private GameObject container;
    private GameObject offlineTimeContainer;
    private Button buttonTake;
    private Button buttonTakeX2;
    private int offlineTime;
    private ulong playerIncome;
    private ulong workerWages;
    private int animatedDigitIndex;
    /// <summary>
    /// Close buttons, the panel's own and the PanelManager's, that OnNoIncome reactivates;
    /// ShowPanel hides the PanelManager one.
    /// </summary>
    private List<Button> buttonsToChangeStateAfterAdWasShowAttempt = new List<Button>();
    /// <summary>
    /// These names are both Find paths and key prefixes in digitsToAnimate, so they must match the
    /// GameObject names exactly: AnimateDigit rebuilds each key from the names of a digit's
    /// ancestors.
    /// </summary>
    const string earningsFromSalesContainer = "Earnings from sales container";
    const string workerWagesContainer = "Employee remuneration container";
    const string totalAmountContainer = "In total container";

    /// <summary>
    /// Seconds between random digit changes while spinning, about 20 changes a second.
    /// </summary>
    private float digitAnimationInterval = 0.05f;
    /// <summary>
    /// Maps "container/Amount container/Amount n" to the character that slot settles on;
    /// AddAnimatedDigits fills it and AnimateDigit drains it.
    /// </summary>
    private Dictionary<string, char> digitsToAnimate = new Dictionary<string, char>();
    /// <summary>
    /// Filled in SetAmount order: index 0 is the sales container, 1 the wages container and 2 the
    /// "In total" container; animatedDigitIndex walks them in the same order.
    /// </summary>
    private List<GameObject> dotsToAnimate = new List<GameObject>();
    private List<GameObject> suffixesToAnimate = new List<GameObject>();
    /// <summary>
    /// Set only by OnNoIncome; once true, every AnimateDigit loop exits on its next check.
    /// </summary>
    private bool allDigitsHasBeenAnimated;
    /// <summary>
    /// Set by the first amount digit whose delay runs out; after that, dot and suffix updates start
    /// with no delay.
    /// </summary>
    private bool animateSuffix;
    private const float amountsAnimationDelay = 1.25f;

    /// <summary>
    /// Registers the final characters for one amount's slots, left-padding to three with zeros: a
    /// displayed "15" becomes "015", so Amount 1 gets '0', Amount 2 '1' and Amount 3 '5'.
    /// </summary>
    private void AddAnimatedDigits(string container, ulong moneyToAdd)
    {
        string amount = GetDisplayedAmountWithoutSuffix(moneyToAdd);
        while (amount.Length < 3)
        {
            amount = "0" + amount;
        }

        int index = 0;
        foreach (char character in amount)
        {
            index++;
            digitsToAnimate.Add(container + "/Amount container/Amount " + index, character);
        }
    }
    /// <summary>
    /// Starts the three amounts 0.25 s apart, at base delays of 1.25, 1.5 and 1.75 s. The sales
    /// container shows playerIncome + workerWages and the "In total" container shows playerIncome,
    /// matching the order used in SetIncomeAndWorkerWages.
    /// </summary>
    private void SetAmounts()
    {
        string amountContainer = "/Amount container";
        ulong totalAmount = playerIncome + workerWages;

        // 0.25f - an interval of time between starting animating consecutive amounts
        float digitAnimationDelay = 0.25f;

        GameObject totalAmountAnimation = container.transform.Find
            (OfflineIncomePanel.earningsFromSalesContainer + amountContainer).gameObject;
        SetAmount(totalAmount, totalAmountAnimation, amountsAnimationDelay);

        GameObject workerWagesAnimation = container.transform.Find
            (OfflineIncomePanel.workerWagesContainer + amountContainer).gameObject;
        SetAmount(workerWages, workerWagesAnimation, amountsAnimationDelay + digitAnimationDelay);

        GameObject playerIncomAnimation = container.transform.Find
            (OfflineIncomePanel.totalAmountContainer + amountContainer).gameObject;
        SetAmount(playerIncome, playerIncomAnimation, amountsAnimationDelay + digitAnimationDelay * 2);
    }
    /// <summary>
    /// Slot i spins for delay + i/4, so with a delay of 1.25 the slots stop at 1.5, 1.75 and 2.0 s
    /// from left to right. The amount's Dot and Suffix are then queued for
    /// GetDisplayedAmountWithoutSuffix.
    /// </summary>
    private void SetAmount(ulong moneyAmount, GameObject amount, float delay)
    {
        for (int i = 3; i > 0; i--)
        {
            TextMeshProUGUI amountDigit = amount.transform.Find("Amount " + i
                + "/Text").GetComponent<TextMeshProUGUI>();

            StartCoroutine(AnimateDigit(amountDigit, delay + i / 4.0f, false));
        }

        dotsToAnimate.Add(amount.transform.Find("Dot").gameObject);
        suffixesToAnimate.Add(amount.transform.Find("Suffix").gameObject);
    }

    /// <summary>
    /// Sets texts of time texts.
    /// </summary>
    /// <param name="timeToUpdate">Time should be a 6-long with overflows formatted string (00-99 for every time unit).
    /// First chars suggests hours, second minutes and third seconds.</param>
    private void UpdateTimeContainer(string timeToUpdate)
    {
        // Two characters per unit; SetOfflineTime relabels the units when the string holds days or
        // months instead of hours.
        offlineTimeContainer.transform.Find("Hour 1/Text").GetComponent<TextMeshProUGUI>().text
            = timeToUpdate[0].ToString();

        offlineTimeContainer.transform.Find("Hour 2/Text").GetComponent<TextMeshProUGUI>().text
            = timeToUpdate[1].ToString();

        offlineTimeContainer.transform.Find("Minute 1/Text").GetComponent<TextMeshProUGUI>().text
            = timeToUpdate[2].ToString();

        offlineTimeContainer.transform.Find("Minute 2/Text").GetComponent<TextMeshProUGUI>().text
             = timeToUpdate[3].ToString();

        offlineTimeContainer.transform.Find("Second 1/Text").GetComponent<TextMeshProUGUI>().text
             = timeToUpdate[4].ToString();

        offlineTimeContainer.transform.Find("Second 2/Text").GetComponent<TextMeshProUGUI>().text
             = timeToUpdate[5].ToString();
    }

    /// <summary>
    /// Both take buttons start non-interactable and only OnAnimationsOfDigitsAreFinished enables
    /// them; OnNoIncome needs the buttonTake and buttonTakeX2 assigned here.
    /// </summary>
    private void UpdateButtons()
    {
        GameObject buttonsContainer = container.transform.Find("Buttons container").gameObject;

        buttonTake = buttonsContainer.transform.Find("Take").GetComponent<Button>();
        buttonTakeX2 = buttonsContainer.transform.Find("Take x2").GetComponent<Button>();

        buttonTake.onClick.AddListener(() => Take(false));
        buttonTake.interactable = false;
        buttonTakeX2.onClick.AddListener(() => Take(true));
        buttonTakeX2.interactable = false;

        Button closeButton = buttonsContainer.transform.Find("Close").GetComponent<Button>();
        // The panel's own Close closes the panel and notifies OfflineIncomeManager, as Take does.
        closeButton.onClick.AddListener(() =>
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.OfflineIncome);
            Singleton<OfflineIncomeManager>.Instance.OnIncomePanelWasClosed();
        });

        buttonsToChangeStateAfterAdWasShowAttempt.Add(closeButton);
    }
    /// <param name="restorePreviousValue">Indicates if the digit should get back its previous value
    /// instead of the final value stored for it.</param>
    private IEnumerator AnimateDigit(TextMeshProUGUI digit, float delay, bool restorePreviousValue)
    {
        string previousValue = digit.text;

        while (!allDigitsHasBeenAnimated
            && (delay > 0 || (!restorePreviousValue && digitsToAnimate.Count == 0)))
        {
            int safety = 0;
            string realValue = digit.text;

            // Draws until the digit differs from its current text, giving up after six draws so
            // the loop cannot stall.
            do
            {
                digit.text = UnityEngine.Random.Range(0, 10).ToString();
                safety++;
            }
            while (realValue == digit.text && safety <= 5);

            delay -= digitAnimationInterval;

            if (!restorePreviousValue && !animateSuffix && delay <= 0)
            {
                animateSuffix = true;
            }

            yield return new WaitForSeconds(digitAnimationInterval);
        }

        if (restorePreviousValue)
        {
            digit.text = previousValue;
        }
        else
        {
            // Text sits under "Amount n", under "Amount container", under the amount's container,
            // giving keys such as "Employee remuneration container/Amount container/Amount 2", the
            // same shape that AddAnimatedDigits registers.
            string key = digit.transform.parent.parent.parent.name + "/"
                + digit.transform.parent.parent.name + "/" + digit.transform.parent.name;

            digit.text = digitsToAnimate[key].ToString();
            digitsToAnimate.Remove(key);

            // The last amount digit to settle triggers the unlock.
            if (digitsToAnimate.Count == 0)
            {
                OnAnimationsOfDigitsAreFinished();
            }
        }
    }
    /// <summary>
    /// After the delay, shows the dot only if the displayed amount had a decimal point.
    /// </summary>
    private IEnumerator UpdateDot(float delay, string digitValue, GameObject dot)
    {
        yield return new WaitForSeconds(delay);
        if (digitValue.Contains("."))
        {
            dot.SetActive(true);
        }
    }
    private IEnumerator UpdateSuffix(float delay, TextMeshProUGUI suffix, string value)
    {
        yield return new WaitForSeconds(delay);
        suffix.text = value;
    }

    /// <returns>Value without suffix.</returns>
    private string GetDisplayedAmountWithoutSuffix(ulong amount)
    {
        string displayedAmount = DisplayedAmount.GetDisplayedAmount(amount);
        string suffix = string.Empty;

        while (Char.IsLetter(displayedAmount[displayedAmount.Length - 1]))
        {
            suffix += displayedAmount[displayedAmount.Length - 1];
            displayedAmount = displayedAmount.Remove(displayedAmount.Length - 1);
        }

        // 0.4f - estimated time of animation of one character.
        float estimatedCharacterAnimationTime = 0.4f;

        // Suffix delays for indices 0, 1 and 2 are 0.85, 1.25 and 1.65 s, and each dot appears 0.5
        // s earlier; once animateSuffix is set, both appear immediately.
        float delay = amountsAnimationDelay + (animatedDigitIndex - 1) * estimatedCharacterAnimationTime;

        StartCoroutine(UpdateSuffix(animateSuffix ? 0f : delay, suffixesToAnimate[animatedDigitIndex]
            .GetComponent<TextMeshProUGUI>(), suffix));

        StartCoroutine(UpdateDot(animateSuffix ? 0f : delay - 0.5f,
        displayedAmount, dotsToAnimate[animatedDigitIndex]));

        animatedDigitIndex++;

        if (displayedAmount.Contains("."))
        {
            displayedAmount = displayedAmount.Replace(".", string.Empty);
        }
        
        return displayedAmount;
    }
    /// <summary>
    /// Credits only playerIncome; workerWages is shown but not added here. The x2 branch credits
    /// double inside the ad callback, which also closes the panel, while OfflineIncomeManager is
    /// notified right away in both branches.
    /// </summary>
    private void Take(bool takeX2)
    {
        if (takeX2)
        {
            Singleton<Ads>.Instance.ShowAd(() =>
            {
                Player.AddMoney(playerIncome * 2, 0f);
                Singleton<PanelManager>.Instance.TryToClosePanel(Panel.OfflineIncome);
                AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Offline income - Odbierz x2");
            }, true);
        }
        else
        {
            Player.AddMoney(playerIncome, 0f);
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.OfflineIncome);
        }
        Singleton<OfflineIncomeManager>.Instance.OnIncomePanelWasClosed();
    }
    /// <summary>
    /// Stores the offline seconds for SetOfflineTime and asks PanelManager to show this panel,
    /// passing InitializePanel and a callback that triggers
    /// "offlineIncomePanelWasClosedOrNotShown". The manager's close button is then hidden, and only
    /// OnNoIncome shows it again.
    /// </summary>
    public void ShowPanel(int offlineTime)
    {
        this.offlineTime = offlineTime;

        Singleton<PanelManager>.Instance.ShowPanel(base.gameObject,
            "Przychód offline", Background.Blur, Panel.OfflineIncome, false, null,
            InitializePanel, null, null, null,
            () => { EventManager.TriggerEvent("offlineIncomePanelWasClosedOrNotShown"); },
            false, false, false, true);

        Button closeButton = Singleton<PanelManager>.Instance.GetCloseButton(Panel.OfflineIncome);
        closeButton.gameObject.SetActive(false);

        buttonsToChangeStateAfterAdWasShowAttempt.Add(closeButton);
    }

    /// <summary>
    /// The order matters: SetOfflineTime assigns container, which SetAmounts and UpdateButtons
    /// search.
    /// </summary>
    private void InitializePanel(GameObject container)
    {
        SetOfflineTime(container);
        SetAmounts();
        UpdateButtons();
    }

    /// <summary>
    /// A ulong can't be negative, so the check catches zero only. It zeroes wages too and schedules
    /// OnNoIncome a second later, and characters are still registered, so the amounts settle on
    /// "000".
    /// </summary>
    public void SetIncomeAndWorkerWages(ulong playerIncome, ulong workerWages)
    {
        if (playerIncome <= 0)
        {
            playerIncome = 0;
            workerWages = 0;

            StartCoroutine(OnNoIncome(1f));
        }
        this.playerIncome = playerIncome;
        this.workerWages = workerWages;

        AddAnimatedDigits(earningsFromSalesContainer, playerIncome + workerWages);
        AddAnimatedDigits(workerWagesContainer, workerWages);
        AddAnimatedDigits(totalAmountContainer, playerIncome);
    }
    private void SetOfflineTime(GameObject container)
    {
        TimeSpan time = TimeSpan.FromSeconds(offlineTime);

        this.container = container.transform.Find("Container").gameObject;
        GameObject offlineTimeContainer = this.container.transform.Find("Offline time container").gameObject;
        this.offlineTimeContainer = offlineTimeContainer.transform.Find("Time container").gameObject;

        // Picks units that fit two digits each: 90000 s is 25 h and shows "250000" as HHMMSS,
        // while 200 h is 8 days 8 h and shows "080800" as DDHHMM with relabelled units. From 100
        // days on, 30-day months are used.
        if (time.TotalHours < 100)
        {
            string hours = Convert.ToInt32(time.Hours + (time.Days * 24)).ToString("D2");
            string minutes = time.Minutes.ToString("D2");
            string seconds = time.Seconds.ToString("D2");
            UpdateTimeContainer(hours + minutes + seconds);
        }
        else if (time.TotalDays < 100)
        {
            string hours = time.Days.ToString("D2");
            string minutes = time.Hours.ToString("D2");
            string seconds = time.Minutes.ToString("D2");
            UpdateTimeContainer(hours + minutes + seconds);
            this.offlineTimeContainer.transform.Find("HH").GetComponent<TextMeshProUGUI>().text = "DD";
            this.offlineTimeContainer.transform.Find("MM").GetComponent<TextMeshProUGUI>().text = "HH";
            this.offlineTimeContainer.transform.Find("SS").GetComponent<TextMeshProUGUI>().text = "MM";
        }
        else
        {
            int months = 0;

            // Counts 30-day months while more than 30 days remain: 150 days gives 4 months and
            // leaves 30 days, shown as "043000" in MMDDHH.
            for (int daysInMonth = 30; time.TotalDays > daysInMonth;
                time = time.Subtract(new TimeSpan(daysInMonth * 24, 0, 0)))
            {
                months++;
            }

            if (months < 100)
            {
                string months2 = months.ToString("D2");
                string hours = time.Days.ToString("D2");
                string minutes = time.Hours.ToString("D2");
                UpdateTimeContainer(months2 + hours + minutes);
                this.offlineTimeContainer.transform.Find("HH").GetComponent<TextMeshProUGUI>().text = "MM";
                this.offlineTimeContainer.transform.Find("MM").GetComponent<TextMeshProUGUI>().text = "DD";
                this.offlineTimeContainer.transform.Find("SS").GetComponent<TextMeshProUGUI>().text = "HH";
            }
            else
            {
                // Beyond 99 months, both the outer container's "Offline time" child and the time
                // container itself are hidden.
                offlineTimeContainer.transform.Find("Offline time").gameObject.SetActive(false);
                this.offlineTimeContainer.SetActive(false);
            }
        }
        float animationDelay = 0.25f;

        // Children with their own TextMeshProUGUI are unit labels; each digit slot lacks one,
        // spins 0.25 s longer than the previous slot, then gets back the text UpdateTimeContainer
        // set.
        foreach (Transform digit in this.offlineTimeContainer.transform)
        {
            TextMeshProUGUI digitTMPro = digit.GetComponent<TextMeshProUGUI>();

            if (digitTMPro == null)
            {
                StartCoroutine(AnimateDigit(digit.transform.Find("Text").GetComponent<TextMeshProUGUI>(),
                animationDelay, true));

                animationDelay += 0.25f;
            }
        }
    }

    /// <summary>
    /// Buttons unlock only when there is income; the x2 button also gets an AdButton component
    /// here.
    /// </summary>
    private void OnAnimationsOfDigitsAreFinished()
    {
        if (playerIncome > 0)
        {
            buttonTake.interactable = true;
            buttonTakeX2.interactable = true;
            buttonTakeX2.gameObject.AddComponent<AdButton>();
        }
    }

    /// <summary>
    /// Stops every spinner, hides both take buttons and shows the registered close buttons, leaving
    /// closing as the only way out.
    /// </summary>
    private IEnumerator OnNoIncome(float delay)
    {
        yield return new WaitForSeconds(delay);

        allDigitsHasBeenAnimated = true;
        buttonTake.gameObject.SetActive(false);
        buttonTakeX2.gameObject.SetActive(false);

        foreach (var button in buttonsToChangeStateAfterAdWasShowAttempt)
        {
            button.gameObject.SetActive(true);
        }
    }
}
