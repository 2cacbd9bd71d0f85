/*
 * Holds when free crystals can next be received.
 */
using System;

public class BuyingCrystalsData
{
	public DateTime canReceiveFreeCrystals;
}
