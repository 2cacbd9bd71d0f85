/// <summary>
/// Powerups numbered 1 to 3; zero, the default, matches no member.
/// </summary>
public enum KitePowerupType
{
    CheaperBuildingsUpgrade = 1,

    CheaperRawMaterials = 2,

    HigherTapPower = 3,
}
