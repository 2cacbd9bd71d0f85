/*
 * Runs a singleton storehouse that holds raw materials for each production stand, caps their total
 * by a capacity, and raises that capacity through timed upgrades. Saved state lives in the data
 * object taken from Player in Start, and the read-only properties read through it, so they are
 * only usable after Start. An upgrade is a coroutine loop that adds the production controller's
 * frequency to the elapsed time on each tick and saves. Once the target time is reached,
 * UpgradingCompleted raises capacity and level. Material methods take 1-based stand numbers and
 * turn them into 0-based dictionary keys.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Production_line.OfflineIncome;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.Serialization;

public class Storehouse : Singleton<Storehouse> {	
	/// <summary>
	/// UpdateCanAddMaterials sets this static flag false for 0.1 seconds, so every instance sees
	/// quick-button additions blocked for that short window.
	/// </summary>
	public static bool canAddMaterialsWithQuickButton = true;
	
	public StorehouseAppearance appearance;

	public Dictionary<int, RawMaterial> rawMaterials;
	public StorehouseData data;
	
	[HideInInspector] public int maxLevel = 49;
	[HideInInspector] public int maxCapacity;
	
	[HideInInspector] public List<int> maxCapacitiesOnEraChange;
	[HideInInspector] public long upgradingPrice;
	[HideInInspector] public int skipCrystalsMaxPrice;
	[HideInInspector] public PayButton payButton;

	bool _offlineTimeAdded;

	/// <summary>
	/// Capacity gained per upgrade, picked by (level + 1) / 5 in GetAddedCapacity; the ten entries
	/// reach level 48, since (48 + 1) / 5 = 9.
	/// </summary>
	readonly List<int> _addedCapacityByLevel = new List<int>{10, 20, 50, 100, 200, 400, 750, 1000, 1500, 2000};

	[HideInInspector]
	public int level
	{
		get { return data.level; }
	}
	
	[HideInInspector]
	public float upgradingTimeInSeconds
	{
		get { return data.upgradingTimeInSeconds; }
	}
	
	[HideInInspector]
	public int capacity
	{
		get { return data.capacity; }
	}

	[HideInInspector]
	public float upgradingTimePassed
	{
		get { return data.upgradingTimePassed; }
	}

	[HideInInspector]
	public bool upgradingInProgress
	{
		get { return data.upgradingInProgress; }
	}
	
	void Start()
	{
		data = Player.Instance.storehouseData;
		StartCoroutine(UpdateAppearanceInNextFrame());
		
		if (data.upgradingInProgress)
		{
			ContinueUpgrading();
		}
		
		// Needs data to be set first, because the projection starts from the current stored level
		// and capacity.
		maxCapacity = GetCapacity(maxLevel);
		maxCapacitiesOnEraChange = new List<int>{0, 190, 940, 3940, 12690, 28190};
		// The lookups below index this dictionary directly, so a stand with no entry throws
		// KeyNotFoundException.
		rawMaterials = new Dictionary<int, RawMaterial>();
	}

	IEnumerator UpdateAppearanceInNextFrame()
	{
		yield return null;
		appearance.UpdateAppearance();
	}

	/// <summary>
	/// Effective capacity is the stored base plus the bonus amount plus the quick-upgrade value
	/// converted to int.
	/// </summary>
	public int GetCapacity()
	{
		return capacity + Bonuses.Instance.GetAddedStorehouseUpgrade() + 
		       System.Convert.ToInt32(QuickUpgrades.Instance.GetUpgrade(QuickUpgradeType.StorehouseCapacity, false, false));
	}

	/// <summary>
	/// Projects base capacity by adding the increment of each level from the current one up to
	/// upToLevel - 2; at level 0 with upToLevel 49 it adds GetAddedCapacity(0) through
	/// GetAddedCapacity(47). Bonuses are not included.
	/// </summary>
	int GetCapacity(int upToLevel)
	{
		var capacity = this.capacity;

		for (var i = level; i < upToLevel - 1; i++)
		{
			capacity += GetAddedCapacity(i);
		}

		return capacity;
	}

	/// <summary>
	/// Example: level 3 gives (3 + 1) / 5 = 0, so 10; level 4 gives 5 / 5 = 1, so 20. Levels of 49
	/// and above fall outside the list.
	/// </summary>
	public int GetAddedCapacity(int level)
	{
		return _addedCapacityByLevel[(level + 1) / 5];
	}

	/// <summary>
	/// The timer restarts from zero, with the duration for the next level, and upgradingPrice is
	/// charged as it stands at call time.
	/// </summary>
	public void StartUpgrading()
	{
		data.upgradingTimePassed = 0;
		data.upgradingTimeInSeconds = UpgradeTimeAndPrice.Instance.GetParkingAndStorehouseUpgradeTime(level + 1,
			UpgradeBuildingType.Storehouse);
		
		data.upgradingInProgress = true;

		StartCoroutine(UpdateUpgrading());
		appearance.OnStartUpgrading();
		
		Player.SubtractMoney(upgradingPrice);
		Sounds.Instance.PlaySound(SoundName.BuildingOrUpgradingStarted);
	}

	/// <summary>
	/// Adds 45% of the total duration and clamps at the total; e.g. 100 s total with 70 s passed
	/// gives 115, clamped to 100. The next UpdateUpgrading tick completes the upgrade.
	/// </summary>
	public void ReduceUpgradeTime()
	{
		if (upgradingInProgress)
		{
			const float reducedPartOfTime = 0.45f;
			data.upgradingTimePassed += reducedPartOfTime * upgradingTimeInSeconds;
			
			if (data.upgradingTimePassed > upgradingTimeInSeconds)
			{
				data.upgradingTimePassed = upgradingTimeInSeconds;
			}
			
			appearance.UpdateUpgradingTimeLeft();
		}
	}

	/// <summary>
	/// Fills elapsed time so the next tick completes the upgrade; the crystal charge is read from
	/// payButton.price.
	/// </summary>
	public void SkipUpgradeTime()
	{
		if (upgradingInProgress)
		{
			data.upgradingTimePassed = upgradingTimeInSeconds;
			appearance.UpdateUpgradingTimeLeft();
		}

		Player.SubtractCrystals(payButton.price);
	}

	/// <summary>
	/// Start calls this for an upgrade restored from saved data, resuming without resetting elapsed
	/// time or charging money.
	/// </summary>
	public void ContinueUpgrading()
	{
		StartCoroutine(UpdateUpgrading());
		appearance.OnStartUpgrading();
	}

	/// <summary>
	/// Time is added before each wait. After completion the loop still waits one interval and saves
	/// before it sees the flag cleared and exits.
	/// </summary>
	IEnumerator UpdateUpgrading()
	{
		while (upgradingInProgress)
		{
			var frequency = Singleton<ProductionController>.Instance.upgradeAndBuildFrequency;
			data.upgradingTimePassed += frequency;
			
			if (upgradingTimePassed >= upgradingTimeInSeconds)
			{
				UpgradingCompleted();
			}

			yield return new WaitForSeconds(Singleton<ProductionController>.Instance.upgradeAndBuildFrequency);
			Player.Instance.SaveStorehouse(data);
		}
	}

	public void UpgradingCompleted()
	{
		data.upgradingInProgress = false;
		// Capacity is raised using the pre-increment level, so this order decides which list entry
		// applies.
		data.capacity += GetAddedCapacity(level);
		data.level++;
		
		Era.Instance.TryToAddEra();
		Player.Instance.SaveStorehouse(data);
		Forklift.Instance.UpdateRouteEndAndLeftBoxPosition();

		appearance.OnFinishUpgrading();
		if (Subassemblies.Instance.upgradingIsInProgress) {
			StartCoroutine(Subassemblies.Instance.CreateNewSubassembly(0f));
		}
		Singleton<ProductionController>.Instance.UpdateQuickButtonsForAllStands();
		Sounds.Instance.PlaySound(SoundName.BuildingOrUpgradingFinished);
		
		int lvl = data.level + 1;
		Achievements.Instance.SetAmountForAchievement(lvl, AchievementType.Storehouse);
	}
	
	public void StartUpdateCanAddMaterialsWitQuickButton()
	{
		StartCoroutine(UpdateCanAddMaterials());
	}

	IEnumerator UpdateCanAddMaterials()
	{
		canAddMaterialsWithQuickButton = false;
		yield return new WaitForSeconds(0.1f);
		canAddMaterialsWithQuickButton = true;
	}

	/// <summary>
	/// After waiting offlineTime seconds, this adds frequency to elapsed time at most once per
	/// instance, guarded by _offlineTimeAdded.
	/// </summary>
	public IEnumerator TryToAddOfflineTimeForUpgrading(float offlineTime, int frequency)
	{
		if (offlineTime > 0)
		{
			yield return new WaitForSeconds(offlineTime);
		}
		
		if (upgradingInProgress && !_offlineTimeAdded)
		{
			data.upgradingTimePassed += frequency;
			_offlineTimeAdded = true;
		}
	}

	public void AddRawMaterialsToStand(int stand, int amount, int price)
	{
		Player.SubtractMoney(price);
		rawMaterials[stand - 1].Add(amount);
	}

	public void SubstractRawMaterialsFromStand(int stand, int amount)
	{
		rawMaterials[stand - 1].Substract(amount, true);
		Singleton<PanelManager>.Instance.TryToRefreshInformationInPanel(Panel.RawMaterials);
	}

	public int GetPriceForBuyingMaterials(int stand, int amount, bool calculateDiscount = false)
	{
		return rawMaterials[stand - 1].GetPrice(calculateDiscount) * amount;
	}

	public int GetPriceForSelingMaterials(int stand, int amount)
	{
		return rawMaterials[stand - 1].PriceSell() * amount;
	}

	public bool FirstMaterialsAreAvailable()
	{
		return IsThereEnoughMaterials(1);
	}

	public bool IsThereEnoughMaterials(int stand)
	{
		return rawMaterials[stand - 1].quantity >= Singleton<ProductionController>.Instance.stands[stand - 1].
			materialsRequiredToBuildSubassembly;
	}

	public int GetMaterialsOnStand(int stand)
	{
		return rawMaterials[stand - 1].quantity;
	}

	/// <summary>
	/// Example: 90 stored plus 15 needed against a capacity of 100 gives false.
	/// </summary>
	public bool ThereIsEnoughCapacity(int warehouseCapacityNeeded)
	{
		return GetSumOfMaterials() + warehouseCapacityNeeded <= GetCapacity();
	}

	int GetSumOfMaterials()
	{
		var sum = 0;
		
		foreach (var material in rawMaterials)
		{
			sum += material.Value.quantity;
		}
		
		return sum;
	}

	public string GetStorehouseCapacity()
	{
		var materials = GetSumOfMaterials();
		
		var materialsString = materials.ToString() + "/" + GetCapacity().ToString();
		
		return LocalizationManager.GetTextTranslation("Pojemność magazynu") + " " + materialsString;
	}

	/// <summary>
	/// Here i is already a 0-based key. Each stand's quantity is lowered to the offline count when
	/// that count is smaller and is never raised.
	/// </summary>
	public void OnOfflineIncomeWasCalculated(Production_line.OfflineIncome.OfflineStorehouse offlineIncome)
	{
		for (var i = 0; i < Singleton<ProductionController>.Instance.stands.Count; i++)
		{
			var diff = rawMaterials[i].quantity - offlineIncome.GetResourceCount(i);

			if (diff > 0)
			{
				rawMaterials[i].Substract(diff, false);
			}
		}
	}

	/// <summary>
	/// True from level 48 upward, the last level that GetAddedCapacity can serve.
	/// </summary>
	public bool IsAtMaxLevel()
	{
		return level >= maxLevel - 1;
	}

	/// <summary>
	/// Stands 1 to 5 map to the five resource keys; a missing key in materials throws.
	/// </summary>
	public long GetPriceOfMaterialsNeededToBuildCar(Dictionary<CarParams, int> materials)
	{
		long price = 0;

		price += GetPriceForBuyingMaterials(1, materials[CarParams.FirstResource], true);
		price += GetPriceForBuyingMaterials(2, materials[CarParams.SecondResource], true);
		price += GetPriceForBuyingMaterials(3, materials[CarParams.ThirdResource], true);
		price += GetPriceForBuyingMaterials(4, materials[CarParams.FourthResource], true);
		price += GetPriceForBuyingMaterials(5, materials[CarParams.FifthResource], true);

		return price;
	}

	public float UpgradingTimeLeft()
	{
		return upgradingTimeInSeconds - upgradingTimePassed;
	}
}
