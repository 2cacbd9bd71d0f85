/*
 * Builds ordered lists of waypoint names that lead a vehicle from the start point to a parking
 * spot, and from a parking spot out to the away point. Underground spots get fixed routes. Surface
 * spots get routes assembled from the spot number, using a shared helper that gives the waypoint
 * beside each spot, and each assembled route is cached per spot number. Start must run before
 * either route method, since it creates both caches.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoutesTracer : Singleton<RoutesTracer>
{
    /// <summary>
    /// Cache of inbound routes keyed by parking spot number; the stored list itself is returned on
    /// later calls, so any edits a caller makes persist.
    /// </summary>
    private Dictionary<int, List<string>> routesByWaypointID;
    /// <summary>
    /// Cache of outbound routes, keyed and shared the same way as the inbound cache.
    /// </summary>
    private Dictionary<int, List<string>> awayRoutesByWaypointID;

    private void Start()
    {
        routesByWaypointID = new Dictionary<int, List<string>>();
        awayRoutesByWaypointID = new Dictionary<int, List<string>>();
    }

    public List<string> GetRouteFromInitToParkingSpot(Waypoint waypoint)
    {
        if(waypoint.isUndergroundParkingSpot)
        {
            // A new list is built on every call and is never cached.
            return new List<string>()
            {
                "init",
                "underground_turn_1",
                "underground_turn_2",
                "underground_turn_2_0",
                "underground_turn_2_1",
                "underground_turn_2_2",
                "underground_turn_3",
                "underground"
            };
        }
        else
        {
            var parkingSpotNumber = waypoint.GetParkingSpotNumber();
            if (routesByWaypointID.TryGetValue(parkingSpotNumber, out var waypoints)) return waypoints;
            var route = new List<string> { "init" };
            if (waypoint.id == "underground")
                route.Add("underground_turn_1");
            route.AddRange(new[]
            {
                "pass",
                "entrance",
                "waypoint00"
            });
            var lastWaypointNumber = GetPreParkingSpotWaypoint(parkingSpotNumber);
            // Spots 1 to 18 count as near; their routes pass waypoint19 and waypoint20, then count
            // waypoints up from 01.
            var isNearParkingSpot = parkingSpotNumber <= parkingsNumberFirst + parkingsNumberThird;
            if (isNearParkingSpot)
            {
                route.Add("waypoint19");
                route.Add("waypoint20");
            }
            // Far spots start counting at waypoint11; for example, spot 20 has last waypoint 12,
            // giving waypoint11, waypoint12, parkingSpot20.
            for (int i = isNearParkingSpot ? 1 : parkingsNumberFirst + 1; i <= lastWaypointNumber; i++)
            {
                // PadLeft keeps two digits, so 3 becomes "03".
                route.Add("waypoint" + i.ToString().PadLeft(2, '0'));
            }
            route.Add("parkingSpot" + parkingSpotNumber.ToString().PadLeft(2, '0'));
            routesByWaypointID.Add(parkingSpotNumber, route);
            return route;
        }
    }

    int parkingsNumberFirst = 10;
    int parkingsNumberThird = 8;
    /// <summary>
    /// Maps a spot number to the number of the waypoint just before it: spots 1–10 map to
    /// themselves, 11–18 subtract 9 (12 → 3), 19–26 subtract 8 (20 → 12), and higher numbers
    /// subtract 16 (30 → 14).
    /// </summary>
    int GetPreParkingSpotWaypoint(int waypoint)
    {
        if (waypoint <= parkingsNumberFirst + parkingsNumberThird)
        {
            return waypoint - ((waypoint > parkingsNumberFirst) ? parkingsNumberFirst - 1 : 0);
        }
        else return waypoint - ((waypoint > parkingsNumberFirst + parkingsNumberThird * 2) ? parkingsNumberThird * 2 : parkingsNumberThird);
    }

    public List<string> GetRouteFromParkingSpotToAwayWaypoint(Waypoint waypoint)
    {
        if (waypoint.isUndergroundParkingSpot)
        {
            return new List<string>()
            {
                "underground",
                "underground_turn_3",
                "underground_turn_4",
                "underground_turn_5",
                "underground_turn_5_1",
                "underground_turn_6",
                "underground_turn_7",
                "away"
            };
        }
        else
        {
            var parkingSpotNumber = waypoint.GetParkingSpotNumber();
            if (awayRoutesByWaypointID.TryGetValue(parkingSpotNumber, out var waypoints)) return waypoints;
            var route = new List<string>() { "init" };
            if (waypoint.id == "underground")
                route.Add("underground_turn_1");
            route.Add("parkingSpot" + parkingSpotNumber.ToString().PadLeft(2, '0'));
            var isNearParkingSpot = parkingSpotNumber <= parkingsNumberFirst + parkingsNumberThird;
            var firstWaypointNumber = GetPreParkingSpotWaypoint(parkingSpotNumber);
            // Outbound waypoints run from the spot's own waypoint up to waypoint10 for near spots
            // or waypoint18 for far ones; for example, spot 12 walks waypoint03 through
            // waypoint10, then waypoint21 and waypoint22.
            var lastWaypointNumber = isNearParkingSpot ? parkingsNumberFirst : parkingsNumberFirst + parkingsNumberThird;
            for (int i = firstWaypointNumber; i <= lastWaypointNumber; i++)
            {
                route.Add("waypoint" + i.ToString().PadLeft(2, '0'));
            }
            if (isNearParkingSpot)
            {
                route.Add("waypoint21");
                route.Add("waypoint22");
            }
            // Every surface route ends with the same four exit points.
            route.Add("waypoint23");
            route.Add("exit");
            route.Add("halfway_exit");
            route.Add("away");
            awayRoutesByWaypointID.Add(parkingSpotNumber, route);
            return route;
        }
    }
}
