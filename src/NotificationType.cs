/// <summary>
/// Four notification kinds; DailyLogin is value 0 and the default.
/// </summary>
public enum NotificationType
{
    DailyLogin,

    PlayerHasNotLoggedForDays,

    LackOfRawMaterials,

    FreeCrystals,
}
