/*
 * Turns a click on a child object into a powerup action: grouped planes handle it themselves,
 * other powerups broadcast "powerupClicked", and every click counts toward the PowerUp
 * achievement.
 */
using UnityEngine;

public class PowerupClickable : MonoBehaviour
{
	private DefaultPowerup _powerup;

	private void Awake()
	{
		// Needs a DefaultPowerup on the parent object; Click reads it.
		_powerup = base.transform.parent.GetComponent<DefaultPowerup>();
	}

	public void Click()
	{
		if (_powerup is PlanePowerup && ((PlanePowerup)_powerup).isOneOfManyPlanes)
		{
			((PlanePowerup)_powerup).OnClick();
		}
		else
		{
			EventManager.TriggerEvent("powerupClicked", _powerup.powerupName, _powerup.powerupId);
		}
		Singleton<Achievements>.Instance.AddAmountToAchievement(1L, AchievementType.PowerUp);
	}
}
