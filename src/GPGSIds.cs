/// <summary>
/// Static holder for one leaderboard ID string, inlined as a const.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_test = "LEADERBOARD_ID_PLACEHOLDER";
}
