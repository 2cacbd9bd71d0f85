/*
 * A MonoBehaviour that carries one car subassembly along a fixed chain of waypoints: stands, two
 * turns, quality control and an exit. Its persistent progress (target waypoint, upgrade level,
 * skip flag, material price, ideal points) lives in the shared SubassemblyData, and the properties
 * below only read it. MoveToNextWaypoint advances the index, saves, and starts Move, which acts on
 * the waypoint it reaches. Turns and skip mode keep moving, index 8 starts quality control, index
 * 9 ends the object, and the rest hand it to a stand. UpgradeCompleted decides whether it leaves
 * its stand at once.
 */
using Assets.Scripts.Production_line.OfflineIncome;
using Fabric.Crashlytics;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Subassembly : MonoBehaviour
{

	
	[HideInInspector]
	public SubassemblyData data = new SubassemblyData();

	[HideInInspector]
	public SubassemblyState state
	{
		get
		{
			return data.state;
		}
	}

	[HideInInspector]
	public int upgradeLevel
	{
		get
		{
			return data.upgradeLevel;
		}
	}

	[HideInInspector]
	public CarInformation carInformation
	{
		get
		{
			return data.carInformation;
		}
	}

	private int targetWaypoint
	{
		get
		{
			return data.targetWaypoint;
		}
	}

	private bool skipRestOfStands
	{
		get
		{
			return data.skipRestOfStands;
		}
	}

	public int idealPoints
	{
		get
		{
			return data.idealPoints;
		}
	}

	/// <summary>
	/// Indexed directly by targetWaypoint, so it needs at least 10 entries to reach index 9.
	/// </summary>
	public List<Transform> waypoints;
	public List<Sprite> spritesFullCarUpgrade;
	/// <summary>
	/// Parallel to spritesFullCarUpgrade: entry i gives the flip for sprite i.
	/// </summary>
	public List<bool> flipXFullCarUpgrade;
	public List<Sprite> spritesWhenStandWasSkipped;
	public float speed;
	public SpriteRenderer spriteRenderer;

	private long priceOfMaterials
	{
		get
		{
			return data.priceOfMaterials;
		}
	}

	public Stand GetStand()
	{
		// Maps waypoint indices to stand slots: 1 goes to stands[0], and 3 to 5 go to stands[1] to
		// stands[3] (e.g. 4 gives stands[2]). Any other index, such as 7, falls through to
		// stands[4].
		if (targetWaypoint == 1)
			return Singleton<ProductionController>.Instance.stands[0];
		else if (targetWaypoint >= 3 && targetWaypoint <= 5)
			return Singleton<ProductionController>.Instance.stands[targetWaypoint - 2];
		else return Singleton<ProductionController>.Instance.stands[4];
	}

	public int GetTapsNeeded()
	{
		// Convert.ToInt32 rounds to the nearest integer, ties to even, rather than truncating. For
		// example, 10 taps times 0.75 gives 7.5, which becomes 8.
		return System.Convert.ToInt32(carInformation.features[CarParams.Taps] * carInformation.AccelerationOfConstructionTime());
	}

	private void ShowPrice(long value)
	{
		transform.Find("Canvas/Text").GetComponent<TextMeshProUGUI>().text = DisplayedAmount.GetDisplayedAmount(value);
	}

	private bool NextStandIsReady()
	{
		// upgradeLevel equals the index of the stand after the current one. Past the end of the
		// list there is no next stand, so this reports false instead of indexing out of range.
		if (upgradeLevel >= Singleton<ProductionController>.Instance.stands.Count)
			return false;

		var standState = Singleton<ProductionController>.Instance.stands[upgradeLevel].state;

		return standState == StandState.Ready;
	}

	private bool NextStandWasBuilt()
	{
		if (upgradeLevel >= Singleton<ProductionController>.Instance.stands.Count)
			return false;

		var standState = Singleton<ProductionController>.Instance.stands[upgradeLevel].state;

		// A stand still for sale or under construction counts as not built. Every other state
		// counts as built.
		var standWasAlreadyBuilt = standState != StandState.Available &&
								   standState != StandState.Building;

		return standWasAlreadyBuilt;
	}

	private bool NextStandHasMaterials()
	{
		return Singleton<ProductionController>.Instance.stands[upgradeLevel].state !=
			   StandState.NoMaterials;
	}

	private bool RestOfStandsIsEmpty()
	{
		// Returns true when no stand from the next one onward is in Production.
		for (var i = upgradeLevel; i < Singleton<ProductionController>.Instance.numberOfStands; i++)
			if (Singleton<ProductionController>.Instance.stands[i].state ==
				StandState.Production)
				return false;

		return true;
	}

	public bool UpgradeCompleted(bool inUpgradeProcess, long priceOfInstalledParts)
	{
		// Ideal points grow only during an upgrade pass, capped at the number of stands.
		if (inUpgradeProcess && data.idealPoints < Singleton<ProductionController>.Instance.numberOfStands)
			data.idealPoints++;

		var isPaintAnimationShown = false;
		data.priceOfMaterials += priceOfInstalledParts;

		// Because && binds tighter than ||, this reads (waypoint 7 and quality control empty) or
		// next stand ready. Leaving waypoint 7 also counts one built car for the achievement.
		if (NextStandIsFinal() && Singleton<QualityControlStand>.Instance.IsEmpty() ||
			NextStandIsReady())
		{
			if (NextStandIsFinal()) Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.BuildCar);
			isPaintAnimationShown = true;
			MoveToNextWaypoint(false);
		}
		else if (!NextStandIsFinal())
		{
			// Sets skip mode when the next stand is unbuilt, or when it lacks materials and
			// nothing downstream is producing. If the stand is unbuilt, the || short-circuits, so
			// NextStandHasMaterials only indexes a stand that NextStandWasBuilt has already
			// bounds-checked.
			if (!NextStandWasBuilt() || !NextStandHasMaterials() && RestOfStandsIsEmpty())
			{
				isPaintAnimationShown = true;
				data.skipRestOfStands = true;
				MoveToNextWaypoint(false);
			}
		}

		// True exactly when the subassembly left its stand.
		return isPaintAnimationShown;
	}

	#region Waypoints graph

	public void MoveToNextWaypoint(bool inUpgradeProcess)
	{
		spriteRenderer.enabled = true;
		// The incremented index is saved before the coroutine starts.
		data.targetWaypoint++;
		// Base speed is scaled by the offline time scale and the production-line quick upgrade.
		StartCoroutine(Move(speed * OfflineIncomeManager.timeScale * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.ProductionLine, true, false),
			inUpgradeProcess));
		Singleton<Player>.Instance.SaveSubassemblies(Singleton<Subassemblies>.Instance.data);
	}

	private bool CurrentWaypointIsFirstStand()
	{
		return targetWaypoint == 1;
	}

	bool CurrentWaypointIsFirstTurn()
	{
		return targetWaypoint == 2;
	}

	private bool CurrentWaypointIsSecondTurn()
	{
		return targetWaypoint == 6;
	}

	bool WaypointIsNotStand()
	{
		return CurrentWaypointIsFirstTurn() || CurrentWaypointIsSecondTurn();
	}

	bool CurrentWaypointIsFourthStand()
	{
		return targetWaypoint == 5;
	}

	bool CurrentWaypointIsFinalStand()
	{
		return targetWaypoint == 7;
	}

	private bool CurrentWaypointIsQualityControl()
	{
		return targetWaypoint == 8;
	}

	private bool NextStandIsFinal()
	{
		return targetWaypoint == 7;
	}

	private bool NoMoreWaypoints()
	{
		return targetWaypoint == 9;
	}

	public void UpdateSavedAppearanceFullUpgrade()
	{
		// Restores the sprite for a saved upgrade level. Levels 1 to 4 use sprites 0, 2, 3 and 5;
		// other levels leave the sprite unchanged.
		if (upgradeLevel == 1)
		{
			spriteRenderer.sprite = spritesFullCarUpgrade[0];
			if (!CurrentWaypointIsFirstStand())
				spriteRenderer.flipX = true;
		}
		else if (upgradeLevel == 2)
		{
			spriteRenderer.sprite = spritesFullCarUpgrade[2];
		}
		else if (upgradeLevel == 3)
		{
			spriteRenderer.sprite = spritesFullCarUpgrade[3];
		}
		else if (upgradeLevel == 4)
		{
			spriteRenderer.sprite = spritesFullCarUpgrade[5];
			if (CurrentWaypointIsFourthStand())
				spriteRenderer.flipX = true;
		}
	}

	public void UpdateAppearanceFullUpgrade()
	{
		// The sprite index is the reached waypoint minus one; e.g. waypoint 2 uses sprite 1. One
		// past the list shows the finished car flipped, and anything beyond that changes nothing.
		if (targetWaypoint - 1 < spritesFullCarUpgrade.Count)
		{
			spriteRenderer.sprite = spritesFullCarUpgrade[targetWaypoint - 1];
			spriteRenderer.flipX = flipXFullCarUpgrade[targetWaypoint - 1];
		}
		else if (targetWaypoint - 1 == spritesFullCarUpgrade.Count)
		{
			spriteRenderer.sprite = GetCarSprite();
			spriteRenderer.flipX = true;
		}
	}

	private void UpdateAppearanceWhenStandWasSkipped()
	{
		// An out-of-range upgrade level is reported to Crashlytics, and the previous sprite stays.
		try
		{
			spriteRenderer.sprite = spritesWhenStandWasSkipped[upgradeLevel - 1];
			spriteRenderer.flipX = false;
		}
		catch (System.Exception ex)
		{
			Crashlytics.RecordCustomException(ex.Message, "Upgrade level: " + upgradeLevel, ex.StackTrace);
		}
	}

	Sprite GetCarSprite()
	{
		// Loads the whole folder on every call and takes element id*2; e.g. id 3 gives element 6.
		var sprites = Resources.LoadAll<Sprite>("Sprites/Cars");
		var idOfCarPicture = carInformation.id * 2;
		return sprites[idOfCarPicture];
	}

	#endregion

	#region Move coroutines

	private IEnumerator Move(float speed, bool inUpgradeProcess)
	{
		// Raises draw order at quality control.
		if (CurrentWaypointIsQualityControl())
			spriteRenderer.sortingOrder = 103;
		var target = waypoints[targetWaypoint].position;
		// During an upgrade pass the object jumps straight to the waypoint. Otherwise it steps
		// each frame until MoveTowards lands exactly on the target.
		if (inUpgradeProcess)
			transform.position = target;
		else
		{
			data.state = SubassemblyState.Moving;
			while (transform.position != target)
			{
				transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
				yield return null;
			}
		}

		if (NoMoreWaypoints())
		{
			// Skipped subassemblies are dropped without creating a parking car.
			if (!skipRestOfStands)
				Singleton<Parking>.Instance.CreateParkingCar(this);
			Singleton<Subassemblies>.Instance.data.subassemblies.Remove(data);
			Singleton<Player>.Instance.SaveSubassemblies(Singleton<Subassemblies>.Instance.data);
			Destroy(gameObject);
			Singleton<Bankruptcy>.Instance.OnMoneyAmountChanged();
		}
		else if (WaypointIsNotStand() || skipRestOfStands)
		{
			// In skip mode the full-upgrade sprite is shown only at the first turn; the second
			// turn shows the skipped-stand sprite.
			if (!skipRestOfStands || CurrentWaypointIsFirstTurn())
				UpdateAppearanceFullUpgrade();
			else if (CurrentWaypointIsSecondTurn())
				UpdateAppearanceWhenStandWasSkipped();
			if (CurrentWaypointIsFinalStand() && skipRestOfStands)
			{
				// A skipped subassembly is sold at waypoint 7 for ten times its price. Then it
				// keeps moving: at 8 skip mode sends it through this branch again, bypassing
				// quality control, and at 9 it is removed.
				var priceOfSubassembly = data.GetPrice() * 10;
				Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
				priceOfSubassembly = Singleton<CarSeller>.Instance.GetCarOrSubassemblyPrice(priceOfSubassembly);
				Player.AddMoney(priceOfSubassembly, 0f);
				data.wasPaid = true;
				ShowPrice(priceOfSubassembly);
				Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(priceOfSubassembly,
					PositionsConverter.ConvertCurrentWorldPositionToScreenPosition(transform.position),
					CurrencyAnimType.Money, CanvasType.BelowUI);
			}
			MoveToNextWaypoint(false);
		}
		else if (CurrentWaypointIsQualityControl())
		{
			StartCoroutine(Singleton<QualityControlStand>.Instance.StartWork(this));
		}
		else
		{
			var stand = GetStand();
			// If the stand is busy, the subassembly is sold at its plain price and destroyed
			// instead of waiting.
			if (stand.subassembly == null)
			{
				GetStand().SubassemblyArrived(this, inUpgradeProcess);
				data.state = SubassemblyState.Upgrading;
				Singleton<Player>.Instance.SaveSubassemblies(Singleton<Subassemblies>.Instance.data);
			}
			else
			{
				Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
				Player.AddMoney(data.GetPrice(), 0f);
				Singleton<Subassemblies>.Instance.data.subassemblies.Remove(data);
				Singleton<Player>.Instance.SaveSubassemblies(Singleton<Subassemblies>.Instance.data);
				Destroy(gameObject);
			}
		}
	}

	#endregion
}
