/*
 * Shows and closes pop-up panels and keeps panelContainers in stacking order. Showing a panel
 * moves its entry to the end of the list, and closing destroys its objects and moves the entry to
 * the front; after either step, only the last entry's background-behind-panel object stays active.
 * Entries survive closing, so the ScrollRect and the saved vertical position carry over to the
 * next opening of the same panel type. Deferred showing waits on IsAnyPanelVisible through
 * coroutines. Scrolling and the parking progress-bar button are switched off while a panel is
 * shown and back on after the last one closes.
 */
using DG.Tweening;
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using AnalyticsEvents;
using Random = UnityEngine.Random;

public partial class PanelManager : Singleton<PanelManager>
{
#region Methods
    /// <summary>
    /// Runs refreshInformationInPanel, not refreshPanel, on the open panel's instance. It does
    /// nothing when the panel is not visible or has no such callback.
    /// </summary>
    public void RefreshPanelIfExist(Panel panel)
    {
        if(IsPanelVisible(panel))
        {
            var panelContainer = panelContainers.First(x => x.type.Equals(panel));
            if(panelContainer.refreshInformationInPanel != null) panelContainer.refreshInformationInPanel(panelContainer.panelGameObjectsContainer.panel);
        }
    }

    public void TryToRefreshInformationInPanel(Panel panel)
    {
        if(IsPanelVisible(panel))
        {
            var panelContainer = panelContainers.First(x => x.type.Equals(panel));
            if(panelContainer.refreshInformationInPanel != null) panelContainer.refreshInformationInPanel(panelContainer.panelGameObjectsContainer.panel);
        }
    }

    /// <summary>
    /// Waits until no panel is visible, then shows the panel under this manager's own GameObject
    /// with the NewImagesBackgrounds frame and the show animation. It moves the scroll view once
    /// that animation's duration has passed.
    /// </summary>
    public IEnumerator ShowFirstPanelWhenPreviousIsClosesIfExist(Panel panel, ScrollRect scrollRect, bool isPanelCanBeClosedByClickOnHisContainer = true, bool isPanelCanBeDiscouraged = false)
    {
        yield return new WaitUntil(() => !IsAnyPanelVisible());

        ShowPanel(gameObject, "", Background.NewImagesBackgrounds, panel, true, null, pc =>
        {
            IEnumerator AnimationToShowPanel()
            {
                yield return new WaitForSecondsRealtime(PanelAnimation.showAndHidePanelAnimationTime);
                scrollRect.verticalNormalizedPosition = 1.85f;
            }

            IEnumerator AnimationToShowPanelForPhones()
            {
                yield return new WaitForSecondsRealtime(PanelAnimation.showAndHidePanelAnimationTime);
                scrollRect.verticalNormalizedPosition = 1.65f;
            }

            // The position is 1.65 when GetAspectAbsoluteRange() is at least 1 and 1.85 below
            // that; WaitForSecondsRealtime keeps the delay independent of Time.timeScale.
            StartCoroutine(CameraSettings.GetAspectAbsoluteRange() >= 1f ? AnimationToShowPanelForPhones() : AnimationToShowPanel());
        }, isPanelCanBeClosedByClickOnHisContainer: isPanelCanBeClosedByClickOnHisContainer, canBeDiscouraged: isPanelCanBeDiscouraged);
    }

