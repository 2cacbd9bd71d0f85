/// <summary>
/// Four car states, declared in order from too-low prestige to developed.
/// </summary>
public enum CarStatus
{
    TooLowPrestige,

    CanBeDeveloped,

    DevelopmentInProgress,

    Developed
}
