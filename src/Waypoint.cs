/*
 * Marks a point a car can be sent to. The point may be a regular or underground parking spot. Each
 * point keeps the time a car was last here, so a second arrival within 0.1 seconds is refused.
 */
using System;
using UnityEngine;

public class Waypoint : MonoBehaviour
{
    public string id;
    public bool isParkingSpot = false;
    public bool isUndergroundParkingSpot = false;
    public int parkingSpotNumber;
    public int sortingIndex = 0;
    public DateTime lastDateTimeCarWasHere;

    public int GetParkingSpotNumber()
    {
        if (!isParkingSpot) return -1;
        // Underground spots all report the one shared number from Parking instead of their own
        // parkingSpotNumber.
        if (isUndergroundParkingSpot) return Parking.undergroundParkingSpotNumber;
        else return parkingSpotNumber;        
    }

    public bool CanCarArriveHere()
    {
        // A car recorded 0.05 s ago gives a gap of 0.05, which is at most 0.1, so the arrival is
        // refused. The default DateTime gives a huge gap and returns true.
        if ((DateTime.UtcNow - lastDateTimeCarWasHere).TotalSeconds <= 0.1) return false;
        return true;
    }

    public bool IsAwayWaypoint()
    {
        if (id == "away") return true;
        return false;
    }
}
