/*
 * Sixteen car body types, listed from Compact through Dumper, each an enum value.
 */
namespace Assets.Scripts.Production_line.OfflineIncome
{
    public enum CarType
    {
        Compact,
        Sedan,
        Hatchback,
        Minivan,
        Coupe,
        Combi,
        Cabriolet,
        Suv,
        Limousine,
        Offroad,
        Van,
        Lcv,
        Truck,
        Pickup,
        LargeCoupe,
        Dumper
    }
}
