/*
 * Production side of one stand on the line. Start loads the saved StandData, registers with
 * ProductionController and schedules one-off state checks at 0.25 s and 4 s. When a subassembly
 * arrives, the stand keeps or resets its tap count, takes the taps needed from the subassembly,
 * subtracts raw materials once and starts the worker. Tap, called by the player or the worker,
 * adds progress and completes production once the target is met. UpdateState matches the stand's
 * state to the storehouse's materials and pulls the next subassembly; most changes are then saved
 * with Player.SaveStand.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Production_line.OfflineIncome;
using UnityEngine;

public partial class Stand : MonoBehaviour
{
    /// <summary>
    /// Used with durabilityMinAddedAfterUpgrade in Start to compute the highest value durablityMin
    /// can reach.
    /// </summary>
    [HideInInspector] public int maxLevel = 24;
    [HideInInspector] public float addedDurability = 1.3f;
	/// <summary>
	/// Seconds between worker taps before WorkSpeedBonus is subtracted;
	/// SetTimeOfFinishingSingleWork can change it.
	/// </summary>
	private float timeOfFinishingSingleWork = 3;
    /// <summary>
    /// Recomputed from durablityMin on every read, so it follows upgrades straight away.
    /// </summary>
    public int durabilityMax { get { return DurabilityMax(durablityMin); } }
	
	private void Start()
	{
		// Data is loaded first, because the coroutines started below read it.
		data = Singleton<Player>.Instance.GetStandData(number);
		Singleton<ProductionController>.Instance.AddStand(this);
		StartCoroutine(ResumeBuildingOrUpgrading(0.1f));
		// For example, startDurabilityMin 10 and 2 added per upgrade gives 10 + 23 × 2 = 56 at
		// level 24.
		durablityMinMaximumValue = startDurabilityMin + (maxLevel - 1) * durabilityMinAddedAfterUpgrade;
		StartCoroutine(UpdateState(0.25f));
		// UpdateState does not repeat itself, so these two delayed calls are the only checks Start
		// schedules.
		StartCoroutine(UpdateState(4));
	}
	
	bool IsFinalStand()
	{
		// Stands count from 1, so the last stand's number equals numberOfStands.
		return number == Singleton<ProductionController>.Instance.numberOfStands;
	}
	
	public void SubassemblyArrived(Subassembly subassembly, bool loadingGame)
	{
		if(worker != null)
			SetTimeOfFinishingSingleWork();
		var finishProduction = false;
		this.subassembly = subassembly;
		// A live arrival, or a subassembly not yet produced, starts from zero taps; when loading,
		// the saved count is kept.
		if(!loadingGame || subassembly.state == SubassemblyState.NotProduced)
			data.productionTaps = 0;
		else
		{
			// productionTapsNeeded still holds the saved value here, because it is reassigned
			// further down; for example, 3 of 12 taps gives 25.
			appearance.progressbar.SetValue(productionTaps / productionTapsNeeded * 100);
			// Requiring taps above 0 keeps a save with 0 of 0 taps from counting as finished.
			finishProduction = productionTaps >= productionTapsNeeded && productionTaps > 0;
			if(finishProduction)
				ProductionWasCompleted(false);
		}
		// Always taken from the subassembly, even after a restored count.
		data.productionTapsNeeded = subassembly.GetTapsNeeded();
		if(Singleton<Testing>.Instance != null && Singleton<Testing>.Instance.singleTap)
			data.productionTapsNeeded = 1;
		if(!finishProduction)
		{
			appearance.ShowProgressbar();
			ChangeState(StandState.Production);
		}
		// This flag is saved with the subassembly, so reloading a game does not charge the same
		// materials twice.
		if(!subassembly.data.materialsWereSubtracted)
		{
			Singleton<Storehouse>.Instance.SubstractRawMaterialsFromStand(number, materialsRequiredToBuildSubassembly);
			subassembly.data.OnMaterialsWereSubtracted();
		}
		TryToStartWorkOfWorker();
		if(!loadingGame)
			Singleton<Tutorial>.Instance.TryToShow(TutorialStep.RawMaterialAtStand, ()=> StartCoroutine(Singleton<Tutorial>.Instance.ShowStandWorkAnimation(appearance)));
	}
	
	public IEnumerator UpdateState(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		// && binds tighter than ||, so this tests two cases: in Production with no subassembly, or
		// Broken while unitsProduced is still below durabilityMax.
		if(subassembly == null && state == StandState.Production || data.state == StandState.Broken && unitsProduced < durabilityMax)
		{
			data.state = Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number) ? StandState.Ready : StandState.NoMaterials;
			NextSubassembly();
			appearance.VisualizeState(true);
		}
		// A built stand that is idle, not broken and not upgrading is marked NoMaterials when the
		// storehouse cannot supply it.
		if(WasBuilt() && state != StandState.Broken && state != StandState.Production && state != StandState.Upgrading && !Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number))
		{
			data.state = StandState.NoMaterials;
			appearance.VisualizeState(true);
		}
		// With nothing at the stand, the progress bar is hidden and the worker is allowed to stop.
		if(subassembly == null)
		{
			appearance.HideProgressbar();
			TryToFinishWorkOfWorker();
		}
		// An empty stand that was short of materials becomes Ready and pulls the next subassembly
		// once the materials are in stock.
		if(subassembly == null && state == StandState.NoMaterials && Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number))
		{
			data.state = StandState.Ready;
			NextSubassembly();
			appearance.VisualizeState(true);
		}
		// The state is saved after every check, whether or not anything changed.
		Singleton<Player>.Instance.SaveStand(number, data);
	}
	
	public void SetMaterialsRequiredToBuildSubassembly()
	{
		var additionalNumber = number;
		var standNumber = number - 1;
		car = null;
		// Walks stands number-1 down to 1 and takes the car of the nearest one holding a
		// subassembly, so upstream work decides which materials this stand needs.
		for(; standNumber > 0; standNumber--)
			if(Singleton<ProductionController>.Instance.stands[standNumber].subassembly != null)
			{
				car = Singleton<ProductionController>.Instance.stands[standNumber].subassembly.carInformation;
				break;
			}
		// When no upstream stand holds work, the car currently manufactured decides.
		if(car == null)
			car = Singleton<Production>.Instance.currentlyManufacturedCar;
		// The stand number chooses the resource; for example, stand 3 uses ThirdResource and every
		// stand above 4 uses FifthResource.
		if(additionalNumber == 1)
			materialsRequiredToBuildSubassembly = car.features[CarParams.FirstResource];
		else if(additionalNumber == 2)
			materialsRequiredToBuildSubassembly = car.features[CarParams.SecondResource];
		else if(additionalNumber == 3)
			materialsRequiredToBuildSubassembly = car.features[CarParams.ThirdResource];
		else if(additionalNumber == 4)
			materialsRequiredToBuildSubassembly = car.features[CarParams.FourthResource];
		else
			materialsRequiredToBuildSubassembly = car.features[CarParams.FifthResource];
	}
	
	public void OnChangeOfCurrentlyManufacturedCar()
	{
		SetMaterialsRequiredToBuildSubassembly();
		// Runs UpdateState right away only when the new car flips material availability: an empty
		// NoMaterials stand now has stock, or a Ready stand no longer does. Otherwise it only
		// redraws.
		if(subassembly == null && state == StandState.NoMaterials && Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number) ||
			state == StandState.Ready && !Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number))
				StartCoroutine(UpdateState(0));
		else
			appearance.VisualizeState(true);
	}
	
	public void Tap(bool normal)
	{
		// Taps count only while producing, with a subassembly present and the target not yet
		// reached.
		if(state != StandState.Production || subassembly == null || productionTaps >= productionTapsNeeded)
			return;
		// A normal (worker) tap adds 1. A player tap adds 2 plus the bonuses below; for example,
		// power 3, factor 1 and quick upgrade 2 give 2 + 3 × 2 + 2 + 1 = 11.
		data.productionTaps += normal ? 1 : 2.0f;
		if(!normal)
		{
			data.productionTaps += Singleton<Bonuses>.Instance.GetPlayersTapingPower() * (Singleton<PowerupsController>.Instance.GetHigherTapPowerFactor() + 1) + Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.PlayersTapingPower, false, false);
			data.productionTaps += Singleton<PowerupsController>.Instance.GetHigherTapPowerFactor();
			appearance.progressbar.StartAnimation();
			Singleton<Tutorial>.Instance.TryToHide(TutorialStep.RawMaterialAtStand);
			Singleton<Combo>.Instance.AddPercent();
			Singleton<EarningsAnimatorManager>.Instance.AddTapBonusIncome(car.MinPrice());
		}
		// Progress is shown as a percentage and can pass 100 on the tap that overshoots the
		// target.
		appearance.progressbar.SetValue(productionTaps / productionTapsNeeded * 100);
		if(productionTaps >= productionTapsNeeded)
			ProductionWasCompleted(true);
		Singleton<Player>.Instance.SaveStand(number, data);
	}
	
	public float BuildingTimeLeft()
	{
		return finalBuildingTimeInSeconds - buildingTimePassed;
	}
	
	public void ContinueBuilding()
	{
		StartCoroutine(appearance.UpdateBuildingUI());
		StartCoroutine(UpdateBuilding());
	}
	
	public void UpgradingCompleted()
	{
		// Raises accuracy and durablityMin, and clears upgradingInProgress so the UpdateUpgrading
		// loop stops on its next pass.
		data.accuracy += accuracyAddedAfterUpgrade;
		data.durablityMin += durabilityMinAddedAfterUpgrade;
		data.upgradingInProgress = false;
		StartCoroutine(appearance.DestroyTimerContainer());
		Destroy(appearance.buildingAndUpgradingAnimationContainer);
		appearance.buildingAndUpgradingAnimationContainer = null;
		data.level++;
		// A stand that still holds a subassembly goes back to Production; an empty one becomes
		// Ready.
		ChangeState(subassembly == null ? StandState.Ready : StandState.Production);
		Singleton<Era>.Instance.TryToAddEra();
		appearance.UpdateAppearance();
		if(state != StandState.Production)
			NextSubassembly();
		// The achievement amount is the highest stand level across the line plus one.
		Singleton<Achievements>.Instance.SetAmountForAchievement(Singleton<ProductionController>.Instance.stands.Max(stand => stand.level) + 1, AchievementType.Stand);
		Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingFinished);
	}
	
	public void TryToStartWorkOfWorker()
	{
		if(worker != null && !worker.trains && IsSubassemblyAtStand())
		{
			appearance.workerAnimation.StartWorkingAnimation();
			// workerWorks keeps a second WorkOfWorker from running alongside one already in the
			// loop.
			if(!workerWorks) StartCoroutine(WorkOfWorker());
		}
	}
	
	bool workerWorks;
	IEnumerator WorkOfWorker()
	{
		workerWorks = true;
		// Stops when the worker leaves or trains, when the subassembly goes, when the state
		// changes, or when the unlimited-tap power-up is on.
		while(worker != null && !worker.trains && IsSubassemblyAtStand() && state == StandState.Production && !Singleton<PowerupsController>.Instance.unlimitedTapPowerup)
		{
			Tap(true);
			// The wait shrinks by WorkSpeedBonus; for example, 3 s minus 0.5 s gives a tap every
			// 2.5 s.
			yield return new WaitForSeconds(timeOfFinishingSingleWork - worker.WorkSpeedBonus());
		}
		// Cleared on exit so TryToStartWorkOfWorker can start the loop again.
		workerWorks = false;
	}
}
