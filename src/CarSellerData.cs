/*
 * Serializable record of a car sale in progress and its remaining time.
 */
using System;

[Serializable]
	public class CarSellerData
	{
		public bool isCurrentlySellingCar = false;

		public int nextCarId;

		public float timeLeft;

		public bool sellingTimeWasReduced = false;
	}
