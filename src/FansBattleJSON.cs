/// <summary>
/// Holds one entry's rank, country code and unsigned 64-bit fan total.
/// </summary>
public class FansBattleJSON
{
    public int rank { get; set; }
    public string country_code { get; set; }
    /// <summary>
    /// Unsigned, so a total can never be negative.
    /// </summary>
    public ulong total_fans { get; set; }
}
