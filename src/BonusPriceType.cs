/// <summary>
/// Six pricing schemes: one by advertisement, one fixed crystal amount, four where each later price
/// doubles, grows by half, or adds two or four.
/// </summary>
public enum BonusPriceType
{
    Advertisement,

    FixedNumberOfCrystals,

    EachSubsequentAmountOfCrystalsMultipliedByTwo,

    EachSubsequentAmountOfCrystalsMultipliedByOneAndAHalf,

    EachSubsequentAmountOfCrystalsAddedTwo,

    EachSubsequentAmountOfCrystalsAddedFour,
}
