/*
 * Analytics labels for the five stands, Stand1 through Stand5.
 */
namespace AnalyticsEvents
{
    public enum Building
    {
        Stand1,
        Stand2,
        Stand3,
        Stand4,
        Stand5
    }
}
