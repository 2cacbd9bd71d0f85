/*
 * Names car parameters: taps, then five numbered resources.
 */
namespace Assets.Scripts.Production_line.OfflineIncome
{
    public enum CarParams
    {
        Taps,
        FirstResource,
        SecondResource,
        ThirdResource,
        FourthResource,
        FifthResource
    }
}
