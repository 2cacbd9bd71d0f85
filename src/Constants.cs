public static class Constants
{
    /// <summary>
    /// Key of the player's auth token in the register response.
    /// </summary>
    public const string ID = "auth_token";
}
