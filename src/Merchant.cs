/*
 * Schedules and shows a merchant animation on the parking screen. Start loads the saved
 * MerchantData from Player and picks a first appearance time only once. It then runs a coroutine
 * that each minute shows the animation if three things hold: the saved time has passed, the
 * animation isn't shown, and enough cars are parked. Clicking its child buttons opens the merchant
 * panel. Hide and OnCarWasRemoved remove the animation and push the next time forward, and each
 * new time is saved through Player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Merchant : Singleton<Merchant>
{
	private const float MinMinutesToAppearance = 5f;

	private const float MaxMinutesToAppearance = 15f;

	private const float MinutesToAddAfterCarRemoved = 1f;

	private const float CheckIntervalSeconds = 60f;

	private GameObject animation;

	public MerchantData data;

	private int MinCountForAppearnace = 8;

	private bool IsEnoughParkingCars()
	{
		return Singleton<Parking>.Instance.data.parkingCars.Count >= MinCountForAppearnace;
	}

	private void DestroyAnimation()
	{
		UnityEngine.Object.Destroy(animation);
		animation = null;
	}

	private DateTime nextDateTimeOfAppearance
	{
		get
		{
			return data.nextDateTimeOfAppearance;
		}
	}

	public void Hide()
	{
		DestroyAnimation();
		// Subtracting the position from itself resets it to zero, undoing the shift made by
		// MoveAnimationToTheRight.
		base.transform.localPosition -= base.transform.localPosition;
		SetNextDateTimeOfAppearance(GetNextDateTimeOfAppearance());
	}

	public void MoveAnimationToTheRight()
	{
		// Shift is 160 minus 130 times (1 - aspectDiffrence), so aspectDiffrence 1 gives 160 and 0
		// gives 30.
		float num = (1f - Singleton<TransformWorldPositionToRectTransformPosition>.Instance.aspectDiffrence) * 130f;
		base.transform.localPosition += new Vector3(160f - num, 0f, 0f);
	}

	private bool dateWasSelected
	{
		get
		{
			return data.dateWasSelected;
		}
	}

	public bool AnimationIsVisible()
	{
		return animation != null;
	}

	private bool IsItTimeToDisplay()
	{
		return nextDateTimeOfAppearance < Singleton<Player>.Instance.dateTime;
	}

	private void Start()
	{
		data = Singleton<Player>.Instance.merchantData;
		// The flag keeps a saved appearance time from being replaced on later starts.
		if (!dateWasSelected)
		{
			data.dateWasSelected = true;
			SetNextDateTimeOfAppearance(GetNextDateTimeOfAppearance());
		}
		StartCoroutine(ShowCoroutine());
	}

	private void SetNextDateTimeOfAppearance(DateTime dateTime)
	{
		data.nextDateTimeOfAppearance = dateTime;
		Singleton<Player>.Instance.SaveMerchant(data);
	}

	public void ShowPanel()
	{
		try
		{
			if (!Singleton<PanelManager>.Instance.IsPanelVisible(Panel.Merchant))
			{
				MoveAnimationToTheRight();
				Singleton<MerchantPanel>.Instance.ShowPanel();
			}
		}
		catch
		{
			DestroyAnimation();
			Singleton<ReportProblem>.Instance.ReportKnownProblem(Problem.ParkingCars);
		}
	}

	private DateTime GetNextDateTimeOfAppearance()
	{
		// Example: a roll of 10 with acceleration 2 schedules 20 minutes after the player's
		// current time.
		return Singleton<Player>.Instance.dateTime.AddMinutes(UnityEngine.Random.Range(MinMinutesToAppearance, MaxMinutesToAppearance) * Singleton<Player>.Instance.acceleration);
	}

	private void ShowAnimation()
	{
		animation = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Animations/Mechant animation"), base.transform);
		foreach (Transform item in animation.transform)
		{
			item.gameObject.GetComponent<Button>().onClick.AddListener(ShowPanel);
		}
		Singleton<Sounds>.Instance.PlaySound(SoundName.Merchant);
	}

	private IEnumerator ShowCoroutine()
	{
		while (true)
		{
			// The wait comes before the check, so the earliest appearance is a minute after Start.
			yield return new WaitForSeconds(CheckIntervalSeconds);
			if (IsItTimeToDisplay() && !AnimationIsVisible() && IsEnoughParkingCars())
			{
				ShowAnimation();
			}
		}
	}

	public void OnCarWasRemoved()
	{
		if (!IsEnoughParkingCars() && AnimationIsVisible())
		{
			DestroyAnimation();
			// Postpones from the old scheduled time, not from now: at acceleration 3 it moves 3
			// minutes later.
			SetNextDateTimeOfAppearance(nextDateTimeOfAppearance.AddMinutes(MinutesToAddAfterCarRemoved * Singleton<Player>.Instance.acceleration));
		}
	}
}
