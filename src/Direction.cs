/// <summary>
/// Left 0, Right 1, Bottom 2, all numbered explicitly; there is no upward member.
/// </summary>
public enum Direction
{
    Left = 0,

    Right = 1,

    Bottom = 2,
}
