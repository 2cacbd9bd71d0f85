/*
 * Coroutines that move a stand's timed work forward. Building and upgrading each add
 * ProductionController.upgradeAndBuildFrequency to the saved elapsed time, complete once the
 * target is reached, save the stand and wait that same interval. Both keep looping while their
 * progress flag stays set. productionProcess taps on the worker's behalf until the needed taps are
 * reached or the worker is gone or training, then tries to finish the worker's work.
 */
using System.Collections;
using UnityEngine;

public partial class Stand : MonoBehaviour {
	private IEnumerator buildingProcess() {
		while (buildingInProgress) {
			data.buildingTimePassed = data.buildingTimePassed + Singleton<ProductionController>.Instance.upgradeAndBuildFrequency;
			if (buildingTimePassed >= finalBuildingTimeInSeconds)
				BuildingCompleted ();
			Singleton<Player>.Instance.SaveStand (number, data);
			yield return new WaitForSeconds (Singleton<ProductionController>.Instance.upgradeAndBuildFrequency);
		}
	}

	private IEnumerator UpdateUpgrading() {
		while (upgradingInProgress) {
			data.upgradingTimePassed += Singleton<ProductionController>.Instance.upgradeAndBuildFrequency;
			if (upgradingTimePassed >= upgradingTimeInSeconds)
				UpgradingCompleted ();
			Singleton<Player>.Instance.SaveStand (number, data);
			yield return new WaitForSeconds (Singleton<ProductionController>.Instance.upgradeAndBuildFrequency);
		}
	}

	private IEnumerator productionProcess() {
		while (productionTaps < productionTapsNeeded && worker != null && !worker.trains) {
			float secondsForTap = timeOfFinishingSingleWork;
			if (Singleton<OfflineIncomeManager>.Instance.isSpeedUpOn ()) {
				// With speed-up on, a single wait covers every remaining tap; for example, 4 taps
				// left at 3 s each gives one 12 s wait.
				float totalProductionTime = (productionTapsNeeded - productionTaps) * secondsForTap;
				yield return new WaitForSeconds (totalProductionTime);
				if (worker != null && !worker.trains) {
					while (productionTaps < productionTapsNeeded) {
						var tapsBefore = productionTaps;
						Tap (true);
						// Tap returns early, adding nothing, once the stand leaves Production or
						// loses its subassembly; breaking here keeps this loop from spinning
						// forever.
						if (productionTaps == tapsBefore)
							break;
					}
				}
			} else {
				yield return new WaitForSeconds (secondsForTap);
				// Checked again after the wait, because the worker may have left or started
				// training in the meantime.
				if (worker != null && !worker.trains) {
					Tap (true);
				}
			}
		}
		TryToFinishWorkOfWorker ();
	}
}
