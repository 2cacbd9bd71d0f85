/*
 * A powerup that, when its bonus activates, plays a crystal earn effect at the mouse position,
 * spawns extra copies of a currency object, credits the crystals to the player, then hides and
 * prepares the next spawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GnomePowerup : DefaultPowerup
{
	[SerializeField] private int _bonusCrystals = 0;
	
	private GameObject _currencyObject;

	private GameObject _currency
	{
		get
		{
			// Looked up once, as the first child of the animation object, and cached after that.
			if (_currencyObject == null && animation != null)
			{
				_currencyObject = animation.transform.GetChild(0).gameObject;
			}
			return _currencyObject;
		}
	}

	private void Awake()
	{
		powerupName = "Gnome";
		spawnPoints = PowerupsController.gnomePositions;
	}

	protected override void OnAboutToHide()
	{
		
	}

	private void CurrencyAnimation()
	{
		GameObject copy = Instantiate(_currency);
		Transform trans = _currency.transform;
		copy.transform.SetParent(trans.parent);
		copy.transform.position = trans.position;
		copy.SetActive(true);
	}

	protected override void OnActivateBonus()
	{
		StartCoroutine(ActivateBonus());
	}

	private IEnumerator ActivateBonus() {
		EarningsAnimatorManager.Instance.PlayCurrencyEarnAnimation(_bonusCrystals, PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.BelowUI);
		animation.GetComponent<Animator>().SetBool("showCrystal", true);
		// Runs _bonusCrystals - 1 times; for 5 crystals, four copies appear 0.025 s apart.
		for (int i = 0; i < _bonusCrystals - 1; i++)
		{
			yield return new WaitForSeconds(0.025f * Mathf.Min(1, _bonusCrystals));
			CurrencyAnimation();
		}
		// Crystals are credited only after the copies and a 1.1 s wait.
		yield return new WaitForSeconds(1.1f);
		Player.AddCrystals(_bonusCrystals, AnalyticsEvents.SourceOfCrystalEarnings.PowerUp);
		yield return new WaitForSeconds(0.3f);
		Hide();
		PrepareNext();
		Sounds.Instance.PlaySound(SoundName.PowerUp);
	}
}
