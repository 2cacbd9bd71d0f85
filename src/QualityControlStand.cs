/*
 * Runs the final quality-check stand: StartWork waits until the worker animator exists, takes one
 * subassembly and starts a timed FinishWork coroutine. FinishWork shows the score, waits until
 * parking lets the car leave, sends it on and clears currentSubassembly, which IsEmpty reports. It
 * then asks the last production stand to continue.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class QualityControlStand : Singleton<QualityControlStand>
{
	private string animBoolName = "work";

	public Animator qualityResultAnimator;

	public Text qualityResultText;

	private float quickUpgradeValue = 5f;

	private float finalStandPerfectWorkParts = 1f;

	private Animator workerAnimator;

	private Subassembly currentSubassembly;

	public bool IsEmpty()
	{
		return currentSubassembly == null;
	}

	public bool CarCantDriveAway()
	{
		return Singleton<Parking>.Instance.upgradingInProgress || !Singleton<Parking>.Instance.HasFreeParkingSpots();
	}

	private void Start()
	{
		base.StartCoroutine(LoadAnimationInNextFrame());
	}

	private IEnumerator LoadAnimationInNextFrame()
	{
		// Instantiation happens one frame after Start; until then workerAnimator stays null, which
		// StartWork waits on.
		yield return null;
		GameObject worker = (GameObject)Instantiate(Resources.Load("Animations/Quality control worker animation"), transform.Find("Quality control worker container"));
		workerAnimator = worker.GetComponent<Animator>();
	}

	public IEnumerator StartWork(Subassembly subassembly)
	{
		while (workerAnimator == null)
		{
			yield return null;
		}
		currentSubassembly = subassembly;
		workerAnimator.SetBool(animBoolName, true);
		// Duration is the base value scaled by time scale and two multipliers, e.g. 5 / 1 * 0.8 *
		// 1 = 4 seconds.
		base.StartCoroutine(FinishWork(quickUpgradeValue / OfflineIncomeManager.timeScale * Singleton<Bonuses>.Instance.GetReduceQualityControlTime() * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.FinalStandControlTime, false, false)));
	}

	public IEnumerator FinishWork(float workTime)
	{
		yield return new WaitForSeconds(workTime);
		workerAnimator.SetBool(animBoolName, false);
		if (currentSubassembly != null)
		{
			qualityResultAnimator.enabled = true;
			string stateName = "Quality result";
			qualityResultAnimator.Play(stateName, -1, 0f);
			SetQualityResultText(currentSubassembly.idealPoints);
			// Counts as ideal only when every stand awarded a point.
			if (currentSubassembly.idealPoints == Singleton<ProductionController>.Instance.numberOfStands)
			{
				Singleton<Achievements>.Instance.AddAmountToAchievement(1L, AchievementType.IdealCar);
			}
			// Rechecks every finalStandPerfectWorkParts seconds until parking has a free spot and
			// no upgrade is running.
			while (CarCantDriveAway())
			{
				yield return new WaitForSeconds(finalStandPerfectWorkParts);
			}
			currentSubassembly.MoveToNextWaypoint(false);
			currentSubassembly = null;
		}
		// Runs even when no subassembly was held, so the last stand can still pass its work on.
		Stand lastStand = Singleton<ProductionController>.Instance.stands[Singleton<ProductionController>.Instance.stands.Count - 1];
		if (lastStand.SubassemblyCanBeMoved())
		{
			lastStand.ContinueWorkOfProductionLine();
		}
	}

	private void SetQualityResultText(int points)
	{
		// For 7 of 8 stands this shows "7/8 88%", since Convert.ToInt32 rounds 87.5 to even.
		qualityResultText.text = points.ToString() + "/" + Singleton<ProductionController>.Instance.numberOfStands.ToString() + " " + System.Convert.ToInt32((float)points / (float)Singleton<ProductionController>.Instance.numberOfStands * 100f).ToString() + "%";
	}
}
