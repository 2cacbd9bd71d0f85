/*
 * Serializable refund record: company name, money, crystals, prestige level, highest researched
 * car and highest building level.
 */
using System;

[Serializable]
public class RefundJSON
{
	public string company_name;

	public ulong money;

	public long crystals;

	public int prestige_level;

	public int highest_car_researched;

	public int highest_building_lvl;
}
