/*
 * Provides timed or permanent game bonuses: the base class tracks remaining time and expiry, and
 * each subclass stores one decimal bonus that its getter returns unchanged. Callers advance a
 * power-up by passing elapsed time to Tick. A duration of zero seconds makes the bonus permanent,
 * so Tick leaves it untouched.
 */
using System;

namespace Production_line.OfflineIncome
{
	public abstract class PowerUp : IPowerUp
	{
		public bool IsPermanent { get; set; }
		public TimeSpan TimeRemaining { get; private set; }
		public bool HasExpired { get; private set; }

		/// <summary>
		/// Negative durations throw. Positive seconds pass through OfflineIncome.GetSecondsInGame
		/// before becoming TimeRemaining.
		/// </summary>
		protected PowerUp(int secondsRemaining = 0)
		{
			if (secondsRemaining < 0)
			{
				throw new ArgumentOutOfRangeException("secondsRemaining cannot be lower than 0, given: " + secondsRemaining);
			}
			else if (secondsRemaining == 0)
			{
				TimeRemaining = TimeSpan.Zero;
				IsPermanent = true;
				return;
			}

			TimeRemaining = TimeSpan.FromSeconds((double)OfflineIncome.GetSecondsInGame(secondsRemaining));

			IsPermanent = false;
		}

		public void Tick(TimeSpan elapsed)
		{
			if (IsPermanent)
			{
				return;
			}

			// Expiry is set only on a call that finds no time left, so it lags by one tick. For
			// example, with 5s left, Tick(5s) leaves zero, and only the next Tick sets HasExpired.
			if (TimeRemaining <= TimeSpan.Zero)
			{
				HasExpired = true;
			}
			else
			{
				// The result is not clamped, so TimeRemaining can go negative: 3s minus 5s leaves
				// -2s.
				TimeSpan timeSpan = TimeRemaining - elapsed;
				TimeRemaining = timeSpan;
			}
		}
	}
	
	public class CheaperResourcesPowerUp : PowerUp, ICheaperResourcesPowerUp, IPowerUp
	{
		/// <summary>
		/// The constructor argument is kept as given, with no range check.
		/// </summary>
		readonly decimal byPercent;

		public decimal GetResourcesCostBonus()
		{
			return this.byPercent;
		}

		public CheaperResourcesPowerUp(decimal byPercent, int secondsRemaining = 0) : base(secondsRemaining)
		{
			this.byPercent = byPercent;
		}
	}

    public class EarningPowerUp : PowerUp, IEarningPowerUp, IPowerUp
    {
        readonly decimal byPercent;

		public decimal GetEarningBonus()
		{
			return this.byPercent;
		}

		public EarningPowerUp(decimal byPercent, int secondsRemaining = 0) : base(secondsRemaining)
		{
			this.byPercent = byPercent;
		}
    }
	
	public class FasterCarSellingPowerUp : PowerUp, IFasterCarSellingPowerUp, IPowerUp
	{
		readonly decimal shortenedBy;

		public FasterCarSellingPowerUp(decimal shortenedBy, int secondsRemaining = 0) : base(secondsRemaining)
		{
			this.shortenedBy = shortenedBy;
		}

		public decimal GetCarSellingBonus()
		{
			return this.shortenedBy;
		}
	}
	
	public class FasterCarProductionPowerUp : PowerUp, IFasterCarProductionPowerUp, IPowerUp
	{
		readonly decimal shortenedBy;

		public decimal GetCarProductionBonus()
		{
			return this.shortenedBy;
		}

		public FasterCarProductionPowerUp(decimal shortenedBy, int secondsRemaining = 0) : base(secondsRemaining)
		{
			this.shortenedBy = shortenedBy;
		}
	}

	public class StandQualityPowerUp : PowerUp, IStandQualityPowerUp, IPowerUp
	{
		readonly decimal byPercent;

		public StandQualityPowerUp(decimal byPercent, int secondsRemaining = 0) : base(secondsRemaining)
		{
			this.byPercent = byPercent;
		}

		public decimal GetStandQualityBonus()
		{
			return this.byPercent;
		}
	}
}