    /// <summary>
    /// Resumes in the same frame WaitUntil finds no visible panel, so ShowPanel then passes its
    /// canBeDiscouraged check instead of deferring again.
    /// </summary>
    private IEnumerator ShowPanelWhenNoOtherPanelIsVisible(GameObject content, string panelTitle, Background background, Panel panel, bool runAnimationWhenPanelAppears, Direction? direction = null, UnityAction<GameObject> setParametersInPanel = null, UnityAction<GameObject> refreshButton = null, UnityAction<GameObject> refreshInformations = null, UnityAction onClose = null, UnityAction onCloseUncompleted = null, bool isRefreshPanelCommandUsed = false, bool isPanelCanBeClosedByClickOnHisContainer = false, bool canBeDiscouraged = false, bool hasAnalytics = true)
    {
        yield return new WaitUntil(() => !IsAnyPanelVisible());
        ShowPanel(content, panelTitle, background, panel, runAnimationWhenPanelAppears, direction, setParametersInPanel, refreshButton, refreshInformations, onClose, onCloseUncompleted, isRefreshPanelCommandUsed, isPanelCanBeClosedByClickOnHisContainer, canBeDiscouraged, hasAnalytics);
    }
    #endregion
#region Panel showing methods
    /// <summary>
    /// Builds a panel under content: a background-behind-panel object, an optional frame with title
    /// and close button, and the prefab named in panelFileNames. It then records these in the
    /// panel's entry and makes that entry the topmost.
    /// </summary>
    public void ShowPanel(GameObject content, string panelTitle, Background background, Panel panel, bool runAnimationWhenPanelAppears, Direction? direction = null, UnityAction<GameObject> setParametersInPanel = null, UnityAction<GameObject> refreshButton = null, UnityAction<GameObject> refreshInformations = null, UnityAction onClose = null, UnityAction onCloseUncompleted = null, bool isRefreshPanelCommandUsed = false, bool isPanelCanBeClosedByClickOnHisContainer = false, bool canBeDiscouraged = false, bool hasAnalytics = true)
    {
        //first lets fill dictionary
        if(panelFileNames.Count == 0) Start();

        // With canBeDiscouraged set and another panel open, nothing is created now; a coroutine
        // replays the call once nothing is visible.
        if(canBeDiscouraged && IsAnyPanelVisible())
        {
            StartCoroutine(ShowPanelWhenNoOtherPanelIsVisible(content, panelTitle, background, panel, runAnimationWhenPanelAppears, direction, setParametersInPanel, refreshButton, refreshInformations, onClose, onCloseUncompleted, isRefreshPanelCommandUsed, isPanelCanBeClosedByClickOnHisContainer, canBeDiscouraged, hasAnalytics));
            return;
        }

        // A background-only Panel.Hidden entry is closed first, so only the new panel's objects
        // remain.
        if(panel != Panel.Hidden) TryToClosePanel(Panel.Hidden);

        GameObject background2 = Instantiate((GameObject)Resources.Load("PrefabsSprites/Buildings/ResidentialHouse/Normal"), content.transform);

        // Background.None means no frame: panelPrefab stays null and no close button is wired.
        GameObject panelPrefab = background != Background.None ? Instantiate((GameObject)Resources.Load("Sprites/Panels/PanelBackground" + background), content.transform) : null;

        // A non-empty title therefore requires a background other than None, or panelPrefab is
        // null here.
        if(!string.IsNullOrEmpty(panelTitle))
        {
            panelPrefab.transform.Find("Text").GetComponent<TextMeshProUGUI>().text =
                LocalizationManager.GetTextTranslation(panelTitle);
        }

        if(background != Background.None)
        {
            Button closeButton = panelPrefab.transform.Find("ButtonClose").GetComponent<Button>();
            // When the panel closes by a click on its container, the close button is hidden
            // instead of wired.
            if(isPanelCanBeClosedByClickOnHisContainer)
            {
                closeButton.gameObject.SetActive(false);
            }
            else
            {
                closeButton.onClick.AddListener(delegate { TryToClosePanel(panel); });
            }
        }

        // Panel.Hidden creates no panel instance; any other value needs an entry in
        // panelFileNames.
        GameObject panelInstance = panel != Panel.Hidden ? Instantiate((GameObject)Resources.Load("Sprites/Panels/" + panelFileNames[panel]), content.transform) : null;

        // Reusing the existing entry keeps its scrollRect and saved verticalNormalizedPosition
        // from the last opening.
        PanelContainer panelContainer = panelContainers.Any(x => x.type.Equals(panel)) ? panelContainers.First(x => x.type.Equals(panel)) : new PanelContainer();

        panelContainer.type = panel;
        panelContainer.panelGameObjectsContainer.backgroundBehindPanel = background2;
        panelContainer.panelGameObjectsContainer.panelBackground = panelPrefab;
        panelContainer.panelGameObjectsContainer.panel = panelInstance;
        panelContainer.refreshPanel = refreshButton;
        panelContainer.refreshInformationInPanel = refreshInformations;
        // The entry's close callback is onCloseUncompleted; onClose goes to the show animation
        // instead.
        panelContainer.onClosePanel = onCloseUncompleted;

        // Remove then Add moves the entry to the end, the topmost slot. For a new type, Remove
        // receives null and changes nothing.
        panelContainers.Remove(panelContainers.FirstOrDefault(x => x.type.Equals(panel)));
        panelContainers.Add(panelContainer);

        UpdateBackgroundsForPanel();

        // Runs after the entry is stored, so the callback can already reach the panel through
        // panelContainers; it receives null for Panel.Hidden.
        setParametersInPanel?.Invoke(panelInstance);

        // Makes the instance fully transparent, which needs a real panel, since panelInstance is
        // null for Panel.Hidden.
        if(isRefreshPanelCommandUsed)
        {
            CanvasGroup canvasGroup = panelInstance.AddComponent<CanvasGroup>();
            canvasGroup.alpha = 0;
        }

        if(runAnimationWhenPanelAppears)
        {
            StartCoroutine(Singleton<PanelAnimation>.Instance.Animation(panelPrefab, panelInstance, direction, onClose));
        }

        // Stays off until a close finds no visible panel.
        ToggleScrollingScreenAndParkingProgressbarButton(false);

        if(hasAnalytics && panel != Panel.Hidden)
        {
            // The enum name is turned into words, e.g. LoadSaveFromCloudQuestion is sent as "Load
            // save from cloud question".
            EventsManagerMethods.OnPanelWasShown(CamelCaseToNormalText(panel.ToString()));
        }
    }

