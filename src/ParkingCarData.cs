/// <summary>
/// Holds one parking car's fields and answers whether the car was entering the lot or was already
/// parked.
/// </summary>
public class ParkingCarData
{
    public int id;

    public int typeId;

    public string parkingSpotId;

    public ParkingCarState state;

    public float sellingTime;

    public long price;

    public int idealPoints;

    public int sortingOrder;

    public ParkingCarRotateDirection rotateDirection;

    public bool isMovingAway;

    public bool WasEnteringParking()
    {
        // Zero, Ready and Moving all count as entering, but only while isMovingAway is false,
        // since a car in those states may also be leaving.
        return (this.state == 0 || this.state == ParkingCarState.Ready || this.state == ParkingCarState.Moving) && this.isMovingAway == false;
    }

    public bool WasParked()
    {
        return this.state == ParkingCarState.Parked;
    }
}
