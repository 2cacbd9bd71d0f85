/// <summary>
/// Holds rich-text sprite tags as shared static strings, each selecting one sprite by name.
/// </summary>
public class Sprites {
    public static string moneySprite = "<sprite name=\"Money\">";
    public static string fansSprite = "<sprite name=\"Fans\">";
    public static string crystalsSprite = "<sprite name=\"Currency\">";
    public static string advertisementSprite = "<sprite name=\"Advertisement\">";
}
