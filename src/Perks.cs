/// <summary>
/// Speed is 0, so a default Perks reads as the speed perk (Worker.SetMaxCharacteristics relies on it).
/// </summary>
public enum Perks
{
    Speed,

    Accuracy,

    Strength,

    Loyalty,

    Retiree,

    Outstanding,

    SpeedAtOneShift,

    RemovedAfterTraining,
}
