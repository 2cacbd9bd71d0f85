/*
 * Tracks a combo bonus percent that rises by five per AddPercent call, is capped by an
 * upgrade-dependent maximum, and drops to zero when no call comes within an upgrade-dependent
 * window. A coroutine started in Start polls every 0.05 seconds to drain the timer bar and reset.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Combo : Singleton<Combo>
{
    [SerializeField] private Image timeLeft;
    [SerializeField] private TextMeshProUGUI percentText;

    private int percent;
    private DateTime lastPercentChange;
    private const int PercentStep = 5;

    public void AddPercent()
    {
        // The window restarts even at the cap, so hits at the cap still keep the combo alive.
        lastPercentChange = Player.DateTimeUtcNow();

        if (percent >= maxPercent)
            return;

        percent += PercentStep;
        UpdatePercent();
    }

    public void UpdatePercent()
    {
        percentText.text = (percent > 0 ? GetPercent() : 0) + "%";
    }

    private float GetPercent()
    {
        // With a cap of 502, a step from 500 yields 505, so the cap is applied here.
        return percent > maxPercent ? maxPercent : percent;
    }

    private void Start()
    {
        StartCoroutine(UpdateTimeLeft());
    }

    private readonly WaitForSeconds ShortWait = new WaitForSeconds(0.05f);

    private IEnumerator UpdateTimeLeft()
    {
        while (true)
        {
            var diff = (float) (Player.DateTimeUtcNow() - lastPercentChange).TotalSeconds;

            // With stepTime 60 and 15 seconds elapsed, fill is 0.75.
            timeLeft.fillAmount = 1f - diff / stepTime;

            if (diff >= stepTime)
            {
                percent = 0;

                UpdatePercent();
            }

            yield return ShortWait;
        }
    }

    public float GetMultiplier()
    {
        // A 50 percent combo gives a 1.5 multiplier.
        return 1f + (GetPercent() / 100f);
    }

    private float stepTime
    {
        get { return 60f + Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.ComboTime); }
    }

    private int maxPercent
    {
        get { return Convert.ToInt32(500 + Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.ComboMultiplier)); }
    }
}
