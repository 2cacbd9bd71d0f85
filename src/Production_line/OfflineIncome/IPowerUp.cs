/*
 * Contracts for power-ups. IPowerUp reports whether it is permanent or expired and advances by
 * elapsed time through Tick. Each of the other interfaces exposes a single decimal bonus:
 * earnings, car selling, car production, resource cost or stand quality.
 */
using System;

namespace Production_line.OfflineIncome
{
	public interface IPowerUp
	{
		bool IsPermanent { get; }
		bool HasExpired { get; }
		void Tick(TimeSpan elapsed);
	}

	public interface IEarningPowerUp
	{
		decimal GetEarningBonus();
	}

	public interface IFasterCarSellingPowerUp
	{
		decimal GetCarSellingBonus();
	}

	public interface IFasterCarProductionPowerUp
	{
		decimal GetCarProductionBonus();
	}

	public interface ICheaperResourcesPowerUp
	{
		decimal GetResourcesCostBonus();
	}

	public interface IStandQualityPowerUp
	{
		decimal GetStandQualityBonus();
	}
}
