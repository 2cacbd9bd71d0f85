/// <summary>
/// Two banner placements; TOP is value 0, so it is the default.
/// </summary>
public enum BannerPosition
{

    TOP,

    BOTTOM
}
