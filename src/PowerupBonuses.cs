/*
 * Runs two independent timed bonuses, kite and roe, each switching on one static flag on its
 * powerup class by type and showing a panel with a minutes:seconds countdown. Activation stores
 * the duration and id and starts a coroutine that recomputes the remaining time every 0.2 s,
 * refreshes the label and saves state at most about once a second. When time runs out, that kind's
 * flags are cleared, its panel is hidden and a "powerupHidden" event is raised. Prepare loads the
 * saved times and ids once per process, re-enables the matching flag and restarts a coroutine for
 * each bonus with time left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PowerupBonuses : Singleton<PowerupBonuses>
{
	/// <summary>
	/// Parent object under which GetPowerupInfoPanel asks PanelManager to create the info panel.
	/// </summary>
	public Transform panelsContainer;

	public GameObject kitePanel;

	public GameObject roePanel;

	public Text kitePanelTimeLeft;

	public Text roePanelTimeLeft;

	/// <summary>
	/// Static, so other code can read whether a bonus runs; set by loading and by the coroutines,
	/// cleared on deactivation.
	/// </summary>
	public static bool kiteBonusIsActive;

	public static bool roeBonusIsActive;

	private PowerupInfoPanel powerupInfoPanel;

	/// <summary>
	/// Static guard, so a second Prepare call does not re-read saved state.
	/// </summary>
	private static bool powerupsStateLoaded;

	private float kitePowerupTimeLeft;

	private float roePowerupTimeLeft;

	private DateTime lastSaveTime;

	private string lastKitePowerupId;

	private string lastRoePowerupId;

	/// <summary>
	/// Seconds set by AddOfflineTime and used by both coroutines when computing remaining time.
	/// </summary>
	private float offlineTime;

	protected PowerupBonuses()
	{
	}

	/// <summary>
	/// Ids are written only for running bonuses, so an ended bonus keeps its older stored id; a
	/// saved time of zero or less marks the bonus inactive on the next load.
	/// </summary>
	private void SavePowerupsState()
	{
		SaveGame.SaveFloat("kiteBonusTimeLeft", kitePowerupTimeLeft, instantCommit: false);
		SaveGame.SaveFloat("roeBonusTimeLeft", roePowerupTimeLeft, instantCommit: false);
		if (kiteBonusIsActive)
		{
			SaveGame.SaveString("lastKitePowerupId", lastKitePowerupId, instantCommit: false);
		}
		if (roeBonusIsActive)
		{
			SaveGame.SaveString("lastRoePowerupId", lastRoePowerupId, instantCommit: false);
		}
		lastSaveTime = DateTime.UtcNow;
	}

	private IEnumerator KiteBonusCoroutine()
	{
		kiteBonusIsActive = true;
		kitePanel.SetActive(true);
		// Offline time is added here and subtracted every tick, so it cancels while unchanged; if
		// it changes later the countdown drops by the difference, e.g. 60 s left with offline 0,
		// then offline set to 30 at 10 s gives 60 - 10 - 30 = 20 s.
		float endTime = Time.time + kitePowerupTimeLeft + offlineTime;
		// The check runs before recomputing, so the loop ends on the first tick after the value
		// reaches zero or below.
		while (kitePowerupTimeLeft > 0f)
		{
			kitePowerupTimeLeft = endTime - Time.time - offlineTime;
			UpdateBonusesPanelKite();
			AttemptToSavePowerupsState();
			yield return new WaitForSeconds(0.2f);
		}
		DeactivateKiteBonus();
		kiteBonusIsActive = false;
	}

	private IEnumerator RoeBonusCoroutine()
	{
		roeBonusIsActive = true;
		roePanel.SetActive(true);
		float endTime = Time.time + roePowerupTimeLeft + offlineTime;
		while (roePowerupTimeLeft > 0f)
		{
			roePowerupTimeLeft = endTime - Time.time - offlineTime;
			UpdateBonusesPanelRoe();
			AttemptToSavePowerupsState();
			yield return new WaitForSeconds(0.2f);
		}
		DeactivateRoeBonus();
		roeBonusIsActive = false;
	}

	/// <summary>
	/// Clears all three kite flags, not only the one activation set.
	/// </summary>
	private void DeactivateKiteBonus()
	{
		kiteBonusIsActive = false;
		KitePowerup.cheaperBuildingsUpgradePowerupIsOn = false;
		KitePowerup.cheaperRawMaterialsPowerupIsOn = false;
		KitePowerup.higherTapPowerPowerupIsOn = false;
		kitePanel.SetActive(value: false);
		EventManager.TriggerEvent("powerupHidden", "Kite");
	}

	private void DeactivateRoeBonus()
	{
		roeBonusIsActive = false;
		RoePowerup.fasterCarsProductionPowerupIsOn = false;
		RoePowerup.fasterCarsSellingPowerupIsOn = false;
		RoePowerup.moreExpensiveCarsPowerupIsOn = false;
		roePanel.SetActive(value: false);
		EventManager.TriggerEvent("powerupHidden", "Roe");
	}

	private void UpdateBonusesPanelKite()
	{
		// TimeSpan.Minutes drops whole hours: 125 s shows "2:05", but 3700 s shows "1:40".
		TimeSpan timeSpan = TimeSpan.FromSeconds(kitePowerupTimeLeft);
		kitePanelTimeLeft.text = timeSpan.Minutes + ":" + timeSpan.Seconds.ToString("00");
	}

	private void UpdateBonusesPanelRoe()
	{
		TimeSpan timeSpan = TimeSpan.FromSeconds(roePowerupTimeLeft);
		roePanelTimeLeft.text = timeSpan.Minutes + ":" + timeSpan.Seconds.ToString("00");
	}

	private void AttemptToSavePowerupsState()
	{
		// Throttles saving to once per second even though the coroutines call this every 0.2 s.
		if (DateTime.UtcNow - lastSaveTime > TimeSpan.FromSeconds(1.0))
		{
			SavePowerupsState();
		}
	}

	/// <summary>
	/// Sets exactly one flag matching the type; an unmatched type sets none, yet the countdown
	/// still starts.
	/// </summary>
	public void ActivateKiteBonus(KitePowerup kitePowerup)
	{
		lastKitePowerupId = kitePowerup.powerupId;
		KitePowerupType kitePowerupType = kitePowerup.kitePowerupType;
		kitePowerupTimeLeft = kitePowerup.duration;
		if (kitePowerupType != KitePowerupType.CheaperBuildingsUpgrade)
		{
			if (kitePowerupType != KitePowerupType.CheaperRawMaterials)
			{
				if (kitePowerupType == KitePowerupType.HigherTapPower)
				{
					KitePowerup.higherTapPowerPowerupIsOn = true;
				}
			}
			else
			{
				KitePowerup.cheaperRawMaterialsPowerupIsOn = true;
			}
		}
		else
		{
			KitePowerup.cheaperBuildingsUpgradePowerupIsOn = true;
		}
		StartCoroutine(KiteBonusCoroutine());
	}

	public void ActivateRoeBonus(RoePowerup roePowerup)
	{
		lastRoePowerupId = roePowerup.powerupId;
		RoePowerupType roePowerupType = roePowerup.roePowerupType;
		roePowerupTimeLeft = roePowerup.duration;
		if (roePowerupType != RoePowerupType.FasterCarsProduction)
		{
			if (roePowerupType != RoePowerupType.FasterCarsSelling)
			{
				if (roePowerupType == RoePowerupType.MoreExpensiveCars)
				{
					RoePowerup.moreExpensiveCarsPowerupIsOn = true;
				}
			}
			else
			{
				RoePowerup.fasterCarsSellingPowerupIsOn = true;
			}
		}
		else
		{
			RoePowerup.fasterCarsProductionPowerupIsOn = true;
		}
		StartCoroutine(RoeBonusCoroutine());
	}

	/// <summary>
	/// Must run before saved bonuses resume; it goes through the singleton instance so coroutines
	/// can be started.
	/// </summary>
	public static void Prepare()
	{
		Singleton<PowerupBonuses>.Instance._Prepare();
	}

	/// <summary>
	/// Assigns the value, replacing any earlier one rather than adding to it.
	/// </summary>
	public void AddOfflineTime(int offlineTimeInSeconds)
	{
		offlineTime = offlineTimeInSeconds;
	}

	private void _Prepare()
	{
		// Resetting here makes the first save wait at least one second after startup.
		lastSaveTime = DateTime.UtcNow;
		_LoadPowerupsState();
		if (kiteBonusIsActive)
		{
			StartCoroutine(KiteBonusCoroutine());
		}
		if (roeBonusIsActive)
		{
			StartCoroutine(RoeBonusCoroutine());
		}
	}

	private void _LoadPowerupsState()
	{
		if (powerupsStateLoaded)
		{
			return;
		}
		kitePowerupTimeLeft = SaveGame.GetFloat("kiteBonusTimeLeft", 0f);
		roePowerupTimeLeft = SaveGame.GetFloat("roeBonusTimeLeft", 0f);
		// A missing key reads as 0, so a bonus never saved counts as inactive.
		kiteBonusIsActive = (kitePowerupTimeLeft > 0f);
		roeBonusIsActive = (roePowerupTimeLeft > 0f);
		if (kiteBonusIsActive)
		{
			lastKitePowerupId = SaveGame.GetString("lastKitePowerupId");
			KitePowerup kitePowerupById = PowerupsController.GetKitePowerupById(lastKitePowerupId);
			// If the saved id no longer resolves, the countdown still restarts but no flag is set.
			if (kitePowerupById != null)
			{
				KitePowerupType kitePowerupType = kitePowerupById.kitePowerupType;
				if (kitePowerupType != KitePowerupType.CheaperBuildingsUpgrade)
				{
					if (kitePowerupType != KitePowerupType.CheaperRawMaterials)
					{
						if (kitePowerupType == KitePowerupType.HigherTapPower)
						{
							KitePowerup.higherTapPowerPowerupIsOn = true;
						}
					}
					else
					{
						KitePowerup.cheaperRawMaterialsPowerupIsOn = true;
					}
				}
				else
				{
					KitePowerup.cheaperBuildingsUpgradePowerupIsOn = true;
				}
			}
		}
		if (roeBonusIsActive)
		{
			lastRoePowerupId = SaveGame.GetString("lastRoePowerupId");
			RoePowerup roePowerupById = PowerupsController.GetRoePowerupById(lastRoePowerupId);
			if (roePowerupById != null)
			{
				RoePowerupType roePowerupType = roePowerupById.roePowerupType;
				if (roePowerupType != RoePowerupType.FasterCarsProduction)
				{
					if (roePowerupType != RoePowerupType.FasterCarsSelling)
					{
						if (roePowerupType == RoePowerupType.MoreExpensiveCars)
						{
							RoePowerup.moreExpensiveCarsPowerupIsOn = true;
						}
					}
					else
					{
						RoePowerup.fasterCarsSellingPowerupIsOn = true;
					}
				}
				else
				{
					RoePowerup.fasterCarsProductionPowerupIsOn = true;
				}
			}
		}
		powerupsStateLoaded = true;
	}

	public void ShowKiteInformationPanel()
	{
		// The id stays set after a bonus ends, so the panel can still show the last activated
		// powerup.
		if (!string.IsNullOrEmpty(lastKitePowerupId))
		{
			KitePowerup kitePowerupById = PowerupsController.GetKitePowerupById(lastKitePowerupId);
			GetPowerupInfoPanel().Show(kitePowerupById);
		}
	}

	public void ShowRoeInformationPanel()
	{
		if (!string.IsNullOrEmpty(lastRoePowerupId))
		{
			RoePowerup roePowerupById = PowerupsController.GetRoePowerupById(lastRoePowerupId);
			GetPowerupInfoPanel().Show(roePowerupById);
		}
	}

	private PowerupInfoPanel GetPowerupInfoPanel()
	{
		// Creates the panel only when it is not visible; the callback caches its component, which
		// is what this method returns.
		if (!Singleton<PanelManager>.Instance.IsPanelVisible(Panel.PowerupInfo))
		{
			Singleton<PanelManager>.Instance.ShowPanel(panelsContainer.gameObject, string.Empty, Background.SmallToMedium, Panel.PowerupInfo, true, Direction.Bottom, delegate(GameObject panelObject)
			{
				powerupInfoPanel = panelObject.GetComponent<PowerupInfoPanel>();
			}, null, null, null, null, false, false, false, true);
		}
		return powerupInfoPanel;
	}
}
