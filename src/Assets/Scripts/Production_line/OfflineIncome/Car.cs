using System;
using System.Collections.Generic;

namespace Assets.Scripts.Production_line.OfflineIncome
{
    /// <summary>
    /// Represents a car instance that can have customized parameters and
    /// features based on its type. The class provides predefined configurations
    /// for different car types and allows for individual car customization.
    /// </summary>
    public class Car
    {
        /// <summary>
        /// Represents the maximum efficiency value used when scaling the car's sell value.
        /// </summary>
        private const int MaxEfficiency = 5;

        /// <summary>
        /// Represents the configuration details for various car types within the game system.
        /// Each entry in the dictionary corresponds to a specific car type and contains
        /// various resource and operational attributes associated with the production of that car type.
        /// </summary>
        public static readonly Dictionary<CarType, Dictionary<CarParams, int>> CarTable = new Dictionary<CarType, Dictionary<CarParams, int>>()
        {
            {
                CarType.Compact, new Dictionary<CarParams, int>()
                {
                    { CarParams.Taps, 20 },
                    { CarParams.FirstResource, 1 },
                    { CarParams.SecondResource, 1 },
                    { CarParams.ThirdResource, 1 },
                    { CarParams.FourthResource, 1 },
                    { CarParams.FifthResource, 1 },
                }
            },
            {
                CarType.Sedan,
                new Dictionary<CarParams, int>()
                {
                    { CarParams.Taps, 30 },
                    { CarParams.FirstResource, 2 },
                    { CarParams.SecondResource, 2 },
                    { CarParams.ThirdResource, 1 },
                    { CarParams.FourthResource, 2 },
                    { CarParams.FifthResource, 2 },
                }
            },
            {
                CarType.Hatchback,
                new Dictionary<CarParams, int>()
                {
                    { CarParams.Taps, 40 },
                    { CarParams.FirstResource, 2 },
                    { CarParams.SecondResource, 3 },
                    { CarParams.ThirdResource, 2 },
                    { CarParams.FourthResource, 3 },
                    { CarParams.FifthResource, 3 },
                }
            },
            {
                CarType.Minivan,
                new Dictionary<CarParams, int>()
                {
                    { CarParams.Taps, 50 },
                    { CarParams.FirstResource, 4 },
                    { CarParams.SecondResource, 4 },
                    { CarParams.ThirdResource, 2 },
                    { CarParams.FourthResource, 4 },
                    { CarParams.FifthResource, 4 },
                }
            },
            {
                CarType.Coupe,
                new Dictionary<CarParams, int>()
                {
                    { CarParams.Taps, 60 },
                    { CarParams.FirstResource, 5 },
                    { CarParams.SecondResource, 5 },
                    { CarParams.ThirdResource, 3 },
                    { CarParams.FourthResource, 6 },
                    { CarParams.FifthResource, 5 },
                }
            },
            {
                CarType.Combi,
                new Dictionary<CarParams, int>()
                {
                    { CarParams.Taps, 80 },
                    { CarParams.FirstResource, 7 },
                    { CarParams.SecondResource, 7 },
                    { CarParams.ThirdResource, 5 },
                    { CarParams.FourthResource, 8 },
                    { CarParams.FifthResource, 7 },
                }
            },
            {
                CarType.Cabriolet,
                new Dictionary<CarParams, int>()
                {
                    { CarParams.Taps, 100 },
                    { CarParams.FirstResource, 10 },
                    { CarParams.SecondResource, 10 },
                    { CarParams.ThirdResource, 6 },
                    { CarParams.FourthResource, 10 },
                    { CarParams.FifthResource, 10 },
                }
            },
            {
                CarType.Suv,
                new Dictionary<CarParams, int>()
                {
                    { CarParams.Taps, 120 },
                    { CarParams.FirstResource, 12 },
                    { CarParams.SecondResource, 13 },
                    { CarParams.ThirdResource, 8 },
                    { CarParams.FourthResource, 12 },
                    { CarParams.FifthResource, 13 },
                }
            },
            {
                CarType.Limousine,
                new Dictionary<CarParams, int>()
                {
                    { CarParams.Taps, 140 },
                    { CarParams.FirstResource, 15 },
                    { CarParams.SecondResource, 15 },
                    { CarParams.ThirdResource, 10 },
                    { CarParams.FourthResource, 16 },
                    { CarParams.FifthResource, 16 },
                }
            },
            {
                CarType.Offroad,
                new Dictionary<CarParams, int>()
                {
                    { CarParams.Taps, 160 },
                    { CarParams.FirstResource, 19 },
                    { CarParams.SecondResource, 18 },
                    { CarParams.ThirdResource, 13 },
                    { CarParams.FourthResource, 17 },
                    { CarParams.FifthResource, 20 },
                }
            },
            {
                CarType.Van,
                new Dictionary<CarParams, int>()
                {
                    { CarParams.Taps, 180 },
                    { CarParams.FirstResource, 23 },
                    { CarParams.SecondResource, 22 },
                    { CarParams.ThirdResource, 15 },
                    { CarParams.FourthResource, 22 },
                    { CarParams.FifthResource, 25 },
                }
            },
            {
                CarType.Lcv,
                new Dictionary<CarParams, int>()
                {
                    { CarParams.Taps, 200 },
                    { CarParams.FirstResource, 29 },
                    { CarParams.SecondResource, 26 },
                    { CarParams.ThirdResource, 19 },
                    { CarParams.FourthResource, 27 },
                    { CarParams.FifthResource, 30 },
                }
            },
            {
                CarType.Truck,
                new Dictionary<CarParams, int>()
                {
                    { CarParams.Taps, 220 },
                    { CarParams.FirstResource, 35 },
                    { CarParams.SecondResource, 33 },
                    { CarParams.ThirdResource, 22 },
                    { CarParams.FourthResource, 33 },
                    { CarParams.FifthResource, 32 },
                }
            },
            {
                CarType.Pickup,
                new Dictionary<CarParams, int>()
                {
                    { CarParams.Taps, 240 },
                    { CarParams.FirstResource, 41 },
                    { CarParams.SecondResource, 39 },
                    { CarParams.ThirdResource, 25 },
                    { CarParams.FourthResource, 38 },
                    { CarParams.FifthResource, 39 },
                }
            },
            {
                CarType.LargeCoupe,
                new Dictionary<CarParams, int>()
                {
                    { CarParams.Taps, 260 },
                    { CarParams.FirstResource, 45 },
                    { CarParams.SecondResource, 44 },
                    { CarParams.ThirdResource, 30 },
                    { CarParams.FourthResource, 45 },
                    { CarParams.FifthResource, 47 },
                }
            },
            {
                CarType.Dumper,
                new Dictionary<CarParams, int>()
                {
                    { CarParams.Taps, 290 },
                    { CarParams.FirstResource, 55 },
                    { CarParams.SecondResource, 54 },
                    { CarParams.ThirdResource, 37 },
                    { CarParams.FourthResource, 57 },
                    { CarParams.FifthResource, 54 },
                }
            },
        };

