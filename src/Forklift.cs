/*
 * Animates a forklift that drives to a route end picked from the storehouse level, swaps its
 * carried box for a dropped box, lowers that box, waits, then drives back and restores the carried
 * box. Tween completion callbacks chain the steps: DriveForward, ReachedStorehouse, LowerBox, the
 * DriveBackward coroutine, then HideCarriedBox. isDriving stays true for the whole trip, so
 * TryToDrive ignores calls until the return finishes.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Forklift : Singleton<Forklift>
{
	public GameObject boxcarriedByForklift;

	public GameObject leftBox;

	public GameObject routeEnd;

	public GameObject routeEndStorehouseLevelLowerThan20;

	public GameObject routeEndStorehouseLevelLowerThan40;

	public GameObject routeEndStorehouseGreaterEqual40;

	private Vector3 startPosition;

	private Vector3 leftBoxRaisedPosition;

	private Vector3 leftBoxLoweredPosition;

	private Vector3 leftBoxOffsetFromRouteEnd;

	private bool isDriving;

	/// <summary>
	/// SetSpeedBased makes this units per second, not a duration.
	/// </summary>
	private float driveSpeed = 0.85f;

	/// <summary>
	/// At lowerSpeed 0.05 this drop takes 0.625 s, longer than the 0.4 s delay, so the forklift
	/// starts back while the box is still sinking.
	/// </summary>
	private Vector3 lowerOffset = new Vector3(0f, 0.03125f, 0f);

	private float lowerSpeed = 0.05f;

	private void DriveForward()
	{
		isDriving = true;
		base.transform.DOMove(routeEnd.transform.position, driveSpeed, snapping: false).SetSpeedBased().SetEase(Ease.OutCubic)
			.OnComplete(ReachedStorehouse);
	}

	private void ReachedStorehouse()
	{
		LeaveBox();
		LowerBox();
	}

	private void LowerBox()
	{
		// Resetting to the raised position makes every trip lower from the same height.
		leftBox.transform.position = leftBoxRaisedPosition;
		leftBox.transform.DOMove(leftBoxLoweredPosition, lowerSpeed, snapping: false).SetSpeedBased().SetEase(Ease.Linear);
		float num = 0.4f;
		StartCoroutine(DriveBackward(num));
	}

	private IEnumerator DriveBackward(float delay)
	{
		yield return new WaitForSeconds(delay);
		base.transform.DOMove(startPosition, driveSpeed, snapping: false).SetSpeedBased().SetEase(Ease.InCubic)
			.OnComplete(HideCarriedBox);
	}

	private void HideCarriedBox()
	{
		isDriving = false;
		leftBox.SetActive(value: false);
		boxcarriedByForklift.SetActive(value: true);
	}

	private void LeaveBox()
	{
		boxcarriedByForklift.SetActive(value: false);
		leftBox.SetActive(value: true);
	}

	public void UpdateRouteEndAndLeftBoxPosition()
	{
		// Uses level + 1: level 18 gives 19 and the first point; level 19 gives 20 and the second.
		if (Singleton<Storehouse>.Instance.level + 1 < 20)
		{
			routeEnd.transform.position = routeEndStorehouseLevelLowerThan20.transform.position;
		}
		else if (Singleton<Storehouse>.Instance.level + 1 < 40)
		{
			routeEnd.transform.position = routeEndStorehouseLevelLowerThan40.transform.position;
		}
		else
		{
			routeEnd.transform.position = routeEndStorehouseGreaterEqual40.transform.position;
		}
		leftBoxRaisedPosition = routeEnd.transform.position + leftBoxOffsetFromRouteEnd;
		leftBoxLoweredPosition = leftBoxRaisedPosition - lowerOffset;
	}

	private void Start()
	{
		startPosition = base.transform.position;
		leftBoxRaisedPosition = leftBox.transform.position;
		leftBoxLoweredPosition = leftBoxRaisedPosition - lowerOffset;
		// Must run before UpdateRouteEndAndLeftBoxPosition moves routeEnd, or the offset would be
		// measured from the moved point.
		leftBoxOffsetFromRouteEnd = leftBoxRaisedPosition - routeEnd.transform.position;
		UpdateRouteEndAndLeftBoxPosition();
	}

	public void TryToDrive()
	{
		if (!isDriving)
		{
			DriveForward();
		}
	}
}
