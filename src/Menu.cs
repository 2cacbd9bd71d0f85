/*
 * Runs the two corner menus of the main screen: it opens game panels from button clicks, slides
 * the left and right menus in and out, and shows the player's country flag. Start first turns off
 * a fixed set of buttons. On a low screen aspect it then shows the right toggle button and
 * collapses both menus, and one frame later it sets the flag. MoveLeftPanel and MoveRightPanel
 * share moveVector, and each flips its own visibility field, so every call toggles that menu
 * between two positions and sets its buttons' interactable state to match.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Class responsible for top left and top right corner buttons.
/// </summary>
public class Menu : Singleton<Menu>
{
    public GameObject leftMenu;
    public GameObject rightMenu;
    public GameObject leftMenuHiddenButton;
    public GameObject leftMenuVisibleButton;
    public GameObject rightMenuButton;
    public List<Button> leftMenuButtons; // Left menu buttons tuned off when left menu hidden
    public List<Button> rightMenuButtons; // Right menu buttons tuned off when right menu hidden
    public GameObject flag;

    [Tooltip("When to change sprite in left menu button after clicking.")]
    public float leftMenuSpriteChangeDelay = 0.15f;

    private bool isLeftMenuVisible = true;
    private bool isRightMenuVisible = true;
    /// <summary>
    /// The left menu moves by this offset when it hides (x -74.5) and the right menu by its
    /// negation (x +74.5), so the two menus slide in opposite directions.
    /// </summary>
    private Vector3 moveVector = new Vector3(-74.5f, 0);

    private void Start()
    {
        HideButtons(); // Hide buttons first, they are set to active in editor so they are not moving during changing scenes
        UpdateMenuBasedOnScreenAspect();
        // The flag is set a frame later, after every Start of objects active this frame has run.
        StartCoroutine(UpdateFlagInNextFrame());
    }

    #region Showing panels

    public void HumanResourcesButton()
    {
        Singleton<HumanResources>.Instance.Show();
    }

    public void RawMaterialsButton()
    {
        Singleton<RawMaterials>.Instance.ShowPanel(true, false);
    }

    public void ProductionButton()
    {
        Singleton<ProductionPanel>.Instance.ShowAllCarsPanel(true);
    }

    public void MailboxButton()
    {
        Singleton<MailboxPanel>.Instance.Show(true);
    }

    public void TasksButton()
    {
        Singleton<TasksPanel>.Instance.Show(true);
    }

    public void AchievementsButton()
    {
        Singleton<AchievementsPanel>.Instance.Show(true);
    }

    public void MapButton()
    {
        // The Map panel is found relative to this object's parent, and the callback wires that
        // panel's Close button to close Panel.Map.
        PanelManager.Instance.ShowPanel(transform.parent.Find("Panels/Map").gameObject, "Uwaga!", Background.Darker, Panel.Map, true, Direction.Left, (panel) =>
        {
            panel.transform.Find("Close").GetComponent<Button>().onClick.AddListener(() =>
            {
                PanelManager.Instance.TryToClosePanel(Panel.Map);
            });
        }, null, null, null, null, false, false, false, true);
    }

    public void BonusesButton()
    {
        Singleton<BonusesPanel>.Instance.Show(true);
    }

    public void DailyLoginButton()
    {
        Singleton<DailyLoginPanel>.Instance.Show(true, false);
    }

    #endregion

    private void UpdateMenuBasedOnScreenAspect()
    {
        // Both menus start visible, so one Move call each collapses them on narrow screens.
        if (Singleton<CameraSettings>.Instance.IsScreenAspectLow())
        {
            rightMenuButton.SetActive(true);
            MoveLeftPanel();
            MoveRightPanel();
        }
    }

    private void HideButtons()
    {
        List<GameObject> buttonsToHide = GetButtonsThatAreAlwaysToBeTurnedOff();

        for (int iter = 0; iter < buttonsToHide.Count; iter++)
        {
            buttonsToHide[iter].SetActive(false);
        }
    }

    public void ShowLeftPanel()
    {
        // MoveLeftPanel toggles, so the visibility check stops this call from hiding a menu that
        // is already shown.
        if (!isLeftMenuVisible)
        {
            MoveLeftPanel();
        }
    }

    [System.Diagnostics.DebuggerHidden]
    public IEnumerator UpdateFlagInNextFrame()
    {
        yield return null;
        UpdateFlag();
    }

    public void UpdateFlag()
    {
        Sprite countryFlag = Singleton<Flags>.Instance.GetCountryFlag(Singleton<Player>.Instance.countryCode);

        if (countryFlag != null)
        {
            flag.GetComponent<Image>().sprite = countryFlag;
            float width = countryFlag.bounds.size.x;
            float height = countryFlag.bounds.size.y;

            float pictureCoorX = 2; // Coors taken manually from picture
            // A 2:1 sprite gives 2 - 2 = 0, so there is no shift. A 1.5:1 sprite gives 0.5 * 9.3 =
            // 4.65 units of shift to the left.
            float pictureWidthModifierX = pictureCoorX - width / height;
            float flagWidthModifierX = 9.3f;

            RectTransform rectTransform = flag.GetComponent<RectTransform>();
            rectTransform.localPosition -= new Vector3(pictureWidthModifierX * flagWidthModifierX, 0, 0);

            flag.SetActive(true);
        }
        else
        {
            // There is no sprite for the player's country code, so the flag is hidden rather than
            // left with a stale image.
            flag.SetActive(false);
        }
    }

    public List<GameObject> GetButtonsToHide()
    {
        // transform.Find returns null for a missing path, so reading .gameObject on it throws.
        return new List<GameObject>
        {
            transform.Find("Right menu/Daily login button").gameObject,
            Singleton<TopBar>.Instance.transform.Find("Crystals container/Buy button image").gameObject
        };
    }

    public void MoveLeftPanel()
    {
        // When visible the offset is added (multiplier 1), which hides the menu. When hidden it is
        // subtracted, which brings the menu back to its start.
        leftMenu.transform.localPosition += moveVector * (isLeftMenuVisible ? 1 : -1);
        isLeftMenuVisible = !isLeftMenuVisible;
        // The toggle-button swap waits leftMenuSpriteChangeDelay seconds, 0.15 by default. The
        // swap reads the visibility field only after that wait.
        StartCoroutine(TurnOnAndOffLeftMenuButtons(leftMenuSpriteChangeDelay));

        foreach (Button button in leftMenuButtons)
        {
            button.interactable = isLeftMenuVisible;
        }
    }

    public void MoveRightPanel()
    {
        rightMenu.transform.localPosition += moveVector * (isRightMenuVisible ? -1 : 1);
        isRightMenuVisible = !isRightMenuVisible;

        foreach (Button button in rightMenuButtons)
        {
            button.interactable = isRightMenuVisible;
        }
    }

    [System.Diagnostics.DebuggerHidden]
    private IEnumerator TurnOnAndOffLeftMenuButtons(float delay)
    {
        yield return new WaitForSeconds(delay);

        // Exactly one of the two toggle buttons is active. The hidden-state button shows while the
        // menu is collapsed.
        leftMenuHiddenButton.SetActive(!isLeftMenuVisible);
        leftMenuVisibleButton.SetActive(isLeftMenuVisible);
    }

    /// <summary>
    /// HideButtons deactivates these objects at Start, before any menu movement.
    /// </summary>
    public List<GameObject> GetButtonsThatAreAlwaysToBeTurnedOff()
    {
        return new List<GameObject>
        {
            transform.Find("Left menu/Company button").gameObject,
            transform.Find("Right menu/Ranking button").gameObject,
            transform.Find("Right menu/Fans duel button").gameObject
        };
    }
}
