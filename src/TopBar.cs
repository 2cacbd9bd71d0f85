using UnityEngine;
using TMPro;
using I2.Loc;

public class TopBar : Singleton<TopBar> {

    public TextMeshProUGUI money;
    public TextMeshProUGUI crystals;
    public TextMeshProUGUI fans;
    public TextMeshProUGUI prestige;

    public void UpdateMoney()
    {
        // The minus sign comes only from the player's negative-money flag and is placed between
        // the sprite and the formatted amount, so the money value itself is shown without a sign.
        money.text = Sprites.moneySprite + " " + (Singleton<Player>.Instance.hasNegativeAmountOfMoney ? "-" : "") + DisplayedAmount.GetDisplayedAmount(Singleton<Player>.Instance.money);
    }

    public void UpdateCrystals()
    {
        crystals.text = Sprites.crystalsSprite + " " + DisplayedAmount.GetDisplayedAmount(Singleton<Player>.Instance.crystals);
    }

    public void UpdateFans()
    {
        fans.text = Sprites.fansSprite + " " + DisplayedAmount.GetDisplayedAmount(Singleton<Player>.Instance.fans);
    }

    public void UpdateTopBar()
    {
        UpdateMoney();
        UpdateCrystals();
        UpdateFans();
        UpdatePrestige();
    }

    public void UpdatePrestige()
    {
        // Only the label goes through translation; the prestige value is appended as is, without
        // the amount formatting the other fields use.
        prestige.text = LocalizationManager.GetTextTranslation("Prestiż") + ": " + Singleton<Player>.Instance.GetPrestige();
    }

    private void Start()
    {
        // The texts are filled once at start; later changes appear only when a caller runs one of
        // the update methods.
        UpdateTopBar();

    }
}
