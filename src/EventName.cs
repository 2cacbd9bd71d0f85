/// <summary>
/// Eleven const strings name events such as save and upgrade loading completing, money, crystal or
/// fan amounts changing, and ad availability changing; being const, their text is inlined into
/// callers at compile time, so any match depends on the exact string value.
/// </summary>
public static class EventName
{
    public const string REGISTERED = "registered";

    public const string SAVE_GAME_LOADING_COMPLETED = "saveGameLoadingCompleted";

    public const string QUICK_UPGRADES_LOADING_COMPLETED = "quickUpgradesLoadingCompleted";

    public const string MONEY_AMOUNT_CHANGED = "moneyAmountChanged";

    public const string CRYSTALS_AMOUNT_CHANGED = "crystalsAmountChanged";

    public const string FANS_AMOUNT_CHANGED = "fansAmountChanged";

    public const string POWERUP_HIDDEN = "powerupHidden";

    public const string POWERUP_CLICKED = "powerupClicked";

    public const string AD_AVAILABILITY_CHANGED = "adAvailabilityChanged";

    public const string SPEED_UP_ON_CHANGED = "speedUpOnChanged";

    public const string OFFLINE_INCOME_PANEL_WAS_CLOSED_OR_NOT_SHOWN = "offlineIncomePanelWasClosedOrNotShown";
}
