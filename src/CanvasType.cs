/// <summary>
/// Places a canvas below or above the UI; BelowUI is the default.
/// </summary>
public enum CanvasType
{
    BelowUI,

    AboveUI
}
