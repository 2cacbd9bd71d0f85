/*
 * Holds one parking's state: level, spot count (default 10), upgrade timer fields and a list of
 * car entries that starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParkingData
{
    public int level;
    public int parkingSpotsNumber = 10;
    public float upgradingTimePassed;
    public float upgradingTimeInSeconds;
    public bool upgradingInProgress;
    public int numberOfCreatedCars;
    public List<ParkingCarData> parkingCars = new List<ParkingCarData>();
}
