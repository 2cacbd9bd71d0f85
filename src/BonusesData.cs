/*
 * Holds bonus levels and end dates keyed by string, plus one earnings-bonus finish time.
 */
using System;
using System.Collections.Generic;

public class BonusesData
{
	public DateTime timeWhenBonusToEarningsWillFinish;
	public Dictionary<string, int> bonusesWithLevels = new Dictionary<string, int>();
	public Dictionary<string, DateTime> bonusesWithEndDate = new Dictionary<string, DateTime>();
}
