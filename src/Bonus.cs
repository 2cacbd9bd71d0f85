/*
 * Models a purchasable upgrade. Its current level and end date come from the Player singleton when
 * it is built, and its crystal price, total improvement and display text are all derived from that
 * level. Because level is public and mutable, these results follow any later change to it.
 */
using System;

public class Bonus
{
	public readonly string title;
	public readonly string description;
	public readonly BonusType type;
	public readonly BonusPriceType priceType;
	public readonly int price;
	public int level;
	public readonly int maxLevel;
	public DateTime endDate;
	public long moneyPrice;
	public readonly float feature;
	public readonly bool isPermanent;
	readonly bool isBonusTypeAboutTime;
	readonly bool isBonusTypeAboutPercent;

	int GetPrice(float multiplier)
	{
		// Geometric growth, rounded by Convert.ToInt32: price 10, multiplier 1.5, level 3 gives
		// 33.75, which becomes 34.
		return Convert.ToInt32(price * Math.Pow(multiplier, level));
	}

	public string GetDescriptionOfAddedImprovement()
	{
		string texts = string.Empty;
		texts += (this.isBonusTypeAboutTime) ? "+" : string.Empty;
		// Builds text such as "+10%" when feature is 5, level is 2 and the description holds both
		// "+" and "%".
		texts += (this.feature * this.level);
		texts += (this.isBonusTypeAboutPercent) ? "%" : string.Empty;
		return texts;
	}

	public bool ShouldDisplayDescriptionOfAddedImprovement()
	{
		return (this.type == BonusType.Integer || this.type == BonusType.Percent) && this.level > 0;
	}

	public bool MaxLevel()
	{
		// Only Integer and Percent types can reach a maximum, so other types never report one.
		return (this.type == BonusType.Integer || this.type == BonusType.Percent) && this.level >= this.maxLevel;
	}

	public bool ShouldDisplayRemainingTime()
	{
		// True only while the earnings bonus has not yet expired, compared in UTC.
		return this.type == BonusType.BonusToEarnings &&
		this.endDate >= DateTime.UtcNow;
	}

	public int GetPrice()
	{
		if (priceType == BonusPriceType.EachSubsequentAmountOfCrystalsMultipliedByTwo)
		{
			return GetPrice(2);
		}
		else if (priceType == BonusPriceType.EachSubsequentAmountOfCrystalsMultipliedByOneAndAHalf)
		{
			return GetPrice(1.5f);
		}
		else if (priceType == BonusPriceType.EachSubsequentAmountOfCrystalsAddedTwo)
		{
			// Linear growth: price 5 at level 3 costs 11.
			return price + level * 2;
		}
		else if (priceType == BonusPriceType.EachSubsequentAmountOfCrystalsAddedFour)
		{
			return price + level * 4;
		}
		return price;
	}

	public float GetImprovement()
	{
		return feature * level;
	}

	public Bonus(string title,
	             string description,
	             BonusType type,
	             BonusPriceType priceType,
	             int price,
	             int level,
	             float feature)
	{
		this.title = title;
		this.description = description;
		this.type = type;
		this.priceType = priceType;
		this.price = price;
		// The level argument is not the current level; the current level is read from Player.
		this.level = Singleton<Player>.Instance.GetBonusLevel(this);
		// The constructor's level argument becomes the cap.
		this.maxLevel = level;
		this.endDate = Singleton<Player>.Instance.GetBonusEndDate(this);
		this.feature = feature;
		// The display flags are taken from the description text rather than from the bonus type.
		isBonusTypeAboutTime = description.Contains("+");
		isBonusTypeAboutPercent = description.Contains("%");
		isPermanent = title.Contains("permanentnie");
	}
}
