/// <summary>
/// States a stand can be in; kept in StandData.state and saved.
/// </summary>
public enum StandState
{
    Hidden,
    Available,
    Building,
    Upgrading,
    Ready,
    Production,
    NoMaterials,
    Broken
}
