/*
 * Moves one car sprite along waypoints with DOTween and keeps its state in a ParkingCarData. A
 * caller sets the next target with SetNextWaypoint, which turns the sprite and sets draw order,
 * and then calls Move. Move must come second because it reads targetWaypoint. On arrival,
 * ArrivedToWaypoint does one of three things: it removes the car at an away waypoint, parks it at
 * a parking spot, or marks it Ready and returns it to ParkingDriver for the next leg. The public
 * properties read from data, which is also where state, rotation, sorting order and parking-spot
 * id are written.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class ParkingCar : MonoBehaviour
{
    /// <summary>
    /// Because the tween is speed-based, this value is a speed in units per second scaled by
    /// OfflineIncomeManager.timeScale, not a duration.
    /// </summary>
    public float speed = 1.55555f;
    public const float timeToMoveFromOneWaypointToAnother = 1f;
    public SpriteRenderer graphics;
    [HideInInspector]
    public Waypoint sourceWaypoint;
    [HideInInspector]
    public Waypoint targetWaypoint;
    [HideInInspector]
    public ParkingCarData data = new ParkingCarData();


    [HideInInspector]
    public Waypoint parkingSpot;
    [HideInInspector]
    public bool soldToMerchant = false;

    [HideInInspector]
    public int id
    {
        get
        {
            return data.id;
        }
    }
    [HideInInspector]
    public int typeId
    {
        get
        {
            return data.typeId;
        }
    }
    [HideInInspector]
    public long price
    {
        get
        {
            return data.price;
        }
    }
    [HideInInspector]
    public float sellingTime
    {
        get
        {
            return data.sellingTime;
        }
    }
    [HideInInspector]
    public ParkingCarState state
    {
        get
        {
            return data.state;
        }
    }
    [HideInInspector]
    public bool isMovingAway
    {
        get
        {
            return data.isMovingAway;
        }
    }
    ParkingCarRotateDirection rotateDirection
    {
        get
        {
            return data.rotateDirection;
        }
    }

    void Start()
    {
        // The listener re-applies visibility whenever speed-up is toggled, and the direct call
        // sets it for the current mode.
        EventManager.AddListener("speedUpOnChanged", UpdateVisiblityOfSprite);
        UpdateVisiblityOfSprite();
    }

    void UpdateVisiblityOfSprite()
    {
        // While speed-up is on, the sprite's alpha is 0, so it is hidden but still exists and
        // moves.
        graphics.color = new Color(1, 1, 1, Singleton<OfflineIncomeManager>.Instance.isSpeedUpOn() ? 0 : 1);
    }

    public void Move()
    {
        data.state = ParkingCarState.Moving;
        Vector3 position = targetWaypoint.transform.position;
        transform.DOMove(position, speed * OfflineIncomeManager.timeScale).SetSpeedBased(true).SetEase(Ease.Linear).OnComplete(ArrivedToWaypoint);
    }

    void ArrivedToWaypoint()
    {
        targetWaypoint.lastDateTimeCarWasHere = DateTime.UtcNow;
        // Branches are checked in order, so an away waypoint wins even when it is also a parking
        // spot, and a car that is moving away drives past parking spots.
        if (targetWaypoint.IsAwayWaypoint())
        {
            Singleton<Parking>.Instance.RemoveCar(this);
        }
        else if (targetWaypoint.isParkingSpot && !isMovingAway)
        {
            sourceWaypoint = targetWaypoint;
            targetWaypoint = null;
            data.state = ParkingCarState.Parked;
            CarWasParked();
        }
        else
        {
            sourceWaypoint = targetWaypoint;
            targetWaypoint = null;
            data.state = ParkingCarState.Ready;
            // Passing true asks ParkingDriver to pick the next leg at once, which chains the moves
            // until the car parks or leaves.
            Singleton<ParkingDriver>.Instance.MoveParkingCar(this, true);
        }
    }

    void CarWasParked()
    {
        Singleton<Parking>.Instance.appearance.UpdateParkingIsFullLabel();
        Singleton<CarSeller>.Instance.StartSellingNextCar();
        Singleton<Player>.Instance.SaveParking(Singleton<Parking>.Instance.data);
        Singleton<Tutorial>.Instance.TryToShow(TutorialStep.CarParked);
    }

    void UpdateSortingOrder()
    {
        // This falls back to the parking spot when there is no target. For example, a sortingIndex
        // of 5 gives 15, and that value is kept in data as well as on the renderer.
        int sortingOrder = 10 + (targetWaypoint ?? parkingSpot).sortingIndex;
        graphics.sortingOrder = sortingOrder;
        data.sortingOrder = sortingOrder;
    }

    void RotateCar(Vector3 pos)
    {
        ParkingCarRotateDirection newRotateDirection = GetRotateDirection(pos);
        if (rotateDirection == newRotateDirection)
            return;

        data.rotateDirection = newRotateDirection;

        UpdateSprite();
    }

    ParkingCarRotateDirection GetRotateDirection(Vector3 pos)
    {
        // A car waiting to leave always faces Down, whatever the target's position.
        if (state == ParkingCarState.WaitingToLeave)
            return ParkingCarRotateDirection.Down;

        // A target to the right and lower gives Right. A target to the right but not lower gives
        // Up. Anything else gives Down.
        if (transform.position.x - pos.x < 0)
        {
            if (transform.position.y - pos.y > 0)
                return ParkingCarRotateDirection.Right;
            return ParkingCarRotateDirection.Up;
        }
        else
        {
            return ParkingCarRotateDirection.Down;
        }
    }

    public void UpdateSprite()
    {
        Sprite[] sprites = Resources.LoadAll<Sprite>("Sprites/Cars");
        // Each car type has two frames. With typeId 3, Up uses index 6, while Down and Right use
        // index 7. flipX is set for everything except Right.
        int spriteIndex = typeId * 2;

        if (rotateDirection != ParkingCarRotateDirection.Up)
            spriteIndex++;

        graphics.sprite = sprites[spriteIndex];
        graphics.flipX = rotateDirection != ParkingCarRotateDirection.Right;
    }


    internal void SetNextWaypoint(Waypoint nextWaypoint)
    {
        targetWaypoint = nextWaypoint;
        RotateCar(nextWaypoint.transform.position);
        UpdateSortingOrder();
    }

    public void SetParkingSpot(Waypoint parkingSpot)
    {
        this.parkingSpot = parkingSpot;
        data.parkingSpotId = parkingSpot.id;
    }


    public int GetParkingSpotNumber()
    {
        // A car with no assigned spot returns -1.
        return parkingSpot == null ? -1 : parkingSpot.GetParkingSpotNumber();
    }

    public bool IsReadyToMove()
    {
        return state == ParkingCarState.Empty || state == ParkingCarState.Ready || state == ParkingCarState.WaitingToLeave;
    }

    /// <summary>
    /// The priority is a boxed int. Empty gives 1, Ready gives 2 and WaitingToLeave gives 3, then
    /// moving away gives 4 and every other case gives 0.
    /// </summary>
    public object MovingPriority()
    {
        if (state == ParkingCarState.Empty)
            return 1;

        if (state == ParkingCarState.Ready)
            return 2;

        if (state == ParkingCarState.WaitingToLeave)
            return 3;

        if (isMovingAway)
            return 4;

        return 0;
    }
}
