/// <summary>
/// Banner or SmartBanner; Banner, as value 0, is the default.
/// </summary>
public enum BannerType
{

    Banner,

    SmartBanner,
}
