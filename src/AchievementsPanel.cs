/*
 * Builds and maintains the achievements list panel. When the panel is shown, a template row is
 * cloned for each achievement that still has levels and filled with its reward, target, progress
 * and collect button. Progress changes reported through OnAddOrSetAmountForAchievement update or
 * remove the matching row while the panel is visible. Otherwise they pulse the menu and play an
 * unlocked animation once a reward can be collected. Each row's button is bound to a small context
 * object, so collecting refreshes or removes just that row.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AchievementsPanel : Singleton<AchievementsPanel>
{
    public GameObject achievementUnlockedAnimationContainer;
    public Animator menuPulseAnimator;
    /// <summary>
    /// One parameter name drives both the menu animator and every collect button's animator.
    /// </summary>
    private string pulseParameter = "Pulse";
    /// <summary>
    /// Keeps the latest unlocked-animation instance so Show can destroy it.
    /// </summary>
    private GameObject unlockedAnimationObject;

    private void InformationInPanel(GameObject panel)
    {
        StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.Achievements, panel.transform.Find("Scroll rect").GetComponent<ScrollRect>(), true));
        GameObject template = panel.transform.Find("Scroll rect/Mask/Content/Achievement container").gameObject;
        // Sprites are matched to achievements by position, so the n-th achievement uses sprites[n
        // - 1].
        Sprite[] sprites = Resources.LoadAll<Sprite>("Sprites/achievements");
        int index = 0;

        foreach (Achievement achievement in Singleton<Achievements>.Instance.data.achievements)
        {
            // The index advances before finished achievements are skipped, so they still use up
            // their sprite slot; if the second is skipped, the third still gets sprites[2].
            index++;

            if (achievement.NoMoreLevels())
            {
                continue;
            }

            GameObject container = Instantiate(template, template.transform.parent);
            container.transform.Find("Image").GetComponent<Image>().sprite = sprites[index - 1];
            // Storing the row on the achievement lets later refreshes, collects and destroys find
            // it.
            achievement.container = container;
            InformationInAchievementContainer(achievement);
        }

        // The template is removed after cloning so it never appears as an empty row.
        Destroy(template);
    }

    private bool ShouldDestroyAchievementContainer(Achievement achievement)
    {
        return achievement.NoMoreLevels();
    }

    private bool ShouldRefreshAchievementContainer(long previousAmount, long previousLevel, Achievement achievement)
    {
        // A row is rebuilt only if levels remain and the amount or level actually changed.
        return !achievement.NoMoreLevels() && (previousAmount != achievement.amount || previousLevel != achievement.level);
    }

    private void PlayAchievementUnlockedAnimation()
    {
        // The static flag keeps a second animation from stacking on a running one, but the sound
        // plays on every call.
        if (!AchievementUnlockedAnimation.isPlaying)
        {
            AchievementUnlockedAnimation.isPlaying = true;
            unlockedAnimationObject = (GameObject)Instantiate(Resources.Load("Panels/Achievements/Achievement unlocked animation"), achievementUnlockedAnimationContainer.transform);
        }

        Singleton<Sounds>.Instance.PlaySound(SoundName.CongratulationsAndAchievement);
    }

    public void StartOrStopMenuPulseAnimation(bool start)
    {
        menuPulseAnimator.SetBool(pulseParameter, start);
    }

    private void PlayPulseAnimation()
    {
        StartOrStopMenuPulseAnimation(true);
    }

    public void OnAddOrSetAmountForAchievement(long previousAmount, long previousLevel, Achievement achievement, bool silent)
    {
        // Rows exist only while the panel is visible, so they are updated directly; when it is
        // hidden the player is only notified.
        if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.Achievements))
        {
            if (ShouldRefreshAchievementContainer(previousAmount, previousLevel, achievement))
            {
                RefreshAchievementContainer(achievement);
            }
            else if (ShouldDestroyAchievementContainer(achievement))
            {
                // An achievement with no levels left loses its row.
                Destroy(achievement.container);
            }
        }
        else if (!silent && achievement.rewardCanBeCollected)
        {
            PlayPulseAnimation();
            PlayAchievementUnlockedAnimation();
        }
    }

    private void RefreshAchievementContainer(Achievement achievement)
    {
        InformationInAchievementContainer(achievement);
    }

    public AchievementsPanel()
    {
    }

    private void OnPanelShown(GameObject panel)
    {
        InformationInPanel(panel);
    }

    public void Show(bool show)
    {
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Osiągnięcia", Background.Large, Panel.Achievements, show, Direction.Right, OnPanelShown, null, null, null, null, false, false, false, true);
        StartOrStopMenuPulseAnimation(false);

        if (unlockedAnimationObject != null)
        {
            Destroy(unlockedAnimationObject);
        }
    }

    private void InformationInAchievementContainer(Achievement achievement)
    {
        AchievementContainerContext context = new AchievementContainerContext();
        context.achievement = achievement;
        context.panel = this;
        GameObject container = context.achievement.container;
        // Shows the translated label, then a newline, then the reward count followed by "x " and
        // the crystal sprite.
        container.transform.Find("Reward").GetComponent<TextMeshProUGUI>().text = I2.Loc.LocalizationManager.GetTextTranslation("Nagroda:") + "\n" + context.achievement.GetReward() + "x " + Sprites.crystalsSprite;
        container.transform.Find("Target").GetComponent<TextMeshProUGUI>().text = context.achievement.GetTarget();
        Button collectButton = container.transform.Find("Collect").GetComponent<Button>();
        collectButton.interactable = context.achievement.rewardCanBeCollected;
        collectButton.GetComponent<Animator>().SetBool(pulseParameter, collectButton.interactable);

        if (collectButton.interactable)
        {
            // Clearing the listeners first keeps a refreshed row from gaining a second handler
            // that would collect twice per click.
            collectButton.onClick.RemoveAllListeners();
            collectButton.onClick.AddListener(context.GetCrystalsForAchievement);
        }

        float progress = context.achievement.GetProgress();
        container.transform.Find("Progress").GetComponent<Slider>().value = progress;
        // The right end cap appears only once progress reaches 1 or more.
        container.transform.Find("Progress/Right end").gameObject.SetActive(progress >= 1f);
        container.transform.Find("Progress/Fill Area/Description").GetComponent<Text>().text = context.achievement.GetDescriptionOfProgress();
    }

    /// <summary>
    /// Captures one achievement and this panel per row, so the button callback knows which row it
    /// serves.
    /// </summary>
    private sealed class AchievementContainerContext
    {
        internal Achievement achievement;
        internal AchievementsPanel panel;

        internal void GetCrystalsForAchievement()
        {
            achievement.CollectReward();

            // After collecting, the row is refreshed if levels remain and destroyed otherwise; the
            // sound plays in both cases.
            if (!achievement.NoMoreLevels())
            {
                panel.RefreshAchievementContainer(achievement);
            }
            else
            {
                Destroy(achievement.container);
            }

            Singleton<Sounds>.Instance.PlaySound(SoundName.CongratulationsAndAchievement);
        }

        public AchievementContainerContext()
        {
        }
    }
}
