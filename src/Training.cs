using System;

/// <summary>
/// Dates are UTC, like DateTime.UtcNow, so a training runs on while the game is closed.
/// </summary>
public struct Training
{
    public int amountOfTrainingCompleted;

    public DateTime startDate;

    public DateTime endDate;

    public TrainingEffects trainingEffects;
}
