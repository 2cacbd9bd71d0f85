/*
 * Tracks one stand's state: a built flag, an upgrade timer, a capped ideal-part chance, and a
 * produced-units counter. The stand counts as broken once that counter reaches a positive
 * threshold, and repairing resets the counter.
 */
using System;

namespace Production_line.OfflineIncome
{
    public class OfflineStand
    {
        private readonly bool isBuilt;
        private int producedUnits;
        private int breakThreshold;

        public bool IsStandBroken()
        {
            // A threshold of zero or less disables breaking; with threshold 5, the stand breaks
            // when producedUnits reaches 5.
            return breakThreshold > 0 && producedUnits >= breakThreshold;
        }

        public void RepairStand()
        {
            // Only the counter is reset and the threshold stays, so the stand breaks again after
            // another threshold's worth of units.
            producedUnits = 0;
        }

        public bool IsUpgrading()
        {
            // Zero or negative remaining time counts as not upgrading.
            return UpgradeTimeRemaining > TimeSpan.Zero;
        }

        public int Id { get; private set; }
        public TimeSpan UpgradeTimeRemaining { get; private set; }
        public decimal ChanceForIdealPart { get; private set; }

        public OfflineStand(int id, bool isBuilt, TimeSpan upgradeTimeRemaining, decimal chanceForIdealPart = 0m,
            int producedUnits = 0, int breakThreshold = 0)
        {
            // Values above 0.5 are clamped rather than rejected, so the next check throws only for
            // negatives; 0.8 becomes 0.5, while -0.1 throws.
            if (chanceForIdealPart > 0.5m)
                chanceForIdealPart = 0.5m;
            if (chanceForIdealPart < 0 || chanceForIdealPart > 0.5m)
                throw new ArgumentOutOfRangeException("chanceForIdealPart must be in range <0f; 0.5f> but was " +
                                                      chanceForIdealPart);

            Id = id;
            UpgradeTimeRemaining = upgradeTimeRemaining;
            this.isBuilt = isBuilt;
            ChanceForIdealPart = chanceForIdealPart;
            this.producedUnits = producedUnits;
            this.breakThreshold = breakThreshold;
        }

        public void OnUnitWasProduced()
        {
            producedUnits += 1;
        }

        public int GetUnitsProduced()
        {
            return producedUnits;
        }

        public bool IsBuilt()
        {
            return isBuilt;
        }
    }
}
