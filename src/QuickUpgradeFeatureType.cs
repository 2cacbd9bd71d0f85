/// <summary>
/// Four kinds of quick-upgrade value: percent, seconds, a number with a fraction, and integer.
/// </summary>
public enum QuickUpgradeFeatureType
{
    Percent,
    Seconds,
    NumberWithAFraction,
    Integer
}
