/*
 * Fills a panel with a kite or roe powerup's icon and localized description, then activates it; a
 * flag blocks further Show calls until Close clears it.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PowerupInfoPanel : MonoBehaviour
{
    public Image currentIcon;
    public TextMeshProUGUI bonus;

    private bool windowIsActive;

    /// <summary>
    /// Deactivating the panel destroys its game object instead of keeping it for reuse.
    /// </summary>
    void OnDisable() { Destroy(gameObject); }

    public void Show(KitePowerup actionBonus)
    {
        if (windowIsActive)
            return;

        windowIsActive = true;

        currentIcon.sprite = actionBonus.icon;
        bonus.text = LocalizationManager.GetTextTranslation(actionBonus.bonusDescription);

        gameObject.SetActive(true);
    }

    public void Show(RoePowerup actionBonus)
    {
        if (windowIsActive)
            return;

        windowIsActive = true;

        currentIcon.sprite = actionBonus.icon;
        bonus.text = LocalizationManager.GetTextTranslation(actionBonus.bonusDescription);

        gameObject.SetActive(true);
    }

    public void Close()
    {
        // Only clears the flag; the panel stays visible until something else deactivates it.
        windowIsActive = false;
    }
}
