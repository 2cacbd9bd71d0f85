/*
 * Serializable production save data: all cars, the car being built, developed car ids (starting
 * with 0), and development end times by id.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ProductionData
{
	public List<CarInformation> cars = new List<CarInformation>();
    public int currentlyManufacturedCarId;
    public List<int> developedCars = new List<int>() { 0 };
    public Dictionary<int, DateTime> endOfDevelopment = new Dictionary<int, DateTime>();
}
