/// <summary>
/// Stage of a subassembly: not produced, moving or upgrading.
/// </summary>
public enum SubassemblyState
{
    NotProduced,
    Moving,
    Upgrading
}
