/// <summary>
/// What the current training will raise when it ends.
/// </summary>
public struct TrainingEffects
{
    public bool willWagesIncrease;

    public bool willAccuracyIncrease;

    public bool willSpeedIncrease;

    public bool willStrengthIncrease;
}
