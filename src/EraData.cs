/// <summary>
/// Wraps a single int era; left unset, it reads zero.
/// </summary>
public struct EraData
{
    public int era;
}
