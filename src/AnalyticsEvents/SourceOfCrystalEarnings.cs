/*
 * Analytics labels naming where crystals came from, one value per earning source.
 */
namespace AnalyticsEvents
{
    public enum SourceOfCrystalEarnings
    {
        Achievements,
        Ad,
        Bought,
        DailyLogin,
        DownloadOurGame,
        PowerUp,
        Prestige,
        RedeemCode,
        RefundFromApi,
        Tasks,
        Testing
    }
}
