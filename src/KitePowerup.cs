/*
 * Kite powerup that sets its name and spawn points from PowerupsController's kite positions when
 * it wakes, then on activation passes itself to the shared PowerupBonuses instance and plays the
 * powerup sound.
 */
using UnityEngine;

public class KitePowerup : DefaultPowerup
{
	public Sprite icon;

	public int duration;

	public string bonusDescription;

	public KitePowerupType kitePowerupType;

	public float bonusFactor;

	public static bool cheaperRawMaterialsPowerupIsOn;

	public static bool higherTapPowerPowerupIsOn;

	public static bool cheaperBuildingsUpgradePowerupIsOn = false;

	private void Awake()
	{
		powerupName = "Kite";
		spawnPoints = PowerupsController.kitePositions;
	}

	protected override void OnActivateBonus()
	{
		Singleton<PowerupBonuses>.Instance.ActivateKiteBonus(this);
		Singleton<Sounds>.Instance.PlaySound(SoundName.PowerUp);
	}
}
