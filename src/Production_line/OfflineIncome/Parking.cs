/*
 * Holds cars awaiting sale in first-in, first-out order up to a fixed size, and rejects extra cars
 * with ParkingFullException. Selling takes the oldest car, and GetNextCarSellTime reports that
 * same car's sell time, so callers can check the head before selling it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Production_line.OfflineIncome;

namespace Production_line.OfflineIncome
{
    public class Parking
    {
		/// <summary>
		/// Queue order is the sale order; only Size caps its length.
		/// </summary>
		private readonly Queue<CarContainer> parkedCars;

		public bool IsFull() {
			return this.parkedCars.Count == this.Size;
		}

		public Parking(int size = 10) {
			this.Size = size;
			// The size passed to the queue is only an initial capacity; IsFull enforces the limit.
			this.parkedCars = new Queue<CarContainer>(this.Size);
		}

		public bool IsEmpty() {
			return this.parkedCars.Count == 0;
		}

		public void ParkCar(CarContainer carContainer) {
			if (this.IsFull()) {
				throw new ParkingFullException("Cannot park another car, parking is full, current parking size: " + this.parkedCars.Count + ", tried to park car: " + carContainer);
			}
			this.parkedCars.Enqueue(carContainer);
		}

		public List<CarContainer> GetParkedCars() {
			return this.parkedCars.ToList<CarContainer>();
		}

		private int Size { get; set; }

		public long SellCar() {
			// Throws InvalidOperationException when the parking is empty, so check IsEmpty first.
			CarContainer carContainer = this.parkedCars.Dequeue();
			// Reduced-price cars get the OfflineIncome multiplier and others get 1 before the
			// value is converted to long.
			return Convert.ToInt64(carContainer.car.GetCarSellValue() * (carContainer.lowerPrice ? global::Production_line.OfflineIncome.OfflineIncome.lowerPriceMultiplier : 1f));
		}

		public void ParkCar(global::Assets.Scripts.Production_line.OfflineIncome.Car car, bool lowerPrice = false) {
			if (this.IsFull()) {
				throw new ParkingFullException("Cannot park another car, parking is full, current parking size: " + this.parkedCars.Count + ", tried to park car: " + car);
			}
			// Cars parked through this overload carry no id.
			this.parkedCars.Enqueue(new CarContainer(car, default(int?), lowerPrice));
		}

		public int GetNumParkedCars() {
			return this.parkedCars.Count;
		}

		public int GetNextCarSellTime() {
			// Peeks at the oldest car, which throws when the parking is empty.
			return this.parkedCars.Peek().car.SecondsToSell;
		}
	}

	public class ParkingFullException : Exception
	{
		public ParkingFullException() {
		}

		public ParkingFullException(string message, Exception inner) : base(message, inner) {
		}

		public ParkingFullException(string message) : base(message) {
		}
	}
}
