/// <summary>
/// A struct, so that a new Worker can set standName without creating it first.
/// </summary>
public struct WorkInformation
{
    public string standName;
}
