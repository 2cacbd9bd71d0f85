/// <summary>
/// A new car is Empty (0) and ready to move; Init is the same state for a car placed again at the entry.
/// </summary>
public enum ParkingCarState
{
    Empty,
    Init = Empty,
    Moving,
    Ready,
    Parked,
    WaitingToLeave
}
