/*
 * Coroutines and pay handlers for a stand. Two coroutines resume building, upgrading or the
 * production line after a delay. One shows production tutorials a frame later. One advances the
 * build timer on a fixed tick and saves the stand each time. The pay handlers return early when
 * the player cannot afford the price; otherwise they close the matching panel and start the build
 * or upgrade.
 */
using System.Collections;
using UnityEngine;

public partial class Stand : MonoBehaviour {

    IEnumerator ResumeBuildingOrUpgrading(float delay) {
        yield return new WaitForSeconds(delay);
        if (buildingInProgress) {
            ContinueBuilding();
        } else if (upgradingInProgress) {
            ContinueUpgrading();
        }
    }

    IEnumerator ResumeProductionLine(float delay) {
        yield return new WaitForSeconds(delay);
        ContinueWorkOfProductionLine();
    }

    IEnumerator ShowProductionTutorial() {
        yield return null;
        if (Singleton<ProductionController>.Instance.canShowTutorial) {
            Singleton<Tutorial>.Instance.TryToShow(TutorialStep.StandFinishedProduction, null, 0f);
            if (IsFinalStand()) {
                Singleton<Tutorial>.Instance.TryToShow(TutorialStep.UpgradeComplete, delegate {
                    Singleton<Tutorial>.Instance.ShowParkingFlashAnimation();
                }, 5f);
            }
        }
    }

    IEnumerator ProceedBuilding() {
        while (buildingInProgress) {
            // Each pass adds one tick length, the same length as the wait below. For example, with
            // a frequency of 1 and a final time of 10, the tenth pass reaches completion. The loop
            // ends only once buildingInProgress turns false.
            data.buildingTimePassed += Singleton<ProductionController>.Instance.upgradeAndBuildFrequency;
            if (data.buildingTimePassed >= finalBuildingTimeInSeconds) {
                BuildingCompleted();
            }
            // Saves after every tick, including the tick that completed the build.
            Singleton<Player>.Instance.SaveStand(number, data);
            yield return new WaitForSeconds(Singleton<ProductionController>.Instance.upgradeAndBuildFrequency);
        }
    }

    public void CheckForFreeSpaceAndPay() {
        // If the player cannot afford the price, nothing happens and the panel stays open; the
        // price is cast to ulong for the check.
        if (!Player.HasEnoughMoney((ulong)buildingPrice)) return;
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.BuildStand);
        StartBuilding();
        if (IsFirstStand()) {
            Singleton<Tutorial>.Instance.TryToHide(TutorialStep.BuildButton);
        }
    }

    public void CheckForFreeSpaceAndPayUpgrade() {
        if (!Player.HasEnoughMoney((ulong)upgradingPrice)) return;
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradeStand);
        StartUpgrading();
    }
}
