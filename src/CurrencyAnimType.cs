/// <summary>
/// Currency kinds for animations, numbered explicitly from Money 0 to Fans 2.
/// </summary>
public enum CurrencyAnimType
{
    Money = 0,

    Crystals = 1,

    Fans = 2,
}
