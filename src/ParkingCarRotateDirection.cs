/// <summary>
/// Names the three directions a parking car can be turned to face.
/// </summary>
public enum ParkingCarRotateDirection
{
    Up,
    Right,
    Down
}