    /// <summary>
    /// Public twin of UpdateBackgroundsForPanel, with the same last-entry rule.
    /// </summary>
    public void OnlyUpdateBackgrounds()
    {
        foreach(PanelContainer panelContainer in panelContainers)
        {
            if(panelContainer.panelGameObjectsContainer.backgroundBehindPanel != null)
            {
                panelContainer.panelGameObjectsContainer.backgroundBehindPanel.SetActive(panelContainer.type.Equals(panelContainers.Last().type));
            }
        }
    }
    #endregion
#region Other methods
    /// <summary>
    /// Ignores panels that are not visible. It saves the scroll position and runs onClosePanel
    /// before destroying, so the callback still sees live objects.
    /// </summary>
    public void TryToClosePanel(Panel panel)
    {
        if(!IsPanelVisible(panel)) return;

        PanelContainer panelContainer = panelContainers.First(x => x.type.Equals(panel));

        if(panelContainer.scrollRect != null)
        {
            panelContainer.verticalNormalizedPosition = panelContainer.scrollRect.verticalNormalizedPosition;
        }

        if(panelContainer.onClosePanel != null) panelContainer.onClosePanel();

        PanelGameObjectsContainer panelGameObjectsContainer = panelContainer.panelGameObjectsContainer;
        Destroy(panelGameObjectsContainer.backgroundBehindPanel);
        Destroy(panelGameObjectsContainer.panelBackground);
        Destroy(panelGameObjectsContainer.panel);
        panelGameObjectsContainer.backgroundBehindPanel = null;
        panelGameObjectsContainer.panelBackground = null;
        panelGameObjectsContainer.panel = null;
        panelContainer.panelGameObjectsContainer = panelGameObjectsContainer;
        panelContainers.Remove(panelContainer);
        // With the closed entry at the front, the previously shown panel becomes the last element,
        // so the background update reactivates its background.
        panelContainers.Insert(0, panelContainer);
        UpdateBackgroundsForPanel();

        if(!IsAnyPanelVisible()) ToggleScrollingScreenAndParkingProgressbarButton(true);
    }

    /// <summary>
    /// Needs an open panel that was shown with a frame; after closing, panelBackground is null and
    /// this throws.
    /// </summary>
    public Button GetCloseButton(Panel panel)
    {
        return panelContainers.First(x => x.type.Equals(panel)).panelGameObjectsContainer.panelBackground.transform.Find("ButtonClose").GetComponent<Button>();
    }

    /// <summary>
    /// Sets the Pulse bool for half a second of scaled time. The null check covers an animator
    /// destroyed during the wait, which Unity's == reports as null.
    /// </summary>
    public IEnumerator StartPulseNotLoopAnimation(Animator animator)
    {
        animator.SetBool("Pulse", true);
        yield return new WaitForSeconds(0.5f);
        if(animator != null) animator.SetBool("Pulse", false);
    }

    /// <summary>
    /// Keeps active only the background object of the entry whose type equals the last entry's;
    /// closed entries hold null and are skipped. Example: with entries [A closed, B open, C open],
    /// only C's background shows, and B's returns when C closes.
    /// </summary>
    private void UpdateBackgroundsForPanel()
    {
        foreach(PanelContainer panelContainer in panelContainers)
        {
            if(panelContainer.panelGameObjectsContainer.backgroundBehindPanel != null)
            {
                panelContainer.panelGameObjectsContainer.backgroundBehindPanel.SetActive(panelContainer.type.Equals(panelContainers.Last().type));
            }
        }
    }
    #endregion
}
