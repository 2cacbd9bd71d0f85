/// <summary>
/// Background styles numbered explicitly up to 25, so reordering members keeps their values; Hidden
/// and None share value 0, so they compare equal and a stored 0 cannot tell which one was meant.
/// </summary>
public enum Background
{
    Hidden = 0,

    None = 0,

    Large = 1,

    LargeRectangular = 2,

    LargeWithTabs = 3,

    LargeWithLines = 4,

    LargeMovedToLeft = 5,

    MediumOrange = 6,

    MediumNavyBlue = 7,

    MediumWithDollars = 8,

    MediumToLarge = 9,

    MediumRectangular = 10,

    SmallToMedium = 11,

    SmallToMediumWithLines = 12,

    Small = 13,

    SmallMoreRectangular = 14,

    SmallRectangular = 15,

    VerySmall = 16,

    Medium = 17,

    Menu = 18,

    Darker = 19,

    White = 20,

    Blur = 21,

    Bussines = 22,

    DarkWithCloseButton = 23,

    FogWithoutCloseByClick = 24,

    NewImagesBackgrounds = 25,
}
