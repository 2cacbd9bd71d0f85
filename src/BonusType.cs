/// <summary>
/// Four bonus value kinds; BonusToEarnings is value 0, the default.
/// </summary>
public enum BonusType
{
    BonusToEarnings,

    Integer,

    Percent,

    Money,
}
