using System;
using UnityEngine;

namespace Assets.Scripts.Production_line.OfflineIncome
{
    /// <summary>
    /// Represents a worker entity with specific stats and shift responsibilities
    /// within a production environment.
    /// </summary>
    public class AssemblyWorker
    {
        /// <summary>
        /// Represents the shift assigned to a worker in the assembly line system.
        /// Determines the working hours or specific role of the worker during the shift.
        /// </summary>
        public WorkerShift Shift { get; private set; }
        /// <summary>
        /// Represents the maximum limit for certain attribute values within the context of the AssemblyWorker.
        /// </summary>
        private const int MaxStat = 20;
        /// <summary>
        /// Lowest base salary a worker can have.
        /// </summary>
        private const int baseSalaryMin = 100;
        /// <summary>
        /// Highest base salary a worker can have.
        /// </summary>
        private const int baseSalaryMax = 300;
        /// <summary>
        /// Represents the quality-related statistic of the worker, influencing performance outcomes related to quality.
        /// This value is typically regulated to ensure levels remain within an acceptable range.
        /// </summary>
        /// <remarks>
        /// This property enforces validation to restrict the value below the maximum threshold and ensure
        /// it meets the necessary stat requirements. When the value exceeds the predefined maximum,
        /// it is set to the maximum.
        /// </remarks>
        public int QualityStat
        {
            get => qualityStat;
            private set
            {
                if (value > MaxStat) { value = MaxStat; }
                ValidateStat(value);
                qualityStat = value;
            }
        }

        /// <summary>
        /// Represents the endurance statistic of the worker. This property is used to track and validate the worker's endurance level,
        /// ensuring it is clamped within predefined limits.
        /// </summary>
        public int EnduranceStat
        {
            get => enduranceStat;
            set
            {
                if (value > MaxStat) { value = MaxStat; }
                ValidateStat(value);
                enduranceStat = value;
            }
        }

        /// <summary>Property for accessing and updating SpeedStat</summary>
        public int SpeedStat
        {
            get => speedStat;
            set
            {
                if (value > MaxStat) { value = MaxStat; }
                ValidateStat(value);
                speedStat = value;
            }
        }
        /// <summary>
        /// Represents the base salary for the worker, which serves as the foundation
        /// for calculating the worker's overall salary.
        /// </summary>
        private int BaseSalary
        {
            get => baseSalary;
            set => baseSalary = value;
        }

        /// <summary>
        /// Represents the starting time of a training session for a worker. This is set when the training period begins.
        /// If null, it indicates the worker has no scheduled training start time.
        /// </summary>
        public DateTime? trainingStart;
        /// <summary>
        /// Represents the end timestamp of a training session.
        /// If the value is null, the worker has no scheduled training end time.
        /// </summary>
        public DateTime? trainingEnd;

        /// <summary>
        /// Indicates whether the worker is assigned to maintenance duties.
        /// </summary>
        public bool isMaintenancePerson;

        /// <summary>
        /// Represents the identifier for the stand currently assigned to the worker.
        /// This is an indeterminate ID, referring to index of Stand in List.
        /// </summary>
        public int standId;

        /// <summary>
        /// Represents a worker responsible for a specific shift with customizable statistics.
        /// Handles validation of stats and provides methods for calculating associated values.
        /// </summary>
        public AssemblyWorker(WorkerShift shift, int qualityStat, int speedStat, int enduranceStat, 
            int? baseSalary = null, DateTime? trainingStart = null, DateTime? trainingEnd = null, 
            bool isMaintenancePerson = false, int standId = 1)
        {
            Shift = shift;
            QualityStat = qualityStat;
            SpeedStat = speedStat;
            EnduranceStat = enduranceStat;
            BaseSalary = baseSalary ?? GetRandomBaseSalary();
            if (baseSalary < baseSalaryMin || baseSalary > baseSalaryMax)
                throw new ArgumentOutOfRangeException(
                    $"BaseSalary cannot exceed min: {baseSalaryMin} and max {baseSalaryMax} values, BaseSalary received: {baseSalary}");
            this.trainingStart = trainingStart;
            this.trainingEnd = trainingEnd;
            this.isMaintenancePerson = isMaintenancePerson;
            this.standId = standId;
        }

        /// <summary>
        /// Validates that the provided stat value is positive and not above the allowed limit.
        /// Throws an exception if the stat is outside the valid range.
        /// </summary>
        /// <param name="stat">The stat value to be validated.</param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the stat value is outside the valid range.</exception>
        private static void ValidateStat(int stat)
        {
            if (stat <= 0 || stat > 21)
            {
                throw new ArgumentOutOfRangeException(
                    $"Worker's stat must be in range <0; 20>. Given: {stat}.");
            }
        }

        /// <summary>
        /// Calculates the worker's salary: the base salary plus a bonus scaled by the
        /// quality (20%), speed (70%) and endurance (40%) stats.
        /// </summary>
        /// <returns>The calculated total salary, rounded away from zero.</returns>
        public int GetSalary()
        {
            var salary = BaseSalary +
                         BaseSalary * QualityStat * 0.2m * SpeedStat * 0.7m * EnduranceStat * 0.4m;
            return (int)decimal.Round(salary, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Gets random base salary between specified min and max.
        /// </summary>
        private static int GetRandomBaseSalary()
        {
            return UnityEngine.Random.Range(baseSalaryMin, baseSalaryMax);
        }
        /// <summary>
        /// Determines whether the worker is in training on the provided date.
        /// Checks if the provided date falls within the worker's training period (trainingStart to trainingEnd).
        /// </summary>
        /// <param name="date">The date to evaluate.</param>
        /// <returns>True if the worker trains on the given date; otherwise, false.</returns>
        public bool Trains(DateTime date)
        {
            return trainingStart != null && trainingStart <= date && trainingEnd != null && date <= trainingEnd;
        }


        /// <summary>
        /// Represents the quality stat of the worker, which contributes to the overall performance metrics.
        /// This value is clamped within a predefined range and validated to ensure it adheres to allowed limits.
        /// </summary>
        private int qualityStat;

        /// <summary>
        /// Represents the endurance stat of the worker, which impacts their performance and efficiency.
        /// This value must be within a defined range and no less than the minimum stat value.
        /// </summary>
        private int enduranceStat;

        /// <summary>
        /// Represents the speed statistic of the worker, which impacts productivity and efficiency within the assembly process.
        /// </summary>
        private int speedStat;

        /// <summary>
        /// Represents the base salary of the worker, calculated without considering dynamic bonuses or shift-specific factors.
        /// </summary>
        private int baseSalary;
    }
}
