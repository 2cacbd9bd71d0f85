/*
 * Three worker shifts: morning, afternoon and night, in that order.
 */
namespace Assets.Scripts.Production_line.OfflineIncome
{
    public enum WorkerShift
    {
        Morning,
        Afternoon,
        Night
    }
}
