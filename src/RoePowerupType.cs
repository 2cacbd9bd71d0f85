/// <summary>
/// Four power-up kinds: faster car selling, faster production, more expensive cars and instant
/// selling.
/// </summary>
public enum RoePowerupType
{
    FasterCarsSelling,
    FasterCarsProduction,
    MoreExpensiveCars,
    InstantSellCars
}
