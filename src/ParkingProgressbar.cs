/*
 * Turns taps on a parking progress bar into game actions. When the static canTap flag allows, a
 * mouse-down spawns a smoke effect, shows pressed sprites briefly, and notifies the car seller,
 * tutorial, achievements, combo and tap-income singletons. SetValue draws progress given on a
 * 0–100 scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class ParkingProgressbar : MonoBehaviour
{
    public Image fillImage;
    public Image buttonImage;
    public TextMeshProUGUI percentText;
    public Sprite fillSpriteNormal;
    public Sprite fillSpritePressed;
    public Sprite buttonSpriteNormal;
    public Sprite buttonSpritePressed;
    /// <summary>
    /// Static, so one flag governs every instance; while false, taps do nothing.
    /// </summary>
    public static bool canTap = true;

    public GameObject animationsContainer;

    private void SmokeAnimation()
    {
        var go =
             Instantiate(
                Resources.
                Load("Animations/Smoke"),
                     animationsContainer.transform) as GameObject;
        float timeToDestroy = 2f;
        // Each tap's smoke object is removed two seconds after it spawns.
        Destroy(go, timeToDestroy);
    }

    private void UpdateButtonSprites()
    {
        float changeTime = 0.125f;
        fillImage.sprite = fillSpritePressed;
        buttonImage.sprite = buttonSpritePressed;
        // Every tap starts its own coroutine, which restores the normal sprites 0.125 s later.
        StartCoroutine(ChangeSprites(changeTime));
    }

    private IEnumerator ChangeSprites(float _time)
    {
        yield return new WaitForSeconds(_time);
        fillImage.sprite = fillSpriteNormal;
        buttonImage.sprite = buttonSpriteNormal;
    }

    void OnMouseDown()
    {
        if (canTap)
        {
            SmokeAnimation();
            UpdateButtonSprites();
            Singleton<CarSeller>.Instance.SpeedUp();
            Singleton<Tutorial>.Instance.TryToHide(TutorialStep.CarParked);
            Singleton<Achievements>.Instance.
                AddAmountToAchievement(1L, AchievementType.Tap);
            Singleton<Combo>.Instance.AddPercent();
            Singleton<EarningsAnimatorManager>.Instance.
                AddTapBonusIncome(Singleton<CarSeller>.Instance.CarToSell.
                price);
        }
    }

    public void SetValue(float percentage)
    {
        // Input is on a 0–100 scale, so 45 gives a fill of 0.45.
        fillImage.fillAmount = percentage / 100f;
        // Only the label is capped: 99.6 rounds to "100%", and 130 also shows "100%".
        percentText.text = Mathf.Min(100,
            Mathf.RoundToInt(percentage)) + "%";
    }

}