        /// <summary>
        /// Represents the type of car, determining the categorical characteristics and parameters of the vehicle.
        /// This attribute is read-only and initialized during instantiation.
        /// </summary>
        public readonly CarType Type;

        /// <summary>
        /// Represents the duration in seconds required to sell a single vehicle.
        /// For standard cars it equals the production time per stand; custom cars set it directly.
        /// </summary>
        public readonly int SecondsToSell;

        /// <summary>
        /// Represents the time in seconds required for a stand to produce this car.
        /// This is calculated based on the production time per tap and the number of taps required.
        /// The value is immutable and initialized during the creation of a car instance.
        /// </summary>
        public readonly int SecondsToProducePerStand;

        /// <summary>
        /// Represents the numeric value associated with the amount of the first resource required for car production.
        /// This variable is part of the game's car resource attributes configuration.
        /// </summary>
        private readonly int _firstResource;

        /// <summary>
        /// Represents the SecondResource property, which specifies an attribute 
        /// related to the resources required for the production of a car.
        /// This field is read-only and initialized during the construction of the Car object.
        /// </summary>
        private readonly int _secondResource;

        /// <summary>
        /// Represents the amount of the third resource required in the production of a car.
        /// This value is initialized from the game's resource attributes table based on 
        /// the specific car type during the construction of a <see cref="Car"/> instance.
        /// </summary>
        private readonly int _thirdResource;

