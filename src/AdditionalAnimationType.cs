/// <summary>
/// Three options; Image is value 0 and is therefore the default.
/// </summary>
public enum AdditionalAnimationType
{
    Image,

    SpriteRenderer,

    Null
}
