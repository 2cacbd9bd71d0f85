/// <summary>
/// One upgrade as a name and level; an unset name is null.
/// </summary>
public struct CompanyUpgradeJSON
{
    public string name;

    public int level;
}