        /// <summary>
        /// Represents the fourth resource requirement attribute for a custom car configuration.
        /// </summary>
        private readonly int _fourthResource;

        /// <summary>
        /// Represents the amount of the fifth resource required to produce this car type.
        /// </summary>
        private readonly int _fifthResource;

        /// <summary>
        /// Represents the current efficiency level of the car (the number of ideal parts).
        /// Higher values indicate a higher sell value.
        /// </summary>
        private int _efficiency;

        /// <summary>
        /// Indicates whether the car was created as a custom car
        /// rather than from the base properties of a car type.
        /// </summary>
        private readonly bool _isCustom;

        /// <summary>
        /// Represents the custom value of taps for a car, used when the car has been
        /// modified to deviate from its base car type properties.
        /// </summary>
        private readonly int _customTaps;

        /// <summary>
        /// Calculates the total resource requirement for the car's configuration.
        /// Sums up all the resource requirements and converts the value to an integer.
        /// </summary>
        /// <returns>
        /// An integer representing the total resource requirement.
        /// </returns>
        private int GetTotalResourceCost()
        {
            return (int)(_firstResource * 200 
                            + _secondResource * 100 
                            + _thirdResource * 300 
                            + _fourthResource * 200 
                            + _fifthResource * 200);
        }

        /// <summary>
        /// Initializes a new instance of a car based on the specified car type and efficiency.
        /// This constructor sets up the car's attributes using predefined configurations
        /// from the <see cref="CarTable"/> dictionary for the given car type.
        /// </summary>
        /// <param name="type">The car type, which determines its production and sales characteristics.</param>
        /// <param name="efficiency">The efficiency level of the car, where higher values indicate better sales potential.</param>
        public Car(CarType type, int efficiency = default)
        {
            Type = type;
            int carCount = CarTable[type][CarParams.Taps];
            SecondsToProducePerStand = 3 * carCount;
            SecondsToSell = SecondsToProducePerStand;
            _firstResource = CarTable[type][CarParams.FirstResource];
            _secondResource = CarTable[type][CarParams.SecondResource];
            _thirdResource = CarTable[type][CarParams.ThirdResource];
            _fourthResource = CarTable[type][CarParams.FourthResource];
            _fifthResource = CarTable[type][CarParams.FifthResource];
            _isCustom = default;
            this._efficiency = efficiency;
        }

        /// <summary>
        /// Calculates the value of the car based on the efficiency.
        /// </summary>
        /// <returns>Calculated car value</returns>
        public int GetCarSellValue()
        {
            if (_isCustom) return _customTaps;
            int minValue = GetTotalResourceCost() * 2;
            int maxValue = GetTotalResourceCost() * 4;
            int priceVariability = (maxValue - minValue) * _efficiency / MaxEfficiency;
            int carValue = minValue + priceVariability;
            return carValue;
        }

        /// <summary>
        /// Sets the car efficiency to the given number of ideal parts.
        /// </summary>
        public void SetIdealPartsNumber(int idealParts)
        {
            _efficiency = idealParts;
        }

        /// <summary>
        /// Gets the ideal parts.
        /// </summary>
        public int GetNumOfIdealParts()
        {
            return _efficiency;
        }

        /// <summary>
        /// Initializes a new custom instance of the <see cref="Car"/> class with specified seconds and taps values.
        /// </summary>
        /// <param name="seconds">The number of seconds required to sell the car.</param>
        /// <param name="taps">The custom taps value, also returned as the car's sell value.</param>
        public Car(int seconds, int taps)
        {
            SecondsToSell = seconds;
            _isCustom = true;
            _customTaps = taps;
        }
    }
}
