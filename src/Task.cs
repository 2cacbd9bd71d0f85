/*
 * Holds one job of building a number of cars, with a duration in seconds and prices; Start records
 * the begin time, and FinishTime adds the duration to it.
 */
using System;

public class Task
{
    public int carId;
    public string carName;
    public int numberOfCarsToBuild;
    public float time;
    public DateTime startedAt;

    public int priceMoney;
    public int priceFans;
    public int priceCrystals;

    public void Start()
    {
        startedAt = Player.DateTimeUtcNow();
    }

    public Task(int carId, string carName, int numberOfCarsToBuild, float time, int priceMoney, int priceCrystals)
    {
        this.carId = carId;
        this.carName = carName;
        this.numberOfCarsToBuild = numberOfCarsToBuild;
        this.time = time;
        this.priceMoney = priceMoney;
        this.priceCrystals = priceCrystals;
    }

    /// <summary>
    /// Before Start runs, startedAt is default(DateTime), so the result is that minimum plus time.
    /// </summary>
    public DateTime FinishTime() { return startedAt.AddSeconds(time); }
}
