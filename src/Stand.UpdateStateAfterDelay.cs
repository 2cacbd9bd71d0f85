/*
 * After a delay, re-checks a stand's materials and subassembly. A productionable stand that is
 * idle and short of materials becomes NoMaterials. A stand without a subassembly hides its
 * progress bar, and if it is Ready with enough materials it starts Production. The stand is saved
 * at the end in every case.
 */
using System.Collections;
using UnityEngine;

public partial class Stand : MonoBehaviour
{
	private IEnumerator UpdateStateAfterDelay(float delay)
	{
		yield return new WaitForSeconds(delay);

		if (subassembly is Productionable
		    && state != StandState.Production
		    && state != StandState.Hidden
		    && state != StandState.NoMaterials
		    && !Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number))
		{
			data.state = StandState.NoMaterials;
			appearance.VisualizeState(false);
		}

		if (subassembly == null)
		{
			appearance.HideProgressbar();
			TryToFinishWorkOfWorker();
		}

		if (subassembly == null
		    && state == StandState.Ready
		    && Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number))
		{
			data.state = StandState.Production;
			NextSubassembly();
			appearance.VisualizeState(true);
		}

		Singleton<Player>.Instance.SaveStand(number, data);
	}

	private IEnumerator ContinueWorkAfterDelay(float delay)
	{
		yield return new WaitForSeconds(delay);

		if (buildingInProgress)
			ContinueBuilding();
		else if (upgradingInProgress)
			ContinueUpgrading();
	}
}
