/*
 * Holds the catalogue of purchasable bonuses and turns their levels and timers into gameplay
 * multipliers, persisting every change through the Player singleton's BonusesData. Start builds
 * the list and fetches that data, so every other member depends on Start having run first.
 * Levelled bonuses come in adjacent pairs, a " - do prestiżu" entry followed by its " -
 * permanentnie" partner, and the Get… factor methods sum both improvements. Timed earnings bonuses
 * extend one shared end time in BonusesData. CanBuy decides whether a bonus can be bought, and
 * GetUnityActionForBuyButton returns the click handler that applies it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalyticsEvents;
using UnityEngine;
using UnityEngine.Events;

public class Bonuses : Singleton<Bonuses>
{
	[HideInInspector]
	public List<Bonus> bonuses;

	private BonusesData bonusesData;

	/// <summary>
	/// Used both as the title of the advertisement-funded earnings bonus and as the name passed to
	/// the purchase analytics event.
	/// </summary>
	public const string bonusToEarnings = "Bonus do zarobków";
	private const string bonusToEarnings1Hour = "Bonus do zarobków na 1h";
	private const string bonusToEarnings4Hour = "Bonus do zarobków na 4h";
	private const string bonusToEarnings8Hour = "Bonus do zarobków na 8h";
	private const string buyReward1 = "Zarobek za 1h";
	private const string buyReward3 = "Zarobek za 3h";
	private const string buyReward6 = "Zarobek za 6h";
	private const string upgradeTheStorehouse = "Ulepszenie magazynu";

	/// <summary>
	/// Static lookup tables from title to branch number, built lazily on first use and shared by
	/// all instances; titles not listed fall through to the levelled-bonus logic.
	/// </summary>
	private static Dictionary<string, int> buyBonusesMap;
	private static Dictionary<string, int> getUnityActionMap;

	[HideInInspector]
	public int bonusToEarningsMultiplier = 2;
	/// <summary>
	/// Divisor for test mode with shortened time, so the 2-hour advertisement bonus lasts 2 / 1000
	/// h = 7.2 seconds.
	/// </summary>
	private double platformMultiplier = 1000d;

	[HideInInspector]
	public DateTime timeWhenBonusToEarningsWillFinish
	{
		get
		{
			// Read straight from bonusesData, which is null until Start runs; a default DateTime
			// counts as already expired.
			return bonusesData.timeWhenBonusToEarningsWillFinish;
		}
	}

	private void Start()
	{
		bonusesData = Singleton<Player>.Instance.bonusesData;
		// Order matters: GetBonusIndex finds the " - do prestiżu" entry and GetBonusesImprovement
		// adds the entry right after it, so each permanent partner must stay directly behind; list
		// indices are also passed to BonusesPanel for animation.
		bonuses = new List<Bonus>();
		bonuses.Add(new Bonus(bonusToEarnings, "Zwiększ zarobki o 100% przez 4 godziny (maks. 8h)", BonusType.BonusToEarnings, BonusPriceType.Advertisement, 0, 1, 100f));
		bonuses.Add(new Bonus("Siła kliknięć gracza - do prestiżu", "Kupno zwiększa bonus o: +0.5 kliknięcie", BonusType.Integer, BonusPriceType.EachSubsequentAmountOfCrystalsMultipliedByOneAndAHalf, 15, 10, 0.5f));
		bonuses.Add(new Bonus("Siła kliknięć gracza - permanentnie", "Kupno zwiększa bonus o: +0.5 kliknięcie", BonusType.Integer, BonusPriceType.EachSubsequentAmountOfCrystalsMultipliedByOneAndAHalf, 60, 10, 0.5f));
		bonuses.Add(new Bonus("Zwiększenie jakości stanowisk - do prestiżu", "Kupno zwiększa bonus o: +5%", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsMultipliedByTwo, 10, 2, 5f));
		bonuses.Add(new Bonus("Zwiększenie jakości stanowisk - permanentnie", "Kupno zwiększa bonus o: +5%", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsMultipliedByTwo, 40, 2, 5f));
		bonuses.Add(new Bonus("Ulepszenie magazynu - do prestiżu", "Kupno zwiększa bonus o: +10 pojemności", BonusType.Integer, BonusPriceType.EachSubsequentAmountOfCrystalsAddedTwo, 4, 20, 10f));
		bonuses.Add(new Bonus("Ulepszenie magazynu - permanentnie", "Kupno zwiększa bonus o: +10 pojemności", BonusType.Integer, BonusPriceType.EachSubsequentAmountOfCrystalsAddedFour, 16, 20, 10f));
		bonuses.Add(new Bonus("Szybsza sprzedaż samochodów - do prestiżu", "Kupno zwiększa bonus o: +10% szybkości", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsMultipliedByTwo, 25, 2, 10f));
		bonuses.Add(new Bonus("Szybsza sprzedaż samochodów - permanentnie", "Kupno zwiększa bonus o: +10% szybkości", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsMultipliedByTwo, 100, 2, 10f));
		bonuses.Add(new Bonus("Czas przygotowania magazynu - do prestiżu", "Kupno zmniejsza czas przygotowania produktu z magazynu o: -3%", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsMultipliedByOneAndAHalf, 5, 10, -3f));
		bonuses.Add(new Bonus("Czas przygotowania magazynu - permanentnie", "Kupno zmniejsza czas przygotowania produktu z magazynu o: -3%", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsMultipliedByOneAndAHalf, 15, 10, -3f));
		bonuses.Add(new Bonus("Czas oceny auta - do prestiżu", "Kupno zmniejsza czas potrzebny do oceny auta o: -3%", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsMultipliedByOneAndAHalf, 5, 10, -3f));
		bonuses.Add(new Bonus("Czas oceny auta - permanentnie", "Kupno zmniejsza czas potrzebny do oceny auta o: -3%", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsMultipliedByOneAndAHalf, 15, 10, -3f));
		bonuses.Add(new Bonus("Zmniejszenie ceny surowców - do prestiżu", "Kupno zwiększa bonus o: -5% ceny surowców", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsMultipliedByTwo, 15, 3, -5f));
		bonuses.Add(new Bonus("Zmniejszenie ceny surowców - permanentnie", "Kupno zwiększa bonus o: -5% ceny surowców", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsMultipliedByTwo, 60, 3, -5f));
		bonuses.Add(new Bonus("Więcej fanów z zadań - do prestiżu", "Kupno zwiększa bonus o: +10% fanów z zadań", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsMultipliedByTwo, 5, 5, 10f));
		bonuses.Add(new Bonus("Więcej fanów z zadań - permanentnie", "Kupno zwiększa bonus o: +10% fanów z zadań", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsMultipliedByTwo, 12, 5, 10f));
		// For these three timed bonuses the buy action reads bonus.feature as the number of hours
		// to add.
		bonuses.Add(new Bonus(bonusToEarnings1Hour, "Zwiększ zarobki o 100% przez 1 godzinę", BonusType.BonusToEarnings, BonusPriceType.FixedNumberOfCrystals, 10, 1, 1f));
		bonuses.Add(new Bonus(bonusToEarnings4Hour, "Zwiększ zarobki o 100% przez 4 godziny", BonusType.BonusToEarnings, BonusPriceType.FixedNumberOfCrystals, 50, 1, 4f));
		bonuses.Add(new Bonus(bonusToEarnings8Hour, "Zwiększ zarobki o 100% przez 8 godzin", BonusType.BonusToEarnings, BonusPriceType.FixedNumberOfCrystals, 110, 1, 8f));
		bonuses.Add(new Bonus(buyReward1, "Natychmiastowe otrzymanie /1/", BonusType.Money, BonusPriceType.FixedNumberOfCrystals, 30, 1, 1f));
		bonuses.Add(new Bonus(buyReward3, "Natychmiastowe otrzymanie /1/", BonusType.Money, BonusPriceType.FixedNumberOfCrystals, 80, 1, 3f));
		bonuses.Add(new Bonus(buyReward6, "Natychmiastowe otrzymanie /1/", BonusType.Money, BonusPriceType.FixedNumberOfCrystals, 150, 1, 6f));
		bonuses.Add(new Bonus("Zmniejsz czas budowy - do prestiżu", "Kupno zwiększa bonus o: -10% czasu budowy", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsMultipliedByTwo, 30, 2, -10f));
		bonuses.Add(new Bonus("Zmniejsz czas budowy - permanentnie", "Kupno zwiększa bonus o: -10% czasu budowy", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsMultipliedByTwo, 120, 2, -10f));
	}

	/// <summary>
	/// Upserts the bonus into the matching dictionary keyed by title: levelled bonuses keep their
	/// level, timed bonuses keep their end date.
	/// </summary>
	private void SaveBonus(Bonus bonus)
	{
		if (bonus.type == BonusType.Integer || bonus.type == BonusType.Percent)
		{
			if (!bonusesData.bonusesWithLevels.ContainsKey(bonus.title))
			{
				bonusesData.bonusesWithLevels.Add(bonus.title, bonus.level);
			}
			else
			{
				bonusesData.bonusesWithLevels[bonus.title] = bonus.level;
			}
		}
		else if (bonus.type == BonusType.BonusToEarnings)
		{
			if (!bonusesData.bonusesWithEndDate.ContainsKey(bonus.title))
			{
				bonusesData.bonusesWithEndDate.Add(bonus.title, bonus.endDate);
			}
			else
			{
				bonusesData.bonusesWithEndDate[bonus.title] = bonus.endDate;
			}
		}
		// Money bonuses add nothing to either dictionary, yet the whole data set is still saved.
		Singleton<Player>.Instance.SaveBonuses(bonusesData);
	}

	public void ResetNonPermanentBonuses()
	{
		foreach (Bonus bonus in bonuses)
		{
			// Because of the else-if, a bonus whose level is reset here does not also have its end
			// date cleared in the same pass.
			if (bonus.level != 0 && !bonus.isPermanent)
			{
				bonus.level = 0;
				SaveBonus(bonus);
			}
			else if (bonus.endDate > DateTime.UtcNow)
			{
				// new DateTime() is DateTime.MinValue, earlier than any current time, so CanBuy
				// lets this bonus be bought again.
				bonus.endDate = new DateTime();
				SaveBonus(bonus);
			}
		}
		// Clearing the shared end time makes BonusToEarningsIsOn return false at once.
		bonusesData.timeWhenBonusToEarningsWillFinish = new DateTime();
		Singleton<Player>.Instance.SaveBonuses(bonusesData);
	}

	public long GetBonusToEarningsPrice(long moneyToAdd)
	{
		// With the bonus active and the default multiplier, 500 becomes 1000; otherwise 500 is
		// returned unchanged.
		return moneyToAdd * (BonusToEarningsIsOn() ? bonusToEarningsMultiplier : 1);
	}

	public bool BonusToEarningsIsOn()
	{
		// Uses >=, so the bonus still counts as on at the exact finishing instant.
		return timeWhenBonusToEarningsWillFinish >= DateTime.UtcNow;
	}

	public long GetIncome(int hours)
	{
		CarInformation mostExpensiveCar = Singleton<Production>.Instance.GetMostExpensiveCars(1)[0];
		float secondsInHour = 3600f;
		// One hour with a construction time of 240 s gives 3600 / 240 = 15 cars; Convert.ToInt64
		// rounds to the nearest whole number rather than truncating.
		long carsBuilt = Convert.ToInt64(hours * secondsInHour / mostExpensiveCar.GetCarConstructionTime());
		// Doubles with a literal 2 while the earnings bonus is on, independent of
		// bonusToEarningsMultiplier.
		return mostExpensiveCar.MinPrice() * carsBuilt * (BonusToEarningsIsOn() ? 2 : 1);
	}

	public float GetPlayersTapingPower()
	{
		return GetBonusesImprovement(GetBonusIndex("Siła kliknięć gracza"));
	}

	public float GetReducingPriceOfRawMaterials()
	{
		// Turns a summed percentage into a factor: an improvement of -15 gives (100 - 15) / 100 =
		// 0.85.
		return (100f + GetBonusesImprovement(GetBonusIndex("Zmniejszenie ceny surowców"))) / 100f;
	}

	public float GetSpeedingUpCarSales()
	{
		// Subtracts instead of adding, so a summed improvement of +20 yields 0.8.
		return (100f - GetBonusesImprovement(GetBonusIndex("Szybsza sprzedaż samochodów"))) / 100f;
	}

	public float GetReduceQualityControlTime()
	{
		return (100f + GetBonusesImprovement(GetBonusIndex("Czas oceny auta"))) / 100f;
	}

	public float GetReduceConstrucionTime()
	{
		return (100f + GetBonusesImprovement(GetBonusIndex("Zmniejsz czas budowy"))) / 100f;
	}

	public int GetAddedStorehouseUpgrade()
	{
		// The cast to int truncates any fractional improvement toward zero.
		return (int)GetBonusesImprovement(GetBonusIndex(upgradeTheStorehouse));
	}

	public int GetAddedWorkStationQuality()
	{
		return (int)GetBonusesImprovement(GetBonusIndex("Zwiększenie jakości stanowisk"));
	}

	public float GetMoreFansForTasks()
	{
		return (100f + GetBonusesImprovement(GetBonusIndex("Więcej fanów z zadań"))) / 100f;
	}

	public float GetReduceTimeOfProductPreparationInStorehouse()
	{
		return (100f + GetBonusesImprovement(GetBonusIndex("Czas przygotowania magazynu"))) / 100f;
	}

	private int GetBonusIndex(string searchedString)
	{
		// First throws if no title matches the prefix plus " - do prestiżu", so the prefix must
		// match the titles in Start exactly.
		return bonuses.IndexOf(bonuses.First((Bonus bonus) => bonus.title == searchedString + " - do prestiżu"));
	}

	private float GetBonusesImprovement(int index)
	{
		// Adds the prestige entry and the permanent entry that follows it.
		return bonuses[index].GetImprovement() + bonuses[index + 1].GetImprovement();
	}

	private void AddBonusToEarningsTime(double hours)
	{
		// An expired timer restarts from now, so hours stack only on remaining time: 1 h left plus
		// 4 h gives 5 h from now, while an expired one gives 4 h from now.
		if (timeWhenBonusToEarningsWillFinish < DateTime.UtcNow)
		{
			bonusesData.timeWhenBonusToEarningsWillFinish = DateTime.UtcNow;
		}
		bonusesData.timeWhenBonusToEarningsWillFinish = timeWhenBonusToEarningsWillFinish.AddHours(hours);
		// Starts the panel's countdown coroutine only when the panel reports it should be shown.
		if (Singleton<BonusesPanel>.Instance.ShouldShowBonusToEarningsTimeLeft())
		{
			StartCoroutine(Singleton<BonusesPanel>.Instance.UpdateBonusToEarningsTimeLeft());
		}
		// Saves only the shared end time; callers save the individual bonus through SaveBonus.
		Singleton<Player>.Instance.SaveBonuses(bonusesData);
	}

	public bool CanBuy(Bonus bonusToBuy)
	{
		string title = bonusToBuy.title;
		if (title != null)
		{
			if (buyBonusesMap == null)
			{
				buyBonusesMap = new Dictionary<string, int>(7)
				{
					{ bonusToEarnings, 0 },
					{ bonusToEarnings1Hour, 0 },
					{ bonusToEarnings4Hour, 0 },
					{ bonusToEarnings8Hour, 0 },
					{ buyReward1, 1 },
					{ buyReward3, 1 },
					{ buyReward6, 1 }
				};
			}
			int bonusKind;
			if (buyBonusesMap.TryGetValue(title, out bonusKind))
			{
				switch (bonusKind)
				{
				// Timed earnings bonuses can be bought only after their own end date has passed.
				case 0:
					return bonusToBuy.endDate < DateTime.UtcNow;
				// Instant money rewards have no limit.
				case 1:
					return true;
				}
			}
		}
		// Levelled bonuses, and any bonus with a null title, are buyable only below their maximum
		// level.
		return bonusToBuy.level < bonusToBuy.maxLevel;
	}

	public UnityAction GetUnityActionForBuyButton(Bonus bonus)
	{
		string title = bonus.title;
		if (title != null)
		{
			if (getUnityActionMap == null)
			{
				getUnityActionMap = new Dictionary<string, int>(7)
				{
					{ bonusToEarnings, 0 },
					{ bonusToEarnings1Hour, 1 },
					{ bonusToEarnings4Hour, 1 },
					{ bonusToEarnings8Hour, 1 },
					{ buyReward1, 2 },
					{ buyReward3, 2 },
					{ buyReward6, 2 }
				};
			}
			int actionKind;
			if (getUnityActionMap.TryGetValue(title, out actionKind))
			{
				switch (actionKind)
				{
				case 0:
					// The advertisement bonus always adds 2 hours, extending both the shared timer
					// and this bonus's own end date from now when expired and from the current end
					// otherwise; it then reports analytics, notifies the panel and saves.
					return delegate
					{
						double hours = 2.0;
						if (Singleton<Testing>.Instance != null && Singleton<Testing>.Instance.shorterTime)
						{
							hours /= platformMultiplier;
						}
						AddBonusToEarningsTime(hours);
						if (bonus.endDate < DateTime.UtcNow)
						{
							bonus.endDate = DateTime.UtcNow;
						}
						bonus.endDate = bonus.endDate.AddHours(hours);
						EventsManagerMethods.OnBonusWasBought(bonusToEarnings);
						EventsManagerMethods.OnAdWasWatched("Zakładka bonusy - Bonus do zarobków");
						Singleton<BonusesPanel>.Instance.OnBonusToEarningsAdWasShown();
						SaveBonus(bonus);
					};
				case 1:
					// Crystal-priced timed bonuses stack onto the shared timer, but their own end
					// date is set to now plus the hours rather than extended, which matches CanBuy
					// letting them be bought only after expiry.
					return delegate
					{
						double hours = bonus.feature;
						if (Singleton<Testing>.Instance != null && Singleton<Testing>.Instance.shorterTime)
						{
							hours /= platformMultiplier;
						}
						AddBonusToEarningsTime(hours);
						bonus.endDate = DateTime.UtcNow.AddHours(hours);
						SaveBonus(bonus);
					};
				case 2:
					return delegate
					{
						// Pays out the bonus's moneyPrice through a Player coroutine started on
						// this component.
						StartCoroutine(Player.AddMoney(0.7f, bonus.moneyPrice));
					};
				}
			}
		}
		// Handler for levelled bonuses: raises the level by one, saves it and queues the bonus's
		// list index for animation.
		return delegate
		{
			// Matches both storehouse upgrade titles by substring; the stand quick buttons are
			// refreshed before the level is raised.
			if (bonus.title.Contains(upgradeTheStorehouse))
			{
				Singleton<ProductionController>.Instance.UpdateQuickButtonsForAllStands();
			}
			bonus.level++;
			SaveBonus(bonus);
			Singleton<BonusesPanel>.Instance.AddBonusToAnimate(bonuses.IndexOf(bonus));
		};
	}
}
