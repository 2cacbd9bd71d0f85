/*
 * Holds a set of power-ups, advances the time-limited ones on each Tick, drops any that have
 * expired, and sums the bonuses of the remaining ones by kind. The constructor splits out the
 * non-permanent power-ups once, and each pruning rebuilds that split, so a set with no
 * time-limited entries skips all per-tick work. Each total filters the active power-ups by
 * interface and adds their bonuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Production_line.OfflineIncome
{
    public class PowerUpManager
    {
        private IEnumerable<IPowerUp> activePowerUps;
        private IEnumerable<IPowerUp> timeLimitedPowerUps;
        private bool containsTimeLimited;
        
        public PowerUpManager(IEnumerable<IPowerUp> powerUps)
        {
            activePowerUps = powerUps;
            // ToList fixes the filtered set here, so it only changes when ClearExpiredPowerUps
            // rebuilds it.
            timeLimitedPowerUps = activePowerUps.Where(pwrUp => !pwrUp.IsPermanent).ToList();
            containsTimeLimited = timeLimitedPowerUps.Any();
        }

        public static PowerUpManager GetEmptyManager()
        {
            return new PowerUpManager(new List<IPowerUp>());
        }

        public IEnumerable<IPowerUp> GetPowerUps()
        {
            return activePowerUps;
        }

        public void Tick(TimeSpan elapsed)
        {
            // With only permanent power-ups, nothing ticks and expiry is not checked at all.
            if (!containsTimeLimited)
                return;

            foreach (var powerUp in timeLimitedPowerUps)
                powerUp.Tick(elapsed);

            // Pruning runs after every power-up has ticked, so one that expires during this tick
            // is removed in the same call.
            ClearExpiredPowerUps();
        }

        private void ClearExpiredPowerUps()
        {
            // Expiry is checked on all active power-ups, not just time-limited ones; once the last
            // time-limited one goes, containsTimeLimited becomes false and later Ticks return at
            // once.
            activePowerUps = activePowerUps.Where(pwrUp => !pwrUp.HasExpired).ToList();
            timeLimitedPowerUps = activePowerUps.Where(pwrUp => !pwrUp.IsPermanent).ToList();
            containsTimeLimited = timeLimitedPowerUps.Any();
        }

        public decimal GetTotalEarningBonus()
        {
            var enr = this.activePowerUps.Where(pwrUp => pwrUp is IEarningPowerUp);
            // Sum over no matches yields 0, so a manager from GetEmptyManager reports a zero
            // bonus.
            var dec = enr.Sum(pwrUp => ((IEarningPowerUp)pwrUp).GetEarningBonus());
            return dec;
        }

        public decimal GetTotalCheaperResourcesBonus()
        {
            var enr = activePowerUps.Where(pwrUp => pwrUp is ICheaperResourcesPowerUp);
            var dec = enr.Sum(pwrUp => ((ICheaperResourcesPowerUp)pwrUp).GetResourcesCostBonus());
            return dec;
        }

        public decimal GetTotalFasterCarProductionBonus()
        {
            var enr = activePowerUps.Where(pwrUp => pwrUp is IFasterCarProductionPowerUp);
            var dec = enr.Sum(pwrUp => ((IFasterCarProductionPowerUp)pwrUp).GetCarProductionBonus());
            return dec;
        }

        public decimal GetTotalFasterCarSellingBonus()
        {
            var enr = activePowerUps.Where(pwrUp => pwrUp is IFasterCarSellingPowerUp);
            var dec = enr.Sum(pwrUp => ((IFasterCarSellingPowerUp)pwrUp).GetCarSellingBonus());
            return dec;
        }

        public decimal GetTotalStandQualityBonus()
        {
            var enr = activePowerUps.Where(pwrUp => pwrUp is IStandQualityPowerUp);
            var dec = enr.Sum(pwrUp => ((IStandQualityPowerUp)pwrUp).GetStandQualityBonus());
            return dec;
        }
    }
}
