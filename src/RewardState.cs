/// <summary>
/// A reward's state, one of NotCollectedYet, CanCollect or Collected.
/// </summary>
public enum RewardState
{
    NotCollectedYet,
    CanCollect,
    Collected
}
