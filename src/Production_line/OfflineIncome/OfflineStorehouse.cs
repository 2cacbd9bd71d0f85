/*
 * Tracks five resource counts and checks or changes them by the per-car amounts read from
 * Car.CarTable. Unless ignoreSubtracted is set, the check and the removal both ask the
 * OfflineIncome singleton how many materials were already subtracted for the last subassembly.
 * They then skip that many leading resources. That count must stay the same between the two calls
 * for them to agree.
 */
using Assets.Scripts.Production_line.OfflineIncome;

namespace Production_line.OfflineIncome
{
    public class OfflineStorehouse
    {
		private int ThirdResourceCount { get; set; }

		/// <summary>
		/// Indexes 0 to 3 pick the first four counts; any other index, including a negative one,
		/// returns the fifth.
		/// </summary>
		public int GetResourceCount(int resourceIndex) {
			if (resourceIndex == 0) {
				return this.FirstResourceCount;
			}
			if (resourceIndex == 1) {
				return this.SecondResourceCount;
			}
			if (resourceIndex == 2) {
				return this.ThirdResourceCount;
			}
			if (resourceIndex == 3) {
				return this.FourthResourceCount;
			}
			return this.FifthResourceCount;
		}

		public void RemoveResourcesForCar(CarType carType, bool ignoreSubtracted = false) {
			// With num 2, only the third, fourth and fifth counts are reduced, because the first
			// two were already taken.
			int num = ignoreSubtracted ? 0 : Singleton<global::Production_line.OfflineIncome.OfflineIncome>.Instance.HowManyTimesMaterialsWereSubtractedForLastSubassembly();
			// Nothing is removed unless the check passes; the check asks the singleton again
			// rather than reusing num.
			if (!this.HasEnoughResourcesForCar(carType, ignoreSubtracted)) {
				return;
			}
			if (num < 1) {
				this.FirstResourceCount -= GetResourceForCar(carType, CarParams.FirstResource);
			}
			if (num < 2) {
				this.SecondResourceCount -= GetResourceForCar(carType, CarParams.SecondResource);
			}
			if (num < 3) {
				this.ThirdResourceCount -= GetResourceForCar(carType, CarParams.ThirdResource);
			}
			if (num < 4) {
				this.FourthResourceCount -= GetResourceForCar(carType, CarParams.FourthResource);
			}
			if (num < 5) {
				this.FifthResourceCount -= GetResourceForCar(carType, CarParams.FifthResource);
			}
		}

		/// <summary>
		/// Looks up one resource's per-car amount in the shared car table.
		/// </summary>
		private static int GetResourceForCar(CarType carType, CarParams carParam) {
			return Car.CarTable[carType][carParam];
		}

		public bool HasEnoughResourcesForCar(CarType carType, bool ignoreSubtracted = false) {
			int subtractedCount = ignoreSubtracted ? 0 : Singleton<global::Production_line.OfflineIncome.OfflineIncome>.Instance.HowManyTimesMaterialsWereSubtractedForLastSubassembly();
			int firstNeeded = GetResourceForCar(carType, CarParams.FirstResource);
			int secondNeeded = GetResourceForCar(carType, CarParams.SecondResource);
			int thirdNeeded = GetResourceForCar(carType, CarParams.ThirdResource);
			int fourthNeeded = GetResourceForCar(carType, CarParams.FourthResource);
			int fifthNeeded = GetResourceForCar(carType, CarParams.FifthResource);
			// Each of the first subtractedCount resources counts as satisfied whatever its stock;
			// for example, subtractedCount 1 skips only the first comparison.
			return (this.FirstResourceCount >= firstNeeded || subtractedCount > 0)
				&& (this.SecondResourceCount >= secondNeeded || subtractedCount > 1)
				&& (this.ThirdResourceCount >= thirdNeeded || subtractedCount > 2)
				&& (this.FourthResourceCount >= fourthNeeded || subtractedCount > 3)
				&& (this.FifthResourceCount >= fifthNeeded || subtractedCount > 4);
		}

		private int FirstResourceCount { get; set; }

		private int FifthResourceCount { get; set; }

		private int FourthResourceCount { get; set; }

		/// <summary>
		/// Overwrites all five counts with the given values rather than adding to them.
		/// </summary>
		public void AddResources(int first, int second, int third, int fourth, int fifth) {
			this.FirstResourceCount = first;
			this.SecondResourceCount = second;
			this.ThirdResourceCount = third;
			this.FourthResourceCount = fourth;
			this.FifthResourceCount = fifth;
		}

		private int SecondResourceCount { get; set; }

		/// <summary>
		/// Adds one car's worth of every resource with no skip count, the inverse of
		/// RemoveResourcesForCar called with ignoreSubtracted true.
		/// </summary>
		public void AddResourcesForCar(CarType carType) {
			this.FirstResourceCount += GetResourceForCar(carType, CarParams.FirstResource);
			this.SecondResourceCount += GetResourceForCar(carType, CarParams.SecondResource);
			this.ThirdResourceCount += GetResourceForCar(carType, CarParams.ThirdResource);
			this.FourthResourceCount += GetResourceForCar(carType, CarParams.FourthResource);
			this.FifthResourceCount += GetResourceForCar(carType, CarParams.FifthResource);
		}

		public OfflineStorehouse() {
		}
	}
}
