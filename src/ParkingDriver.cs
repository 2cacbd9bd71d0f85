/*
 * Moves parking cars one waypoint at a time along routes from RoutesTracer, letting a car advance
 * only when its next waypoint is free. MoveParkingCar finds the next waypoint from the car's
 * source waypoint and route, checks it against every car in Parking, then moves the car and
 * retries all waiting cars. When a waypoint refuses arrivals, a coroutine keeps retrying waiting
 * cars until a deadline, which each refusal pushes 60 seconds ahead. The deadline and a running
 * flag are shared so that only one retry coroutine runs at a time.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ParkingDriver : Singleton<ParkingDriver>
{
    public Waypoint awayWaypoint;
    public Waypoint undergroundParkingSpot;
    public List<Waypoint> parkingSpots;
    public List<Waypoint> waypoints;

    public const double waitingTimeWhenNextCarCanArrive = 0.1;

    private const float waitingTimeForTryToMoveWaitingCars = 60f;
    private DateTime nextTimeWhenWaitingCarsShouldTryToMove;
    private bool coroutineIsRunning = false;

    public void MoveParkingCar(ParkingCar car, bool tryToMoveWaitingCars = true)
    {
        if (!car.IsReadyToMove())
        {
            return;
        }

        Waypoint currentWaypoint = car.sourceWaypoint;
        // The flag is inverted here, so a car with isMovingAway false follows the init-to-spot
        // route and a car with it true follows the spot-to-away route.
        Waypoint nextWaypoint = GetNextWaypointToParkingSpot(car.parkingSpot, currentWaypoint, !car.isMovingAway);
        if (!CarCanMoveToWaypoint(car, nextWaypoint))
        {
            return;
        }

        car.SetNextWaypoint(nextWaypoint);
        car.Move();

        if (tryToMoveWaitingCars)
        {
            MoveWaitingCars();
        }
    }

    private bool CarCanMoveToWaypoint(ParkingCar car, Waypoint nextWaypoint)
    {
        // The away waypoint and the underground spot skip all occupancy checks, so any number of
        // cars may head there at once.
        if (nextWaypoint.IsAwayWaypoint() || nextWaypoint.GetParkingSpotNumber() == Parking.undergroundParkingSpotNumber)
        {
            return true;
        }
        if (!nextWaypoint.CanCarArriveHere())
        {
            TryToMoveWaitingCarsInNearFuture();
            return false;
        }

        List<ParkingCar> cars = Parking.Instance.parkingCars;
        // The target is blocked if another car stands on it (as its source and not Moving) or
        // already targets it; a moving car that is leaving it does not block.
        foreach (ParkingCar c in cars)
        {
            if (c.id == car.id) continue;

            bool carOnSpotIsMoving = (c.state == ParkingCarState.Moving);

            bool carWillBeOnTargetSpot = (nextWaypoint == c.sourceWaypoint && !carOnSpotIsMoving);

            if (carWillBeOnTargetSpot || c.targetWaypoint == nextWaypoint)
            {
                return false;
            }
        }
        return true;
    }

    private void TryToMoveWaitingCarsInNearFuture()
    {
        // Only one coroutine is started, and later refusals just extend its deadline.
        nextTimeWhenWaitingCarsShouldTryToMove = DateTime.UtcNow.AddSeconds(waitingTimeForTryToMoveWaitingCars);
        if (!coroutineIsRunning)
        {
            StartCoroutine(TryToMoveWaitingCars());
        }
    }

    private IEnumerator TryToMoveWaitingCars()
    {
        coroutineIsRunning = true;
        while (DateTime.UtcNow < nextTimeWhenWaitingCarsShouldTryToMove)
        {
            MoveWaitingCars();
            // Between retries it waits 0.1 seconds plus one hop's travel time.
            float waitingTime = (float)waitingTimeWhenNextCarCanArrive + ParkingCar.timeToMoveFromOneWaypointToAnother;
            yield return new WaitForSeconds(waitingTime);
        }
        coroutineIsRunning = false;
    }

    private void MoveWaitingCars()
    {
        List<ParkingCar> cars = Parking.Instance.parkingCars;
        // Highest MovingPriority goes first. Within that, Init cars have their spot number
        // negated, so lower spots go first: spots 3 and 7 give keys -3 and -7, so 3 leads. Other
        // cars go highest spot first.
        var orderedCars = cars.OrderByDescending(car => car.MovingPriority())
                              .ThenByDescending(car => car.GetParkingSpotNumber() * ((car.state == ParkingCarState.Init) ? -1 : 1));
        foreach (ParkingCar c in orderedCars)
        {
            // Each successful move starts another nested pass over the waiting cars.
            MoveParkingCar(c, true);
        }
    }

    private Waypoint GetWaypointInList(List<Waypoint> list, string ID)
    {
        foreach (Waypoint c in list)
        {
            // Inactive waypoints are ignored, and the first match wins; if nothing matches, the
            // result is null.
            if (c.gameObject.activeInHierarchy && c.id == ID)
            {
                return c;
            }
        }
        return null;
    }

    internal Waypoint GetParkingSpotByNumber(int number)
    {
        if (number == Parking.undergroundParkingSpotNumber)
        {
            return undergroundParkingSpot;
        }

        // For example, 5 gives "parkingSpot05" and 12 gives "parkingSpot12".
        string waypointID = "parkingSpot" + number.ToString().PadLeft(2, '0');
        Waypoint w = GetWaypointInList(parkingSpots, waypointID);

        return w;
    }

    private Waypoint GetNextWaypointToParkingSpot(Waypoint target, Waypoint current, bool isMovingAway)
    {
        List<string> route = new List<string>();
        if (isMovingAway)
        {
            route = RoutesTracer.Instance.GetRouteFromInitToParkingSpot(target);
        }
        else
        {
            route = RoutesTracer.Instance.GetRouteFromParkingSpotToAwayWaypoint(target);
        }
        Waypoint nextWaypoint = GetNextWaypoint(route, current);
        return nextWaypoint;
    }

    private Waypoint GetNextWaypoint(List<string> route, Waypoint current)
    {
        // If current is null or not on the route, FindIndex returns -1, so the first route entry
        // is chosen; if current is the last entry, the indexing throws.
        int indexOfCurrent = route.FindIndex((string s) => s == current?.id);
        int indexOfNext = indexOfCurrent + 1;
        string idOfNext = route[indexOfNext];
        Waypoint nextWaypoint = GetWaypointByID(idOfNext);
        return nextWaypoint;
    }

    private Waypoint GetWaypointByID(string ID)
    {
        if (ID == "away")
        {
            return awayWaypoint;
        }
        // General waypoints are searched before parking spots.
        Waypoint w = GetWaypointInList(waypoints, ID);
        if (w != null)
        {
            return w;
        }
        w = GetWaypointInList(parkingSpots, ID);
        return w;
    }
}
